/*
 * Runs the main play loop on top of the shared Core state. The constructor fills two weighted pick
 * lists, one building an invader and one building a maneuver for it, then resets Core (population,
 * lives, music volumes) and makes the player the ExistingObject reference. Each update counts down
 * four 60-frame steps and then may spawn an invader on a circle. It updates the background,
 * bullets, player, Earth, invaders, effects and indicators, dropping dead bullets, invaders and
 * effects from their lists in place. The phase switches to PausePhase on Escape or focus loss and
 * to OverPhase when lives run out or the Earth dies; rendering follows a fixed layer order.
 */
using System;
using System.Linq;
using VelvaLin.GameFramework.SdlDotNet;
using VelvaLin.GameFramework;
using SdlDotNet.Graphics;
using Random = VelvaLin.GameFramework.Random;

namespace Full_Spectrum_Defence
{
    class GamePhase : BasePhase
    {
        /// <summary>
        /// 侵略者の出現半径です．
        /// </summary>
        private const int APPEAR_RADIUS = 364;
        /// <summary>
        /// 1カウントあたりのフレーム数です．
        /// </summary>
        private const int COUNT_PER_FRAMES = 60;
        /// <summary>
        /// ゲーム開始までのカウント数です．
        /// </summary>
        private const int COUNT_LENGTH = 4;
        /// <summary>
        /// 開始カウントの文字列です．
        /// </summary>
        private const string COUNT_FINAL_TEXT = "start";
        /// <summary>
        /// カウント文字列のフォントサイズです．
        /// </summary>
        private const int COUNT_FONT_SIZE = 160;

        /// <summary>
        /// ゲーム開始時の人口です．
        /// </summary>
        private const long INITIAL_POPULATION = 6000000000;
        /// <summary>
        /// ゲーム開始時の残機です．
        /// </summary>
        private const long INITIAL_LIFE = 2;

        /// <summary>
        /// プレイヤーの死亡後，復活までにかかるフレーム数です．
        /// </summary>
        private const int PLAYER_DEAD_FRAMES = 1 * 60 * 2;

        /// <summary>
        /// 地球を覆い隠すためのマスク画像です．
        /// </summary>
        private Surface mask;

        /// <summary>
        /// 侵略者の最低出現個数です．
        /// </summary>
        private const int INVADER_MINIMUM = 1;
        /// <summary>
        /// 侵略者の出現確率です．
        /// </summary>
        private const double INVADER_APPEAR_RATE = 0.01;

        /// <summary>
        /// プレイヤー復活までのフレームカウンタです．
        /// </summary>
        private int playerDeadFrameCounter;

        /// <summary>
        /// スタートのカウントを表す文字列です．
        /// </summary>
        private StaticText readyCountText;
        /// <summary>
        /// ゲームがスタートしたかを表す値を取得します．
        /// </summary>
        private bool gameStarted;

        /// <summary>
        /// 侵略者出現確率情報です．
        /// </summary>
        private ProbabilisticList<InvaderGeneratorDelegate> invaderGenerator;
        /// <summary>
        /// 侵略者機動パターン出現確率情報です．
        /// </summary>
        private ProbabilisticList<ManeuverGeneratorDelegate> maneuverGenerator;

