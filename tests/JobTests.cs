/*
 * xUnit tests that drive the whole game through GameLoop. Each test sets Game.Phase, runs a
 * counted number of frames, pushes mouse or key events into SDL's queue, and then checks the phase
 * reached or Core's static state. Each test class derives from GameTest, so the game is set up
 * before its first test. The tests share Core, SDL's queue and the save file, so helpers clear
 * invaders and bullets, release held buttons and delete the save. The quit test sits in the
 * collection that QuitLast orders last.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SdlDotNet.Input;
using Tao.Sdl;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using Xunit;
using Keyboard = VelvaLin.GameFramework.SdlDotNet.Keyboard;
using Mouse = VelvaLin.GameFramework.SdlDotNet.Mouse;

namespace Full_Spectrum_Defence.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void IntroHandsOverToTheTitleAfterItsFramesAndStartsTheMusic()
        {
            Game.Phase = new IntroPhase();
            // After 301 frames the intro is still shown, and the next frame switches phase, so the
            // hand-over comes on the 302nd frame after the intro is set.
            GameLoop.Run(301);
            Assert.IsType<IntroPhase>(Game.Phase);
            GameLoop.Run(1);
            Assert.IsType<TitlePhase>(Game.Phase);
            Assert.True(Core.BGM1.IsPlaying && Core.BGM2.IsPlaying);
        }

        [Fact]
        public void AClickSkipsTheIntro()
        {
            Game.Phase = new IntroPhase();
            GameLoop.Run(5);
            // The button goes down after five frames, and the title is already shown on that
            // frame, before any release.
            GameLoop.PushButton(Sdl.SDL_MOUSEBUTTONDOWN);
            GameLoop.Run(1);
            Assert.IsType<TitlePhase>(Game.Phase);
            // The release is still pushed and run so that no held button is left in the mouse
            // state for the next test.
            GameLoop.PushButton(Sdl.SDL_MOUSEBUTTONUP);
            GameLoop.Run(1);
        }
    }

    public class TitleTests : GameTest
    {
        [Fact]
        public void StartLeadsToTheTutorialAndRankingToTheRanking()
        {
            Game.Phase = new TitlePhase(new Background());
            // Click warps the pointer to the button and runs one frame pressed and one frame
            // released, so the phase is checked after both frames.
            GameLoop.Click(Game.Phase, "startButton");
            Assert.IsType<TutorialPhase>(Game.Phase);

            Game.Phase = new TitlePhase(new Background());
            GameLoop.Click(Game.Phase, "rankingButton");
            Assert.IsType<RankingPhase>(Game.Phase);
        }
    }

    [Collection("quit")]
    public class QuitTests : GameTest
    {
        [Fact]
        public void QuitEndsTheGameLoop()
        {
            Game.Phase = new TitlePhase(new Background());
            GameLoop.Run(1);
            GameLoop.MoveTo(GameLoop.Field<TextButton>(Game.Phase, "quitButton"));
            GameLoop.PushButton(Sdl.SDL_MOUSEBUTTONDOWN);
            GameLoop.Run(1);
            // The release is pushed but not run. The first frame of the next Run handles it and
            // the game stops the loop, so Run returns 1 of its 100 frames.
            GameLoop.PushButton(Sdl.SDL_MOUSEBUTTONUP);
            Assert.Equal(1, GameLoop.Run(100));
        }
    }

    public class TutorialTests : GameTest
    {
        [Fact]
        public void FourClicksLeadToTheGame()
        {
            Game.Phase = new TutorialPhase(new Background());
            // Each Click is one frame pressed and one frame released. The first three clicks leave
            // the tutorial in place, and the fourth moves on to the game.
            GameLoop.Click();
            GameLoop.Click();
            GameLoop.Click();
            Assert.IsType<TutorialPhase>(Game.Phase);
            GameLoop.Click();
            Assert.IsType<GamePhase>(Game.Phase);
        }
    }

    public class PlayTests : GameTest
    {
        // A game after its countdown, with no invader and no bullet.
        static GamePhase Play()
        {
            GamePhase phase = new GamePhase(new Background());
            Game.Phase = phase;
            // 241 frames pass the 240-frame countdown that InvadersAppearAfterTheCountdown pins.
            // The invaders and bullets spawned so far are then cleared, so each test places only
            // its own.
            GameLoop.Run(241);
            Core.Invaders.Clear();
            Core.Bullets.Clear();
            return phase;
        }

        static Invader AddInvader(float x, float y, float reachSpeed)
        {
            Invader invader = new Invader1();
            invader.Location = new Point2D(x, y);
            // The score test expects a kill at reach speed 2 to score 100 + 2 × 10 = 120.
            invader.Maneuver = new RoundManeuver(invader, 0, reachSpeed);
            Core.Invaders.Add(invader);
            return invader;
        }

        static Bullet AddBullet(Bullet bullet, Point2D location, Vector2D velocity)
        {
            bullet.Location = location;
            bullet.Velocity = velocity;
            Core.Bullets.Add(bullet);
            return bullet;
        }

        [Fact]
        public void InvadersAppearAfterTheCountdown()
        {
            Game.Phase = new GamePhase(new Background());
            GameLoop.Run(240);
            Assert.Empty(Core.Invaders);
            GameLoop.Run(1);
            Assert.NotEmpty(Core.Invaders);
        }

        [Fact]
        public void APlayerBulletThatMeetsAnInvaderKillsItAndScores()
        {
            Play();
            Invader invader = AddInvader(-200, 0, 2);
            // Moving 40 per frame, the bullet goes in one frame from y = -30 to y = 10, across the
            // invader at (-200, 0), which lies 2 to its side.
            Bullet bullet = AddBullet(new PlayerBullet(), new Point2D(-198, -30), new Vector2D(0, 40));
            GameLoop.Run(1);
            Assert.False(invader.IsAlive);
            Assert.False(bullet.IsAlive);
            Assert.DoesNotContain(invader, Core.Invaders);
            Assert.Equal(100 + 2 * 10, Core.Score);
        }

        [Fact]
        public void TheEarthLosesPopulationToInvaderBulletsAndTenTimesAsMuchToInvaders()
        {
            Play();
            AddBullet(new InvaderBullet(), new Point2D(0, -110), new Vector2D(0, 10));
            GameLoop.Run(1);
            // The population starts at 6,000,000,000. One invader bullet must cost between
            // 10,000,001 and 30,000,000.
            long loss = 6000000000 - Core.Population;
            Assert.InRange(loss, 10000001, 30000000);

            long population = Core.Population;
            // The second loss is measured from the population left after the bullet, and it must
            // be ten times the bullet's range: 100,000,010 to 300,000,000.
            Invader invader = AddInvader(0, 105, 0);
            GameLoop.Run(1);
            Assert.False(invader.IsAlive);
            Assert.InRange(population - Core.Population, 100000010, 300000000);
        }

        [Fact]
        public void AHitPlayerLosesALifeAndIsBackAfterItsFramesUntilNoLifeIsLeft()
        {
            Play();
            // A still bullet on the player's collision centre hits on the next frame.
            AddBullet(new InvaderBullet(), Core.Player.Collision.Location, new Vector2D());
            GameLoop.Run(1);
            Assert.False(Core.Player.IsAlive);
            // The player stays down for the hit frame and 119 more frames, then is back on the
            // 121st, so it is away 120 frames; Life then reads 1.
            GameLoop.Run(119);
            Assert.False(Core.Player.IsAlive);
            GameLoop.Run(1);
            Assert.True(Core.Player.IsAlive);
            Assert.Equal(1, Core.Life);

            // With Life set to 0, the next hit ends the game. The game phase holds through 120
            // frames after the bullet and gives way to OverPhase on the 121st, the frame a respawn
            // would otherwise come.
            Core.Life = 0;
            GameLoop.Run(60);
            AddBullet(new InvaderBullet(), Core.Player.Collision.Location, new Vector2D());
            GameLoop.Run(120);
            Assert.IsType<GamePhase>(Game.Phase);
            GameLoop.Run(1);
            Assert.IsType<OverPhase>(Game.Phase);
        }

        [Fact]
        public void ADeadEarthEndsTheGame()
        {
            Play();
            // With the population at 0, the game phase lasts 300 more frames and gives way on the
            // 301st.
            Core.Population = 0;
            GameLoop.Run(300);
            Assert.IsType<GamePhase>(Game.Phase);
            GameLoop.Run(1);
            Assert.IsType<OverPhase>(Game.Phase);
        }

        [Fact]
        public void AtAScreenScaleOfTwoTheMouseIsHeldAtTheCentreAndEachScaledFrameIsFreed()
        {
            Game.ScreenScale = 2;
            try
            {
                Game.Phase = new TitlePhase(new Background());
                // Ten frames at the new scale run before the working set is read as the baseline.
                GameLoop.Run(10);
                Process process = Process.GetCurrentProcess();
                long memory = process.WorkingSet64;
                // Thirty scaled frames of 1600 x 1200 that were kept would take 230 MB.
                GameLoop.Run(30);
                process.Refresh();
                // The 100 MB bound sits well below the 230 MB that kept frames would take, so
                // keeping frames fails while ordinary growth passes.
                Assert.InRange(process.WorkingSet64 - memory, long.MinValue, 100000000);

                Game.Phase = new GamePhase(new Background());
                // Two frames in the game phase, which holds the pointer at the centre. The game
                // reads (400, 300), the centre of 800 × 600, and SDL's window pixels read twice
                // that, (800, 600).
                GameLoop.Run(2);
                int x, y;
                Sdl.SDL_GetMouseState(out x, out y);
                Assert.Equal(new Point2D(400, 300), Mouse.Location);
                Assert.Equal(new[] { 800, 600 }, new[] { x, y });
            }
            finally
            {
                // The scale goes back to 1, and one frame runs, even when an assertion failed, so
                // later tests see the normal window.
                Game.ScreenScale = 1;
                GameLoop.Run(1);
            }
        }
    }

    public class PauseTests : GameTest
    {
        [Fact]
        public void EscapePausesAndEscapeOrReturnToGameResumesTheSameGame()
        {
            GamePhase game = new GamePhase(new Background());
            Game.Phase = game;
            GameLoop.Run(10);
            GameLoop.Type(Key.Escape);
            Assert.IsType<PausePhase>(Game.Phase);
            GameLoop.Run(50);
            GameLoop.Type(Key.Escape);
            Assert.Same(game, Game.Phase);
            // 12 is the 10 frames run plus one frame on each side of the pause: the frame Escape
            // went down and the frame it came up after resuming. None of the 50 paused frames
            // count.
            Assert.Equal(12, game.Frames);

            GameLoop.Type(Key.Escape);
            // This is a second pause from the same game, and resumeButton must also return that
            // same instance.
            GameLoop.Click(Game.Phase, "resumeButton");
            Assert.Same(game, Game.Phase);
        }
    }

    public class OverTests : GameTest
    {
        [Fact]
        public void NextLeadsToTheRegistration()
        {
            Background background = new Background();
            Game.Phase = new GamePhase(background);
            Game.Phase = new OverPhase(background);
            // Even a score of 100, below the default tenth place of 1000, goes through
            // RegisterPhase. It is the register phase that passes such scores on, as
            // AScoreBelowTheTenthGoesStraightToTheRanking shows.
            Core.Score = 100;
            GameLoop.Click(Game.Phase, "titleButton");
            Assert.IsType<RegisterPhase>(Game.Phase);
        }
    }

    public class RegisterTests : GameTest
    {
        [Fact]
        public void ANameTypedAndOkPutTheScoreInAtItsRankAndSaveIt()
        {
            Background background = new Background();
            Game.Phase = new GamePhase(background);
            // The default ranking runs from 10000 down to 1000. A score of 5500 falls between 6000
            // at index 4 and 5000 at index 5, so it takes index 5, the 1000 drops out, and index 9
            // becomes 2000.
            Core.Score = 5500;
            RegisterPhase phase = new RegisterPhase(background);
            Game.Phase = phase;
            TextButton[] characters = GameLoop.Field<TextButton[]>(phase, "characterButtons");
            try
            {
                GameLoop.Type(Key.X);
                // The X typed before this is cleared by the reset, so the name starts from the
                // character button that supplies the leading "!".
                GameLoop.Click(phase, "resetButton");
                GameLoop.Click(characters[12]);
                // Backspace removes the B, and deleteButton then removes the A, leaving "!".
                GameLoop.Type(Key.A, Key.B, Key.Backspace);
                GameLoop.Click(phase, "deleteButton");
                // "!" plus c through j makes 9 characters, and K fills the tenth. L then replaces
                // the K, so at ten characters a new key overwrites the last one.
                GameLoop.Type(Key.C, Key.D, Key.E, Key.F, Key.G, Key.H, Key.I, Key.J, Key.K, Key.L);
                GameLoop.Click(phase, "okButton");

                Assert.IsType<RankingPhase>(Game.Phase);
                Assert.Equal(10, Core.SaveData.Ranking.Count);
                Assert.Equal("!cdefghijl", Core.SaveData.Ranking[5].Name);
                Assert.Equal(5500, Core.SaveData.Ranking[5].Score);
                Assert.Equal(2000, Core.SaveData.Ranking[9].Score);
                // A fresh Core in its own domain reads the same row, so the record was written to
                // the save file and not only kept in memory.
                Assert.Equal("!cdefghijl 5500", GameLoop.RankingAfterRestart()[5]);
            }
            finally
            {
                // The save is deleted so that other tests begin from the default ranking.
                File.Delete(GameLoop.SaveFile);
            }
        }

        [Fact]
        public void AScoreBelowTheTenthGoesStraightToTheRanking()
        {
            Background background = new Background();
            Game.Phase = new GamePhase(background);
            Core.Score = 999;
            Game.Phase = new RegisterPhase(background);
            GameLoop.Run(1);
            Assert.IsType<RankingPhase>(Game.Phase);
        }
    }

    public class RankingTests : GameTest
    {
        [Fact]
        public void WithNoSaveTheRankingHasTenDefaultRowsAndReturnsToTheTitle()
        {
            File.Delete(GameLoop.SaveFile);
            // The ranking is read in a fresh domain because this domain's Core may already hold a
            // ranking that other tests changed.
            Assert.Equal(new[] { "taltara 10000", "taltara 9000", "taltara 8000", "taltara 7000", "taltara 6000",
                "taltara 5000", "taltara 4000", "taltara 3000", "taltara 2000", "taltara 1000" }, GameLoop.RankingAfterRestart());

            Game.Phase = new RankingPhase(new Background());
            GameLoop.Click(Game.Phase, "titleButton");
            Assert.IsType<TitlePhase>(Game.Phase);
        }

        [Fact]
        public void ASaveThatHoldsAnotherTypeIsRefused()
        {
            MemoryStream stream = new MemoryStream();
            // An ArrayList makes a valid BinaryFormatter stream, but SaveData's fields do not
            // reach it, so the binder throws on its type name.
            new BinaryFormatter().Serialize(stream, new ArrayList());
            stream.Position = 0;
            Assert.Throws<SerializationException>(() => ObjectSerializer<SaveData>.Load(stream));
        }
    }

    public class SoundTests : GameTest
    {
        [Fact]
        public void MusicAndSoundPlayOnFreeChannelsAndMusicKeepsItsVolume()
        {
            // Channels already playing, such as music started by earlier tests, are counted first
            // so that the check is relative.
            int playing = SdlMixer.Mix_Playing(-1);
            Music music = new Music(Properties.Resources.BGM1);
            music.Volume = 50;
            music.Play(true);
            Sound sound = new Sound(Properties.Resources.BGM2);
            sound.Volume = 24;
            sound.Play();
            Assert.Equal(playing + 2, SdlMixer.Mix_Playing(-1));
            Assert.True(music.IsPlaying);
            Assert.Equal(50, music.Volume);
            music.Stop();
            Assert.False(music.IsPlaying);
        }

        [Fact]
        public void ASoundWithNoVolumeSetPlaysAtFullVolume()
        {
            // All channels are halted first, and the test expects the new sound on channel 0,
            // whose volume it then reads.
            SdlMixer.Mix_HaltChannel(-1);
            new Sound(Properties.Resources.BGM2).Play();
            Assert.Equal(SdlMixer.MIX_MAX_VOLUME, SdlMixer.Mix_Volume(0, -1));
        }
    }

    public class FrameworkTests : GameTest
    {
        [Fact]
        public void AReservedProcessRunsAfterItsFrames()
        {
            int runs = 0;
            Game.Phase = new TitlePhase(new Background());
            // The process is reserved 3 frames ahead. Nothing runs in the first 2 frames, it runs
            // once on the 3rd, and 3 further frames show that it does not repeat.
            Game.ReserveProcess(3, () => runs++);
            GameLoop.Run(2);
            Assert.Equal(0, runs);
            GameLoop.Run(1);
            Assert.Equal(1, runs);
            GameLoop.Run(3);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void KeyboardAndMouseCountTheFramesAKeyOrButtonIsHeld()
        {
            Game.Phase = new TitlePhase(new Background());
            Sdl.SDL_WarpMouse(0, 0);
            GameLoop.PushKey(Sdl.SDL_KEYDOWN, Key.Z);
            GameLoop.PushButton(Sdl.SDL_MOUSEBUTTONDOWN);
            // Both presses are pushed before three frames run, and each state reads 3, one count
            // per frame held. After the releases and one more frame, both states read 0.
            GameLoop.Run(3);
            Assert.Equal(3, Keyboard.GetKeyState(Key.Z));
            Assert.Equal(3, Mouse.GetButtonState(MouseButton.PrimaryButton));
            GameLoop.PushKey(Sdl.SDL_KEYUP, Key.Z);
            GameLoop.PushButton(Sdl.SDL_MOUSEBUTTONUP);
            GameLoop.Run(1);
            Assert.Equal(0, Keyboard.GetKeyState(Key.Z));
            Assert.Equal(0, Mouse.GetButtonState(MouseButton.PrimaryButton));
        }
    }
}
