/*
 * Tracks held keys as frame counters. SDL key-down events reset a key's counter to 0, and key-up
 * events remove it. Update runs once per tick before the phase update and adds one to every held
 * key. GetKeyState therefore returns 0 for a key that is not held, 1 in the first update after the
 * press, 2 in the next, and so on.
 */
using System;
using System.Collections.Generic;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace VelvaLin.GameFramework.SdlDotNet {
    public static class Keyboard {

        private static Dictionary<Key, int> pressedKeys;

        static Keyboard() {
            Keyboard.pressedKeys = new Dictionary<Key, int>();
            Events.KeyboardDown += new EventHandler<KeyboardEventArgs>(Events_KeyboardDown);
            Events.KeyboardUp += new EventHandler<KeyboardEventArgs>(Events_KeyboardUp);
        }

        private static void Events_KeyboardDown(object sender, KeyboardEventArgs e) {
            Keyboard.pressedKeys[e.Key] = 0;
        }

        private static void Events_KeyboardUp(object sender, KeyboardEventArgs e) {
            Keyboard.pressedKeys.Remove(e.Key);
        }

        public static int GetKeyState(Key key) {
            // An absent key reads as 0, the same as "not held".
            return Keyboard.pressedKeys.ContainsKey(key) ? Keyboard.pressedKeys[key] : 0;
        }

        internal static void Update() {
            // Copying the keys first keeps the loop from writing into the dictionary while it
            // walks that same dictionary's key collection.
            Key[] keys = new Key[Keyboard.pressedKeys.Keys.Count];
            Keyboard.pressedKeys.Keys.CopyTo(keys, 0);
            foreach (var key in keys) {
                ++Keyboard.pressedKeys[key];
            }
        }

    }

}
