/*
 * Entry point. It sets the framework's resolution, scale and frame rate, and asks in a yes/no box
 * whether to run fullscreen. It then sets the window caption and icon and runs the game starting
 * from the intro phase.
 */
using System.Drawing;
using System.Windows.Forms;
using SdlDotNet.Core;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	///<summary>Full Spectrum Defence</summary>
	internal static class Program
	{
		public const int RES_X = 800;
		public const int RES_Y = 600;
		public const int CAPTION_FONT_SIZE = 96;
		public const int MENU_FONT_SIZE = 32;

		///<summary>ゲームのエントリポイントです．</summary>
		[System.STAThread]
		private static void Main()
		{
			// Every phase places its elements as fractions of this 800x600 resolution.
			Game.Resolution = new Size(RES_X, RES_Y);
			Game.ScreenScale = 1;
			Game.TargetFps = 60;
			// Only a Yes answer selects fullscreen; any other result runs in a window.
			Game.Fullscreen = MessageBox.Show("フルスクリーンで起動しますか？" + "\n"
				+ "(マウス操作の場合フルスクリーン推奨)", "Full Spectrum Defence",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			Game.ShowFpsOnCaption = false;

			Game.WindowCaption = "Full Spectrum Defence";
			Game.WindowIcon = Properties.Resources.icon;

			Game.Phase = new IntroPhase();
			Game.Run();
		}
	}
}
