/*
 * Runs the game loop on SdlDotNet. Each Events.Tick does the whole frame in a fixed order: set the
 * caption, apply any pending video-mode change, update the input counters, run the phase Update
 * and Render, draw the debug text on top, enlarge the buffer into the window when scaled, present
 * the frame, and finally honour a quit request. The video properties only set videoModeUpdated,
 * and VideoModeUpdate rebuilds the surfaces and argument objects on the next tick. The
 * constructor's setters move the fields off their zero defaults, so the first tick always builds
 * the surfaces before anything is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SdlDotNet.Core;
using SdlDotNet.Graphics;
using SdlDotNet.Input;
using Font = SdlDotNet.Graphics.Font;

namespace VelvaLin.GameFramework.SdlDotNet {
    internal class SdlDotNetGame : Game<SdlDotNetUpdateArgs, SdlDotNetRenderArgs> {

        private SdlDotNetUpdateArgs updateArgs;
        private SdlDotNetRenderArgs renderArgs;
        /// <summary>
        /// The window surface, recreated on every video-mode change.
        /// </summary>
        private Surface screenSurface;
        /// <summary>
        /// Drawing target at logical resolution, used only while ScreenScale is not 1; null
        /// otherwise.
        /// </summary>
        private Surface bufferSurface;
        private bool quitRequested;
        private bool videoModeUpdated;
        /// <summary>
        /// Debug text with '\n' separating lines; grows until DebugClear.
        /// </summary>
        private string debugConsole;
        private Size _resolution;
        private int _screenScale;
        private bool _fullscreen;
        private Icon _windowIcon;

        public SdlDotNetGame() {
            this.Resolution = new Size(640, 480);
            this.ScreenScale = 1;
            this.Fullscreen = false;
            this.WindowCaption = "";
            this.TargetFps = 60;
            this.HasFocus = true;
            this.debugConsole = "";
            // Loads the debug font from the Fonts folder under the Windows directory, at size 16.
            this.DebugFont = new Font(Environment.GetEnvironmentVariable("windir") + "\\fonts\\msgothic.ttc", 16);
            this.DebugColor = Color.White;
            Events.Tick += new EventHandler<TickEventArgs>(Events_Tick);
            Events.AppActive += new EventHandler<ActiveEventArgs>(Events_AppActive);
            Events.Quit += new EventHandler<QuitEventArgs>(Events_Quit);
        }

        public Size Resolution {
            get {
                return this._resolution;
            }
            set {
                // Assigning the same size does not flag a rebuild, so repeated sets do not
                // recreate the window.
                if (this._resolution != value) {
                    this._resolution = value;
                    this.videoModeUpdated = true;
                }
            }
        }

        public int ScreenScale {
            get {
                return this._screenScale;
            }
            set {
                if (this._screenScale != value) {
                    this._screenScale = value;
                    this.videoModeUpdated = true;
                }
            }
        }

        public bool Fullscreen {
            get {
                return this._fullscreen;
            }
            set {
                if (this._fullscreen != value) {
                    this._fullscreen = value;
                    this.videoModeUpdated = true;
                }
            }
        }

        public Icon WindowIcon {
            get {
                return this._windowIcon;
            }
            set {
                // Compares references, so only a different Icon object flags a rebuild.
                if (this._windowIcon != value) {
                    this._windowIcon = value;
                    this.videoModeUpdated = true;
                }
            }
        }

        public string WindowCaption {
            get;
            set;
        }

        public bool ShowFpsOnCaption {
            get;
            set;
        }

        public int TargetFps {
            get {
                // Goes straight to SdlDotNet, so it takes effect at once rather than at the next
                // tick.
                return Events.TargetFps;
            }
            set {
                Events.TargetFps = value;
            }
        }

        public int RenderFps {
            get {
                return Events.Fps;
            }
        }

        public bool HasFocus {
            get;
            private set;
        }

        public Font DebugFont {
            get;
            set;
        }

        public Color DebugColor {
            get;
            set;
        }

        private void Events_Tick(object sender, TickEventArgs e) {
            string caption = this.WindowCaption;
            if (this.ShowFpsOnCaption == true) {
                // For caption "Demo" at 59 of 60 fps this gives "Demo ( fps : 59 / 60 )".
                caption += string.Format(" ( fps : {0} / {1} )", this.RenderFps, this.TargetFps);
            }
            Video.WindowCaption = caption;
            if (this.videoModeUpdated == true) {
                // Applied before input and drawing, so this frame renders onto surfaces that match
                // the current settings.
                VideoModeUpdate();
                this.videoModeUpdated = false;
            }

            // Input is refreshed before the phase update so the counters and cursor belong to this
            // tick.
            Keyboard.Update();
            Mouse.Update();
            base.Update(this.updateArgs);
            base.Render(this.renderArgs);
            // Drawn onto the same target as the phase, so the debug text sits on top and is scaled
            // with it.
            DebugRender(this.renderArgs);
            if (this.ScreenScale != 1) {
                // The logical buffer is enlarged by ScreenScale into a temporary surface; that
                // surface is freed after each frame's blit.
                using (Surface scaledSurface = this.bufferSurface.CreateScaledSurface(this.ScreenScale)) {
                    this.screenSurface.Blit(scaledSurface);
                }
            }
            this.screenSurface.Update();
            // Checked last so the frame in which Quit was called still completes and is presented.
            if (this.quitRequested == true) {
                Events.Close();
                Events.QuitApplication();
            }
        }

        private void Events_AppActive(object sender, ActiveEventArgs e) {
            // Changes in mouse-only focus are ignored; other focus changes set HasFocus.
            if (e.State == Focus.Mouse) return;
            this.HasFocus = e.GainedFocus;
        }

        private void Events_Quit(object sender, QuitEventArgs e) {
            // Closing the window goes through the same deferred quit as Game.Quit.
            Quit();
        }

        public override void Run() {
            Events.Run();
        }

        public override void Quit() {
            this.quitRequested = true;
        }

        public void DebugWrite(string format, params object[] args) {
            this.debugConsole += string.Format(format, args);
        }

        public void DebugWriteLine(string format, params object[] args) {
            DebugWrite(format, args);
            // The trailing newline leaves an empty last element when DebugRender splits the text.
            this.debugConsole += "\n";
        }

        public void DebugClear() {
            this.debugConsole = "";
        }

        public void DebugRender(SdlDotNetRenderArgs args) {
            string[] lines = this.debugConsole.Split('\n');
            int count = (VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height / this.DebugFont.Height) + 1;
            int i = 0;
            for (int j = (count < lines.Length ? lines.Length - count : 0); j < lines.Length; ++j) {
                using (Surface lineSurface = this.DebugFont.Render(lines[j], this.DebugColor)) {
                    args.Screen.Blit(lineSurface, new Point(0, i * this.DebugFont.Height));
                }
                ++i;
            }
        }

        private void VideoModeUpdate() {
            // The icon is set before SetVideoMode, the order SDL 1.2 needs for a window icon to
            // take effect.
            if (this.WindowIcon != null) {
                Video.WindowIcon(this.WindowIcon);
            }
            if (this.screenSurface != null) {
                this.screenSurface.Close();
            }
            // The window is the resolution times the scale; 640×480 at scale 2 opens a 1280×960
            // window.
            this.screenSurface = Video.SetVideoMode(this.Resolution.Width * this.ScreenScale, this.Resolution.Height * this.ScreenScale, false, false, this.Fullscreen);
            if (this.bufferSurface != null) {
                this.bufferSurface.Close();
            }
            this.bufferSurface = (this.ScreenScale == 1) ? null : new Surface(this.Resolution);
            this.updateArgs = new SdlDotNetUpdateArgs();
            // Phases draw to the window directly at scale 1, or else to the buffer that the tick
            // later enlarges.
            this.renderArgs = new SdlDotNetRenderArgs((this.ScreenScale == 1) ? this.screenSurface : this.bufferSurface);
        }

    }

}
