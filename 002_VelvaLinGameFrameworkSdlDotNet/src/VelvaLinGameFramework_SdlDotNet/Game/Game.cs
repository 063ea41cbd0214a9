/*
 * Offers the whole engine as static members, all forwarding to one SdlDotNetGame built in the
 * static constructor. The first use of any member builds that instance, which sets the defaults
 * (640×480, scale 1, 60 fps) and hooks the SdlDotNet tick. Keyboard, Mouse and the debug overlay
 * read Resolution and ScreenScale from here. Changes to Resolution, ScreenScale, Fullscreen and
 * WindowIcon are only flagged. They reach the window at the start of the next tick, and the first
 * tick always applies them. Run hands control to the SdlDotNet event loop. Quit takes effect only
 * at the end of the tick in which it is seen.
 */
using System.Drawing;
using System.Windows.Forms;
using SdlDotNet.Graphics;
using SdlDotNet.Input;
using Font = SdlDotNet.Graphics.Font;

namespace VelvaLin.GameFramework.SdlDotNet {
    public static class Game {

        /// <summary>
        /// The single engine instance behind every static member here.
        /// </summary>
        private static SdlDotNetGame internalGame;

        static Game() {
            Game.internalGame = new SdlDotNetGame();
        }

        public static Phase Phase {
            get {
                // The `as` cast yields null when the current phase is not this SdlDotNet Phase
                // type.
                return Game.internalGame.Phase as Phase;
            }
            set {
                Game.internalGame.Phase = value;
            }
        }

        /// <summary>
        /// Logical size that phases draw at; the window is this size times ScreenScale.
        /// </summary>
        public static Size Resolution {
            get {
                return Game.internalGame.Resolution;
            }
            set {
                Game.internalGame.Resolution = value;
            }
        }

        public static int ScreenScale {
            get {
                return Game.internalGame.ScreenScale;
            }
            set {
                Game.internalGame.ScreenScale = value;
            }
        }

        public static bool Fullscreen {
            get {
                return Game.internalGame.Fullscreen;
            }
            set {
                Game.internalGame.Fullscreen = value;
            }
        }

        public static Icon WindowIcon {
            get {
                return Game.internalGame.WindowIcon;
            }
            set {
                Game.internalGame.WindowIcon = value;
            }
        }

        public static string WindowCaption {
            get {
                return Game.internalGame.WindowCaption;
            }
            set {
                Game.internalGame.WindowCaption = value;
            }
        }

        public static bool ShowFpsOnCaption {
            get {
                return Game.internalGame.ShowFpsOnCaption;
            }
            set {
                Game.internalGame.ShowFpsOnCaption = value;
            }
        }

        public static int TargetFps {
            get {
                return Game.internalGame.TargetFps;
            }
            set {
                Game.internalGame.TargetFps = value;
            }
        }

        /// <summary>
        /// Frame rate measured by SdlDotNet, as opposed to the TargetFps requested.
        /// </summary>
        public static int RealFps {
            get {
                return Game.internalGame.RenderFps;
            }
        }

        public static bool HasFocus {
            get {
                return Game.internalGame.HasFocus;
            }
        }

        public static Font DebugFont {
            get {
                return Game.internalGame.DebugFont;
            }
            set {
                Game.internalGame.DebugFont = value;
            }
        }

        public static Color DebugColor {
            get {
                return Game.internalGame.DebugColor;
            }
            set {
                Game.internalGame.DebugColor = value;
            }
        }

        /// <summary>
        /// Blocks in SdlDotNet's event loop, whose ticks drive input, update and render.
        /// </summary>
        public static void Run() {
            Game.internalGame.Run();
        }

        /// <summary>
        /// Only sets a flag; the loop stops after the current frame finishes.
        /// </summary>
        public static void Quit() {
            Game.internalGame.Quit();
        }

        public static void ReserveProcess(uint delayFrames, MethodInvoker process) {
            Game.internalGame.ReserveProcess(delayFrames, process);
        }

        /// <summary>
        /// Text accumulates across frames and is redrawn over every frame until DebugClear.
        /// </summary>
        public static void DebugWrite(string format, params object[] args) {
            Game.internalGame.DebugWrite(format, args);
        }

        public static void DebugWriteLine(string format, params object[] args) {
            Game.internalGame.DebugWriteLine(format, args);
        }

        public static void DebugClear() {
            Game.internalGame.DebugClear();
        }

    }

}
