// A stand-in for SdlDotNet (SDL.NET): the main loop, over Tao.Sdl.
using System;
using System.Diagnostics;
using System.Threading;
using SdlDotNet.Input;
using Tao.Sdl;

namespace SdlDotNet.Core {
    public static class Events {

        private static bool quitRequested;

        static Events() {
            Events.TargetFps = 60;
        }

        public static event EventHandler<TickEventArgs> Tick;
        public static event EventHandler<QuitEventArgs> Quit;
        public static event EventHandler<ActiveEventArgs> AppActive;
        public static event EventHandler<KeyboardEventArgs> KeyboardDown;
        public static event EventHandler<KeyboardEventArgs> KeyboardUp;
        public static event EventHandler<MouseButtonEventArgs> MouseButtonDown;
        public static event EventHandler<MouseButtonEventArgs> MouseButtonUp;

        public static int TargetFps {
            get;
            set;
        }

        public static int Fps {
            get;
            private set;
        }

        public static void Run() {
            Events.quitRequested = false;
            Stopwatch clock = Stopwatch.StartNew();
            double nextTick = 0;
            double second = 1000;
            int ticks = 0;
            while (!Events.quitRequested) {
                Events.PollEvents();
                double now = clock.Elapsed.TotalMilliseconds;
                if (Events.quitRequested) break;
                if (now < nextTick) {
                    Thread.Sleep((int)Math.Ceiling(nextTick - now));
                    continue;
                }
                nextTick = Math.Max(nextTick + 1000.0 / Events.TargetFps, now);
                Raise(Events.Tick, new TickEventArgs());
                ++ticks;
                if (second <= now) {
                    Events.Fps = ticks;
                    ticks = 0;
                    second = now + 1000;
                }
            }
        }

        public static void QuitApplication() {
            Events.quitRequested = true;
        }

        public static void Close() {
            SdlMixer.Mix_CloseAudio();
            Sdl.SDL_Quit();
        }

        private static void PollEvents() {
            Sdl.SDL_Event e;
            while (Sdl.SDL_PollEvent(out e) != 0) {
                switch (e.type) {
                    case Sdl.SDL_QUIT:
                        Raise(Events.Quit, new QuitEventArgs());
                        break;
                    case Sdl.SDL_ACTIVEEVENT:
                        Raise(Events.AppActive, new ActiveEventArgs(e.active.gain != 0, (Focus)e.active.state));
                        break;
                    case Sdl.SDL_KEYDOWN:
                        Raise(Events.KeyboardDown, new KeyboardEventArgs((Key)e.key.keysym.sym));
                        break;
                    case Sdl.SDL_KEYUP:
                        Raise(Events.KeyboardUp, new KeyboardEventArgs((Key)e.key.keysym.sym));
                        break;
                    case Sdl.SDL_MOUSEBUTTONDOWN:
                        Raise(Events.MouseButtonDown, new MouseButtonEventArgs((MouseButton)e.button.button));
                        break;
                    case Sdl.SDL_MOUSEBUTTONUP:
                        Raise(Events.MouseButtonUp, new MouseButtonEventArgs((MouseButton)e.button.button));
                        break;
                }
            }
        }

        private static void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs {
            if (handler != null) {
                handler(null, args);
            }
        }

    }

    /// <summary>
    /// Carries no data here, unlike SdlDotNet's TickEventArgs, which reports the ticks and seconds
    /// elapsed and the frame rate.
    /// </summary>
    public class TickEventArgs : EventArgs {
    }

    public class QuitEventArgs : EventArgs {
    }

    public class ActiveEventArgs : EventArgs {

        public ActiveEventArgs(bool gainedFocus, Focus state) {
            this.GainedFocus = gainedFocus;
            this.State = state;
        }

        public bool GainedFocus {
            get;
            private set;
        }

        public Focus State {
            get;
            private set;
        }

    }

}
