/*
 * Pause screen that keeps the suspended GamePhase and draws it each frame without updating it, so
 * play stays frozen under a translucent black mask. A caption and two buttons are drawn over the
 * mask. Pressing Escape takes the same path as the resume button: hide the mouse, close the mask
 * and make the stored GamePhase current again. The title button closes the mask and starts a new
 * TitlePhase with the shared Background. The mouse is shown on construction so the buttons can be
 * clicked. Both exits close the mask, so this instance is not meant to render again after either
 * handler runs.
 */
using System;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Input;
using SdlDotNet.Graphics;
using SdlDotNet.Graphics.Primitives;
using System.Drawing;

namespace Full_Spectrum_Defence
{
    class PausePhase : BasePhase
    {
        const string CAPTION_TEXT = "paused";
        const int CAPTION_FONT_SIZE = 96;

        const string RESUME_BUTTON_TEXT = "return to game";
        const string TITLE_BUTTON_TEXT = "return to title";
        const int MENU_FONT_SIZE = 32;
        const int MENU_PADDING = 25;

        /// <summary>
        /// Mask alpha on the 0–255 scale; higher values make the frozen game darker.
        /// </summary>
        const byte DARK_MASK_ALPHA = 192;

        GamePhase gamePhase;
        Surface darkMask;
        StaticText captionText;
        TextButton resumeButton;
        TextButton titleButton;

        public PausePhase(Background background, GamePhase gamePhase)
            : base(background)
        {
            this.gamePhase = gamePhase;
            darkMask = new Surface(VelvaLin.GameFramework.SdlDotNet.Game.Resolution);
            darkMask.Fill(Color.Black);
            darkMask.Transparent = false;
            darkMask.AlphaBlending = true;
            darkMask.Alpha = DARK_MASK_ALPHA;

            captionText = new StaticText(CAPTION_TEXT, CAPTION_FONT_SIZE);
            captionText.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height / 4);

            resumeButton = new TextButton(RESUME_BUTTON_TEXT, MENU_FONT_SIZE);
            // The two buttons sit at equal distances either side of three quarters of the height.
            // E.g. height 600, font height 32: 450 - 16 - 12 = 422 for this button and 478 for the
            // title button.
            resumeButton.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 3 / 4 - Core.GetFont(MENU_FONT_SIZE).Height / 2 - MENU_PADDING / 2);
            resumeButton.Pressed += new EventHandler(resumeButton_Pressed);

            
            titleButton = new TextButton(TITLE_BUTTON_TEXT, MENU_FONT_SIZE);
            titleButton.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 3 / 4 + Core.GetFont(MENU_FONT_SIZE).Height / 2 + MENU_PADDING / 2);
            titleButton.Pressed += new EventHandler(titleButton_Pressed);

            VelvaLin.GameFramework.SdlDotNet.Mouse.Visible = true;
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            // Escape reuses the resume handler, so both leave the same way.
            if (Keyboard.GetKeyState(Key.Escape) == 1)
            {
                resumeButton_Pressed(resumeButton, new EventArgs());
            }

            captionText.Update(args);
            resumeButton.Update(args);
            titleButton.Update(args);
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            // Only Render is called on the game phase, never Update, so it is shown in its paused
            // state under the mask.
            this.gamePhase.Render(args);
            args.Screen.Blit(darkMask);
            captionText.Render(args);
            resumeButton.Render(args);
            titleButton.Render(args);

            // Drawn last so the scanlines cover the mask and the menu too.
            RenderScanline(args);
        }

        void resumeButton_Pressed(object sender, EventArgs e)
        {
            VelvaLin.GameFramework.SdlDotNet.Mouse.Visible = false;
            darkMask.Close();
            // Hands back the same GamePhase object, so play continues where it was paused.
            Game.Phase = this.gamePhase;
        }

        void titleButton_Pressed(object sender, EventArgs e)
        {
            darkMask.Close();
            // Unlike resume, the mouse visibility is left as it is here.
            Game.Phase = new TitlePhase(this.Background);
        }
    }
}
