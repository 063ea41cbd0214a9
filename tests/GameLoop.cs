using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SdlDotNet.Core;
using SdlDotNet.Input;
using Tao.Sdl;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Full_Spectrum_Defence.Tests.QuitLast", "Full_Spectrum_Defence.Tests")]

namespace Full_Spectrum_Defence.Tests
{
    // Game.Quit() cannot be taken back: the collection that quits runs last.
    public class QuitLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy puts false before true and keeps the given order among equals, so only the
            // "quit" collection moves, and it moves to the end.
            return testCollections.OrderBy(collection => collection.DisplayName == "quit");
        }
    }

    // The tests that run the game set it up first.
    public abstract class GameTest
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test, but only the
        /// first call sets anything up.
        /// </summary>
        protected GameTest()
        {
            GameLoop.Start();
        }
    }

    // The game set up as Program.Main sets it up (windowed, on SDL's dummy drivers, and not held to 60 frames a second),
    // run for a set number of frames, with input pushed into SDL's queue.
    static class GameLoop
    {
        public static readonly string SaveFile = Application.StartupPath + @"\save.bin";

        /// <summary>
        /// A static constructor runs once, before the class is first used, so the empty Start() is
        /// enough to trigger all of this.
        /// </summary>
        static GameLoop()
        {
            // SDL reads its drivers when it starts a subsystem, so these must be set before the
            // first Run.
            Environment.SetEnvironmentVariable("SDL_VIDEODRIVER", "dummy");
            Environment.SetEnvironmentVariable("SDL_AUDIODRIVER", "dummy");
            Environment.SetEnvironmentVariable("windir", AppDomain.CurrentDomain.BaseDirectory);
            // No save file is left from an earlier run, so the ranking starts from its defaults.
            File.Delete(SaveFile);

            Game.Resolution = new Size(Program.RES_X, Program.RES_Y);
            Game.ScreenScale = 1;
            Game.TargetFps = 1000;
            Game.WindowCaption = "Full Spectrum Defence";
            Game.WindowIcon = Properties.Resources.icon;
            Game.Phase = new IntroPhase();
            // One frame runs here so that every test meets a game that has already run.
            Run(1);
        }

        // Sets the game up, once.
        public static void Start()
        {
        }

        // Runs the game loop until it has run the frames, or until the game ends it; returns the frames it ran.
        public static int Run(int frames)
        {
            int count = 0;
            EventHandler<TickEventArgs> counter = (sender, e) =>
            {
                // The loop is asked to quit once the count reaches frames. With frames of 0 or
                // less it never matches, so only the game can end the run.
                if (++count == frames) Events.QuitApplication();
            };
            Events.Tick += counter;
            try
            {
                Game.Run();
            }
            finally
            {
                // The handler is removed even when Game.Run throws, so a later Run does not carry
                // a stale counter that quits early.
                Events.Tick -= counter;
            }
            return count;
        }

        public static T Field<T>(object owner, string name)
        {
            // This finds only non-public instance fields reachable from the object's own class,
            // not private fields of its bases. A wrong name gives a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object phase, string buttonName)
        {
            Click(Field<TextButton>(phase, buttonName));
        }

        public static void Click(TextButton button)
        {
            MoveTo(button);
            Click();
        }

        public static void MoveTo(TextButton button)
        {
            // SDL takes whole pixels as shorts, so the location is rounded first.
            Point point = Point.Round(button.Location);
            Sdl.SDL_WarpMouse((short)point.X, (short)point.Y);
        }

        public static void Click()
        {
            // The press and the release go into separate frames, so the game sees the button held
            // for one frame before it is let go.
            PushButton(Sdl.SDL_MOUSEBUTTONDOWN);
            Run(1);
            PushButton(Sdl.SDL_MOUSEBUTTONUP);
            Run(1);
        }

        public static void Type(params Key[] keys)
        {
            foreach (Key key in keys)
            {
                PushKey(Sdl.SDL_KEYDOWN, key);
                Run(1);
                PushKey(Sdl.SDL_KEYUP, key);
                Run(1);
            }
        }

        public static void PushButton(int type)
        {
            Sdl.SDL_Event e = new Sdl.SDL_Event();
            e.button.type = (byte)type;
            // No position is set in the event; the tests place the pointer beforehand.
            e.button.button = Sdl.SDL_BUTTON_LEFT;
            Sdl.SDL_PushEvent(out e);
        }

        public static void PushKey(int type, Key key)
        {
            Sdl.SDL_Event e = new Sdl.SDL_Event();
            e.key.type = (byte)type;
            // Key's values are SDL 1.2 key codes, so the cast gives the sym that SDL would report.
            e.key.keysym.sym = (int)key;
            Sdl.SDL_PushEvent(out e);
        }

        // The ranking as a new start of the program reads it: Core loaded afresh in an application domain of its own.
        public static string[] RankingAfterRestart()
        {
            // A fresh domain loads the assemblies again, so Core's static data is built anew
            // rather than taken from this run.
            AppDomain domain = AppDomain.CreateDomain("restart", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Restart restart = (Restart)domain.CreateInstanceAndUnwrap(typeof(Restart).Assembly.FullName, typeof(Restart).FullName);
                return restart.Ranking();
            }
            finally
            {
                // The domain is unloaded even when reading fails, so none outlives the test.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// As a MarshalByRefObject, Ranking runs inside the other domain, and only the string array
        /// comes back.
        /// </summary>
        class Restart : MarshalByRefObject
        {
            public string[] Ranking()
            {
                return Core.SaveData.Ranking.Select(record => record.Name + " " + record.Score).ToArray();
            }
        }
    }
}
