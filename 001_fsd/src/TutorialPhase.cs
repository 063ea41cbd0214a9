/*
 * Shows a series of tutorial images over a fixed backdrop, then hands control to GamePhase. The
 * images load once in the static constructor and are shared by all instances. Each instance keeps
 * its own place in the series. Update moves that place forward whenever the primary button reads
 * 1, and Render draws the backdrop and then the current message.
 */
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
    class TutorialPhase: BasePhase
    {
        private static Surface background;
        private static Surface[] messages;
        /// <summary>
        /// Index into messages; reaching messages.Length means the tutorial has ended.
        /// </summary>
        private int currentMessage;

        static TutorialPhase()
        {
            background = new Surface(Full_Spectrum_Defence.Properties.Resources.TutorialBackground);
            messages = new Surface[]{  new Surface(Full_Spectrum_Defence.Properties.Resources.TutorialMessage1),
                                        new Surface(Full_Spectrum_Defence.Properties.Resources.TutorialMessage2),
                                        new Surface(Full_Spectrum_Defence.Properties.Resources.TutorialMessage3),
                                        new Surface(Full_Spectrum_Defence.Properties.Resources.TutorialMessage4)};
        }


        public TutorialPhase(Background background)
            : base(background)
        {
            currentMessage = 0;
        }
        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
            
            if (VelvaLin.GameFramework.SdlDotNet.Mouse.GetButtonState(SdlDotNet.Input.MouseButton.PrimaryButton) == 1)
            {
                currentMessage++;
                // With four messages, the fourth advance sets currentMessage to 4 and starts
                // GamePhase, passing on the inherited Background.
                if (messages.Length <= currentMessage)
                {
                    VelvaLin.GameFramework.SdlDotNet.Game.Phase = new GamePhase(Background);
                }
            }
        }
        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);
            args.Screen.Blit(background);
            // The guard is needed because currentMessage can equal messages.Length before the
            // phase switch takes effect.
            if (currentMessage < messages.Length)
            {
                args.Screen.Blit(messages[currentMessage]);
            }
        }
    }
}
