// A stand-in for Unity: not a Unity type, the copying behind Object.Instantiate. A GameObject is copied
// with its children and components; the components' fields are copied member-wise, and references
// that point into the copied hierarchy (also inside arrays, lists, engine events and delegates) are
// pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    static class Cloner
    {
        sealed class SameObject : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject source = comp != null ? comp.owner : original as GameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, typeof(Object), new Dictionary<object, object>(new SameObject()));
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(new SameObject());
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, pair.Key is Transform ? typeof(Transform) : typeof(Component), map);

            Transform rt = root.transform;
            if (parent != null)
            {
                rt.parentT = parent;
                parent.children.Add(rt);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            else if (parent == null)
            {
                rt.position = source.transform.position;
                rt.rotation = source.transform.rotation;
            }

            List<GameObject> tree = EngineLoop.Tree(root);
            foreach (GameObject g in tree) EngineLoop.Register(g);
            EngineLoop.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name, false);
            g.tag = source.tag;
            g.activeFlag = source.activeFlag;
            map[source] = g;
            foreach (Component c in source.components)
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Transform)
                {
                    Transform t = (Transform)c;
                    Transform tc = (Transform)copy;
                    tc.TakeOver(g.transform);
                    tc.localPosition = t.localPosition;
                    tc.localRotation = t.localRotation;
                    tc.localScale = t.localScale;
                }
                else
                    g.Attach(copy);
                Behaviour b = copy as Behaviour;
                if (b != null) b.enabledSelf = ((Behaviour)c).enabledSelf;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.owner, map);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        // Copies the fields declared below the engine's base types (Object, Component, Behaviour,
        // MonoBehaviour, Transform).
        static void CopyFields(object from, object to, Type stopAt, Dictionary<object, object> map)
        {
            // Unlike Unity, which copies only serialized fields (public or marked SerializeField)
            // and leaves the rest at their initial values, every instance field declared in script
            // types is copied here, private and non-serialized ones included.
            for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (value is Array)
            {
                Array a = (Array)((Array)value).Clone();
                map[value] = a;
                if (a.Rank == 1 && !type.GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // Unity does not serialize plain C# delegate fields, so its clone keeps no such
            // handlers; here each handler whose target lies in the copied hierarchy is rebound to
            // the copy, and the others are kept as they are.
            if (value is Delegate)
            {
                Delegate result = null;
                foreach (Delegate d in ((Delegate)value).GetInvocationList())
                {
                    object target;
                    Delegate one = d.Target != null && map.TryGetValue(d.Target, out target)
                        ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
                    result = Delegate.Combine(result, one);
                }
                return result;
            }
            if (type.Assembly == typeof(Object).Assembly)
            {
                // an engine helper object such as a button's click event: copied too
                object copy = FormatterServices.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, typeof(object), map);
                return copy;
            }
            // Any other reference, such as an instance of a game class that is not a list or
            // array, is shared with the original here, whereas Unity gives a field of a
            // Serializable class its own copy.
            return value;
        }
    }
}