        /// <summary>
        /// 指定した背景オブジェクトやシーンで，ゲームフェイズの新しいインスタンスを初期化します．
        /// </summary>
        /// <param name="background">背景オブジェクト</param>
        public GamePhase(Background background)
            : base(background)
        {
            // 出現確率情報の初期化
            invaderGenerator = new ProbabilisticList<InvaderGeneratorDelegate>();
            // Each entry is a lambda that builds a fresh invader. All three carry weight 1, so
            // they weigh the same against each other when GetRandomItem picks one.
            invaderGenerator[() => { return new Invader1(); }] = 1; // delegateを定義してます
            invaderGenerator[() => { return new Invader2(); }] = 1;
            invaderGenerator[() => { return new Invader3(); }] = 1;
            maneuverGenerator = new ProbabilisticList<ManeuverGeneratorDelegate>();
            maneuverGenerator[(Invader parent) =>
            {
                // The first argument is 1.5 times a random draw plus 0.5, so a draw of 0.5 gives
                // 1.25; the second is an independent draw. Each call draws anew, so each invader
                // gets its own values.
                return new RoundManeuver(parent, (float)Random.GetDouble() * 1.5f + 0.5f, (float)Random.GetDouble());
            }] = 1;
            maneuverGenerator[(Invader parent) =>
            {
                // The three arguments are separate draws scaled by π/4, 0.1 and 1, and they become
                // waveRange, waveSpeed and reachSpeed in WaveManeuver; draws of 0.5 give about
                // 0.39, 0.05 and 0.5.
                return new WaveManeuver(parent, (float)(Random.GetDouble() * Math.PI / 4), (float)(Random.GetDouble() * 0.1), (float)Random.GetDouble());
            }] = 1;
            // ゲーム用の情報を初期化
            Core.Reset();
            Core.Population = INITIAL_POPULATION;
            Core.PopulationIndicator.CountSkip(); // インクリメントの影響をなくす
            Core.Life = INITIAL_LIFE;
            // Music switches from BGM1 to BGM2 here, and TitlePhase sets the opposite pair of
            // volumes.
            Core.BGM1.Volume = 0;
            Core.BGM2.Volume = 96;

            // 参照するオブジェクトを設定
            Core.Player.Position = Background.DummyObject.Direction;
            // StandardObject holds the current Player instance. A respawn creates a new Player, so
            // the respawn code below has to assign it again.
            ExistingObject.StandardObject = Core.Player;
            // The reference point is the screen centre raised by the player's orbit radius, unlike
            // the plain centre used on the title screen.
            ExistingObject.StandardPoint = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2 - Player.ORBIT_RADIUS);

            // 読み込みのカウント表示
            readyCountText = new StaticText("", COUNT_FONT_SIZE);
            readyCountText.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2);
            // マスクを読み込む
            mask = new Surface(Properties.Resources.AlphaMask);

