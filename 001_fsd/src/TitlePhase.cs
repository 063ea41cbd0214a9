/*
 * Shows the title screen: a title, three centred menu buttons and a bottom caption over a slowly
 * turning background. The constructor makes the background's dummy object the ExistingObject
 * reference at the screen centre, lays out the buttons, switches the music to BGM1 and shows the
 * mouse. Each update turns the dummy object and updates every element. Button handlers replace
 * Game.Phase with the tutorial or ranking phase, or quit the game.
 */
using System;
using VelvaLin.GameFramework.SdlDotNet;
using VelvaLin.GameFramework;

namespace Full_Spectrum_Defence
{
    class TitlePhase : BasePhase
    {
        // タイトルテキスト
        private const string TITLE_TEXT = "full spectrum defence";
        private const int TITLE_SIZE = 64;
        // メニューアイテムテキスト
        private const string START_TEXT = "start";
        private const string RANKING_TEXT = "ranking";
        private const string QUIT_TEXT = "quit";
        private const int MENU_FONT_SIZE = 32;
        private const int MENU_ITEM_PADDING = 25;
        // コピーライトテキスト
        private const string COPYRIGHT_TEXT = "version: 1.0.0.0 taltalin edition                               copyright (c) 2011 by taltara";
        private const int COPYRIGHT_SIZE = 16;

        private StaticText titleText;
        private StaticText copyrightText;

        private TextButton startButton;
        private TextButton rankingButton;
        private TextButton quitButton;

        /// <summary>
        /// 指定した背景オブジェクトやシーンで，タイトルフェイズの新しいインスタンスを初期化します．
        /// </summary>
        /// <param name="background">背景オブジェクト</param>
        public TitlePhase(Background background)
            : base(background)
        {
            // 背景のタイムカウントで回る
            ExistingObject.StandardObject = Background.DummyObject;
            // The reference point is the plain screen centre, whereas GamePhase raises it by the
            // player's orbit radius.
            ExistingObject.StandardPoint = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 2);

            // タイトル
            titleText = new StaticText(TITLE_TEXT, TITLE_SIZE);
            // The title sits at one third of the screen height.
            titleText.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height / 3);

            // Titleオブジェクトを上3分の1に
            startButton = new TextButton(START_TEXT, MENU_FONT_SIZE);
            // The ranking button sits at two thirds of the height, with start one font height plus
            // 25 pixels above and quit the same distance below. For example, on a 480-pixel screen
            // with a 40-pixel font, they sit at 255, 320 and 385.
            startButton.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height * 2 / 3 - Core.GetFont(MENU_FONT_SIZE).Height - MENU_ITEM_PADDING);
            startButton.Pressed += startButton_Pressed;
            rankingButton = new TextButton(RANKING_TEXT, MENU_FONT_SIZE);
            rankingButton.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height * 2 / 3);
            rankingButton.Pressed += rankingButton_Pressed;
            quitButton = new TextButton(QUIT_TEXT, MENU_FONT_SIZE);
            quitButton.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height * 2 / 3 + Core.GetFont(MENU_FONT_SIZE).Height + MENU_ITEM_PADDING);
            quitButton.Pressed += quitButton_Pressed;

            copyrightText = new StaticText(COPYRIGHT_TEXT, COPYRIGHT_SIZE);
            // The caption sits 20 pixels above the bottom edge.
            copyrightText.Location = new Point2D(Game.Resolution.Width / 2, Game.Resolution.Height - 20);

            // These volumes are the reverse of GamePhase's, so returning here brings BGM1 back.
            Core.BGM1.Volume = 96;
            Core.BGM2.Volume = 0;
            Mouse.Visible = true;
        }

        /// <summary>
        /// オブジェクトの更新処理を行います．
        /// </summary>
        /// <param name="args">アップデートイベント時の引数</param>
        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
            // The dummy object is the StandardObject set above, and its Direction grows by 0.001
            // per update, which is 1.0 after 1000 updates.
            Background.DummyObject.Direction += 0.001f;
            Background.Update(args);
            titleText.Update(args);
            // Button updates do the hit-testing and may run the handlers below, replacing
            // Game.Phase during this update.
            startButton.Update(args);
            rankingButton.Update(args);
            quitButton.Update(args);
            copyrightText.Update(args);
        }
        /// <summary>
        /// オブジェクトの描画処理を行います．
        /// </summary>
        /// <param name="args">レンダリングのイベント時の引数</param>
        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);
            Background.Render(args);
            titleText.Render(args);
            startButton.Render(args);
            rankingButton.Render(args);
            quitButton.Render(args);
            copyrightText.Render(args);
            RenderScanline(args);
        }

        /// <summary>
        /// Start leads to TutorialPhase, not straight into GamePhase.
        /// </summary>
        private void startButton_Pressed(object sender, EventArgs e){ Game.Phase = new TutorialPhase(Background); }
        private void rankingButton_Pressed(object sender, EventArgs e){ Game.Phase = new RankingPhase(Background); }
        private void quitButton_Pressed(object sender, EventArgs e){ Game.Quit(); }
    }
}
