// A stand-in for SdlDotNet (SDL.NET): keys, mouse buttons and the pointer, over Tao.Sdl.
using System;
using System.Drawing;
using Tao.Sdl;

namespace SdlDotNet.Input {

    // SDL 1.2's key codes (SDLKey).
    public enum Key {
        /// <summary>
        /// Only these key codes are named here, unlike SdlDotNet's Key, which names them all; other
        /// codes cast into it stay unnamed values.
        /// </summary>
        Backspace = 8,
        Escape = 27,
        Exclaim = 33,
        Plus = 43,
        Minus = 45,
        Period = 46,
        Zero = 48, One, Two, Three, Four, Five, Six, Seven, Eight, Nine,
        Colon = 58,
        Question = 63,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266,
        KeypadMinus = 269,
        KeypadPlus = 270,
        RightArrow = 275,
        LeftArrow = 276
    }

    /// <summary>
    /// Names only the primary button here, unlike SdlDotNet, which also names the middle, secondary
    /// and wheel buttons.
    /// </summary>
    public enum MouseButton {
        PrimaryButton = Sdl.SDL_BUTTON_LEFT
    }

    [Flags]
    public enum Focus {
        Mouse = Sdl.SDL_APPMOUSEFOCUS,
        Keyboard = Sdl.SDL_APPINPUTFOCUS,
        Application = Sdl.SDL_APPACTIVE
    }

    public class KeyboardEventArgs : EventArgs {

        public KeyboardEventArgs(Key key) {
            this.Key = key;
        }

        public Key Key {
            get;
            private set;
        }

    }

    public class MouseButtonEventArgs : EventArgs {

        public MouseButtonEventArgs(MouseButton button) {
            this.Button = button;
        }

        public MouseButton Button {
            get;
            private set;
        }

    }

    public static class Mouse {

        public static Point MousePosition {
            get {
                int x, y;
                Sdl.SDL_GetMouseState(out x, out y);
                return new Point(x, y);
            }
            set {
                Sdl.SDL_WarpMouse((short)value.X, (short)value.Y);
            }
        }

        public static bool ShowCursor {
            get {
                return Sdl.SDL_ShowCursor(Sdl.SDL_QUERY) == Sdl.SDL_ENABLE;
            }
            set {
                Sdl.SDL_ShowCursor(value ? Sdl.SDL_ENABLE : Sdl.SDL_DISABLE);
            }
        }

    }

}
