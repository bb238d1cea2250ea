// A stand-in for Unity, written from the game's calls: the keyboard and the mouse. The host presses
// keys and buttons and moves the pointer; a press or release counts in the next frame that runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Dictionary<KeyCode, int> keyDownFrame = new Dictionary<KeyCode, int>();
        static int[] buttonDownFrame = { -1, -1, -1 };
        static int[] buttonUpFrame = { -1, -1, -1 };
        static bool[] buttonHeld = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return keyDownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        // A key by its name, such as "space".
        public static bool GetKeyDown(string name)
        {
            return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        }

        public static bool GetMouseButton(int button) { return buttonHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonDownFrame[button] == Time.frameCount; }
        public static bool GetMouseButtonUp(int button) { return buttonUpFrame[button] == Time.frameCount; }

        // The host's side: a key pressed (and let go) in the next frame.
        public static void PressKey(KeyCode key) { keyDownFrame[key] = Time.frameCount + 1; }

        // The host's side: a mouse button (0 left, 1 right, 2 middle) pressed down, held until let go.
        public static void PressMouse(int button)
        {
            buttonHeld[button] = true;
            buttonDownFrame[button] = Time.frameCount + 1;
        }

        public static void ReleaseMouse(int button)
        {
            buttonHeld[button] = false;
            buttonUpFrame[button] = Time.frameCount + 1;
        }
    }
}
