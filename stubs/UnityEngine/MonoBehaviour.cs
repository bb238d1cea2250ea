// A stand-in for Unity, written from the game's calls: the base of the game's scripts.
// Messages (Awake, OnEnable, Start, Update, ...) are found and sent by EngineLoop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live, bound;
        internal System.Action update, lateUpdate;

        // Sends Awake the first time the object is active, then OnEnable/OnDisable as the
        // component's enabled-and-active state changes. Deactivating the object ends its coroutines.
        internal void Refresh()
        {
            if (EngineLoop.Building || owner == null || owner.isAsset || destroyed || owner.destroyed) return;
            bool active = owner.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                EngineLoop.Call(this, "Awake");
                active = owner.activeInHierarchy;
            }
            bool want = active && enabledSelf && !destroyed;
            if (want != live)
            {
                live = want;
                EngineLoop.Call(this, want ? "OnEnable" : "OnDisable");
            }
            if (!owner.activeInHierarchy) StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (owner == null || !owner.activeInHierarchy)
            {
                System.Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + (owner == null ? "" : owner.name) + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineLoop.CoroutinesOf(this)) EngineLoop.StopCoroutine(c);
        }
    }
}