            Mouse.Visible = false; // マウスカーソルを隠す
        }

        /// <summary>
        /// オブジェクトの更新処理を行います．
        /// </summary>
        /// <param name="args">アップデートイベント時の引数</param>
        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            // 読み込みカウント
            if (!gameStarted)
            {
                // The shown number is COUNT_LENGTH - Frames / 60 - 1. Frames 0–59 show 3, 60–119
                // show 2, 120–179 show 1 and 180–239 show the final text; at frame 240 the else
                // branch starts the game.
                if (Frames < COUNT_LENGTH * COUNT_PER_FRAMES)
                {
                    int count = COUNT_LENGTH - Frames / COUNT_PER_FRAMES - 1;
                    readyCountText.Text = count == 0 ? COUNT_FINAL_TEXT : count.ToString();
                    readyCountText.Update(args);
                }
                else
                {
                    // Nothing in this class clears the flag again, so spawning stays enabled for
                    // the rest of the phase.
                    gameStarted = true;
                }
            }

            // ESCキー，フォーカス喪失でポーズ画面へ
            if (Keyboard.GetKeyState(SdlDotNet.Input.Key.Escape) == 1 || !Game.HasFocus)
            {
                // The key state is compared with 1, the value TextButton treats as the first frame
                // of a press. The current instance is handed to PausePhase along with the
                // background.
                Game.Phase = new PausePhase(Background, this);
            }
            // Spawning waits for the countdown. After that, each update has a 1% chance to add an
            // invader, and one is added anyway whenever the list is empty, since INVADER_MINIMUM
            // is 1.
            if (gameStarted)
            {
                // ランダムタイミングか侵略者が居なくなったら出す
                if (Random.GetDouble() < INVADER_APPEAR_RATE || Core.Invaders.Count < INVADER_MINIMUM)
                {
                    // 侵略者を取り出す
                    Invader invader = invaderGenerator.GetRandomItem().Invoke();
                    // 侵入者の機動パターンを取り出す
                    invader.Maneuver = maneuverGenerator.GetRandomItem().Invoke(invader);
                    // 侵略者に位置を設定
                    double radian = Random.Get();
                    // The spawn point lies on a circle of radius 364 around the coordinate origin;
                    // an angle of 0 gives (364, 0).
                    invader.Location = new Point2D((float)(APPEAR_RADIUS * Math.Cos(radian)), (float)(APPEAR_RADIUS * Math.Sin(radian)));
                    // The heading comes from the Earth-to-invader vector, so it depends on where
                    // the Earth currently is.
                    invader.Direction = (invader.Location - Core.Earth.Location).Direction;
                    // 侵略者リストに追加
                    Core.Invaders.Add(invader);
                }
            }

            // 背景の更新
            Background.Update(args);
            // 弾はいちおう更新
            for (int i = 0; i < Core.Bullets.Count; i++)
            {
                Core.Bullets[i].Update(args);
                if (!Core.Bullets[i].IsAlive)
                {
                    // RemoveAt shifts later items down, so i is decremented to visit the item that
                    // moved into slot i. For example, with five bullets and index 2 dead, i drops
                    // to 1, the loop raises it to 2, and the former index 3 is updated next.
                    Core.Bullets.RemoveAt(i--);
                }
            }
            if (Core.Player.IsAlive)
            {
                Core.Player.Update(args);
                // The player died during this very update, so the respawn delay restarts at 120
                // frames; after 120 dead updates the counter reaches 0.
                if (!Core.Player.IsAlive)
                {
                    // 死亡カウント再スタート
                    playerDeadFrameCounter = PLAYER_DEAD_FRAMES;
                }
            }
            else
            {
                // 死亡カウント
                if (--playerDeadFrameCounter <= 0)
                {
                    // プレイヤー再生成
                    Core.Player = new Player()
                    {
                        Position = Core.Player.Position,
                        Location = Core.Player.Location,
                        Direction = Core.Player.Direction
                    };
                    // The dead instance only supplies its position, location and direction.
                    // StandardObject must follow the new reference or it would keep pointing at
                    // the dead player.
                    ExistingObject.StandardObject = Core.Player;
                    // A life is spent at respawn, not at death. Starting from 2, the first two
                    // respawns leave 1 and 0, and the third makes Life -1, which the check below
                    // turns into game over.
                    Core.Life--;
                }
            }
            Core.Earth.Update(args);
            // 侵略者はプレイヤーが死んでいても

            for (int i = 0; i < Core.Invaders.Count; i++)
            {
                // Removal follows the same index-decrement pattern as the bullet loop.
                Core.Invaders[i].Update(args);
                if (!Core.Invaders[i].IsAlive)
                {
                    Core.Invaders.RemoveAt(i--);
                }
            }

            for (int i = 0; i < Core.Effects.Count; i++)
            {
                Core.Effects[i].Update(args);
                if (!Core.Effects[i].IsAlive)
                {
                    Core.Effects.RemoveAt(i--);
                }
            }
            // The indicators update last, after every object has acted in this update.
            Core.ScoreIndicator.Update(args);
            Core.PopulationIndicator.Update(args);
            Core.LifeIndicator.Update(args);

            // Game over is checked only after all updates, so this update's Earth death or respawn
            // life cost already counts.
            if (Core.Life < 0 || !Core.Earth.IsAlive)
            {
                // ゲームオーバー
                Game.Phase = new OverPhase(Background);
            }
            // 圧迫感を出すためにマウスを中央で固定
            Mouse.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2);
        }

        /// <summary>
        /// オブジェクトの描画処理を行います．
        /// </summary>
        /// <param name="args">レンダリングのイベント時の引数</param>
        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            // Layers draw back to front: background, live player, Earth, effects, invaders,
            // bullets, then the mask, so each later layer covers the earlier ones.
            Background.Render(args);
            if (Core.Player.IsAlive)
            {
                Core.Player.Render(args);
            }
            Core.Earth.Render(args);
            foreach (Effect e in Core.Effects)
            {
                if (e.IsAlive)
                {
                    e.Render(args);
                }
            }
            foreach (Invader invader in Core.Invaders)
            {
                if (invader.IsAlive)
                {
                    invader.Render(args);
                }
            }
            foreach (Bullet bullet in Core.Bullets)
            {
                if (bullet.IsAlive)
                {
                    bullet.Render(args);
                }
            }
            // 地球を覆うマスク
            args.Screen.Blit(mask);
            // The indicators come after the mask, so it never covers them.
            Core.ScoreIndicator.Render(args);
            Core.PopulationIndicator.Render(args);
            Core.LifeIndicator.Render(args);

            // 読み込みカウント
            if (Frames < COUNT_LENGTH * COUNT_PER_FRAMES)
            {
                // Drawn under the same frame limit as the countdown in the update, showing the
                // text last set there.
                readyCountText.Render(args);
            }
            // Scanlines are drawn last, over every other layer.
            RenderScanline(args);
        }

        /// <summary>
        /// 侵略者を生成するメソッドを表します．
        /// </summary>
        private delegate Invader InvaderGeneratorDelegate();
        /// <summary>
        /// 侵略者の機動パターンを生成するメソッドを表します．
        /// </summary>
        /// <param name="parent">機動パターンを適用する侵略者</param>
        private delegate Maneuver ManeuverGeneratorDelegate(Invader parent);
    }
}
