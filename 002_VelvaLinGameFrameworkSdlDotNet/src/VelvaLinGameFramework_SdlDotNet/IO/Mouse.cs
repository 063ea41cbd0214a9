/*
 * Tracks mouse buttons the same way Keyboard tracks keys: 0 when up, and a counter that Update
 * raises each tick. It also keeps the cursor in logical coordinates, meaning window pixels divided
 * by Game.ScreenScale. Update runs once per tick, before the phase update. It shifts the current
 * location into PreviousLocation and then reads the new one, so DeltaLocation is the movement
 * since the previous tick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SdlDotNet.Core;
using SdlDotNet.Input;
using PointF = System.Drawing.PointF;

namespace VelvaLin.GameFramework.SdlDotNet {
    public static class Mouse {

        private static Dictionary<MouseButton, int> pressedButtons;
        /// <summary>
        /// Logical cursor position; Update writes this field directly so that reading the position
        /// never moves the OS cursor.
        /// </summary>
        private static Point2D _location;

        static Mouse() {
            Mouse.pressedButtons = new Dictionary<MouseButton, int>();
            Events.MouseButtonDown += new EventHandler<MouseButtonEventArgs>(Events_MouseButtonDown);
            Events.MouseButtonUp += new EventHandler<MouseButtonEventArgs>(Events_MouseButtonUp);
        }

        public static Point2D Location {
            get {
                return Mouse._location;
            }
            set {
                Mouse._location = value;
                // Converts back to window pixels; with scale 2, setting (10, 5) places the OS
                // cursor at (20, 10).
                global::SdlDotNet.Input.Mouse.MousePosition = Point.Round(new PointF(value.X * Game.ScreenScale, value.Y * Game.ScreenScale));
            }
        }

        public static Point2D PreviousLocation {
            get;
            private set;
        }

        public static Point2D DeltaLocation {
            get {
                // Relies on Point2D's subtraction; zero when the cursor has not moved between the
                // last two ticks.
                return Mouse.Location - Mouse.PreviousLocation;
            }
        }

        public static bool Visible {
            get {
                return global::SdlDotNet.Input.Mouse.ShowCursor;
            }
            set {
                global::SdlDotNet.Input.Mouse.ShowCursor = value;
            }
        }

        private static void Events_MouseButtonDown(object sender, MouseButtonEventArgs e) {
            Mouse.pressedButtons[e.Button] = 0;
        }

        private static void Events_MouseButtonUp(object sender, MouseButtonEventArgs e) {
            Mouse.pressedButtons.Remove(e.Button);
        }

        public static int GetButtonState(MouseButton button) {
            return Mouse.pressedButtons.ContainsKey(button) ? Mouse.pressedButtons[button] : 0;
        }

        internal static void Update() {
            // Must run before the new position is read, or the delta would always be zero.
            Mouse.PreviousLocation = Mouse.Location;
            Mouse._location = Mouse.GetScaledLocation((PointF)global::SdlDotNet.Input.Mouse.MousePosition);

            MouseButton[] buttons = new MouseButton[Mouse.pressedButtons.Keys.Count];
            // Keys are copied out before the counters are incremented, as in Keyboard.Update.
            Mouse.pressedButtons.Keys.CopyTo(buttons, 0);
            foreach (var button in buttons) {
                ++Mouse.pressedButtons[button];
            }
        }

        private static Point2D GetScaledLocation(Point2D location) {
            // With scale 2, a window position of (300, 200) becomes (150, 100).
            return new Point2D(location.X / Game.ScreenScale, location.Y / Game.ScreenScale);
        }

    }

}
