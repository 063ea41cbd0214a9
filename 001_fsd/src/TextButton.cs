/*
 * A clickable text label that keeps three StaticText copies, one per ButtonStatus, sharing text
 * and font size but each with its own colour. Each update hit-tests the mouse against a rectangle
 * centred on Location and sized from the measured text, then moves State among Normal, Hover and
 * Pressed. Pressed fires when the primary button is released over the button after the press began
 * over it. Only the copy for the current State is updated and rendered, and rotated rendering is
 * forced off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Graphics;

namespace Full_Spectrum_Defence
{
    /// <summary>
    /// ボタンを表すオブジェクトです．
    /// </summary>
    class TextButton : ExistingObject
    {
        /// <summary>
        /// ボタンの表示文字列の状態とそのスタイル情報です．
        /// </summary>
        private Dictionary<ButtonStatus, StaticText> texts;
        /// <summary>
        /// プレスの準備ができていることを示す値を取得，設定します．
        /// </summary>
        private bool activateReady;

        /// <summary>
        /// 指定した表示文字列，文字の大きさでボタンの新しいインスタンスを初期化します．
        /// </summary>
        /// <param name="text">表示文字列</param>
        /// <param name="fontSize">文字の大きさ</param>
        public TextButton(string text, int fontSize) : this(text, fontSize, Color.DarkGray, Color.White, Color.Gray){}
        /// <summary>
        /// 指定した表示文字列，文字の大きさ，色でボタンの新しいインスタンスを初期化します．
        /// </summary>
        /// <param name="text">表示文字列</param>
        /// <param name="fontSize">文字の大きさ</param>
        /// <param name="normalColor">文字の通常時の色</param>
        /// <param name="hoverColor">文字のフォーカス時の色</param>
        /// <param name="pressedColor">文字の押下時の色</param>
        public TextButton(string text, int fontSize, Color normalColor, Color hoverColor, Color pressedColor)
        {
            // All three statuses get an entry before anything reads from the dictionary, so
            // indexing by State never misses.
            texts = new Dictionary<ButtonStatus, StaticText>(3);
            texts[ButtonStatus.Normal] = new StaticText();
            texts[ButtonStatus.Normal].RotatedRendering = false;
            texts[ButtonStatus.Hover] = new StaticText();
            texts[ButtonStatus.Hover].RotatedRendering = false;
            texts[ButtonStatus.Pressed] = new StaticText();
            texts[ButtonStatus.Pressed].RotatedRendering = false;
            // The property setters write into the three copies, so they must run after the
            // dictionary is filled.
            Text = text;
            FontSize = fontSize;
            NormalColor = normalColor;
            HoverColor = hoverColor;
            PressedColor = pressedColor;
            activateReady = false;
            // Subscribing an empty handler keeps the event non-null, so the direct invocation in
            // the update does not throw when no one else has subscribed.
            Pressed += dummyHandler;
        }

        /// <summary>
        /// ボタンを押下したときに発生します．
        /// </summary>
        public event EventHandler Pressed;

        /// <summary>
        /// オブジェクトを回転表示するか否かを取得，設定します．<para>* このオブジェクトには適用されません．</para>
        /// </summary>
        public override bool RotatedRendering
        {
            // The getter returns false and the setter discards its value, matching the per-copy
            // settings in the constructor.
            get { return false; }
            set {}
        }

        /// <summary>
        /// ボタンの状態を取得します．
        /// </summary>
        public ButtonStatus State { get; private set; }

        /// <summary>
        /// ボタンの表示文字列の文字を取得，設定します．
        /// </summary>
        public string Text
        {
            // Reads from the current State's copy; the setter writes all three, so they agree.
            get { return texts[State].Text; }
            set
            {
                // 文字を統一
                texts[ButtonStatus.Normal].Text = value;
                texts[ButtonStatus.Hover].Text = value;
                texts[ButtonStatus.Pressed].Text = value;
            }
        }

        /// <summary>
        /// ボタンの表示文字列の文字の大きさを取得，設定します．
        /// </summary>
        public int FontSize
        {
            get { return texts[State].FontSize; }
            set
            {
                // 文字の大きさを統一
                texts[ButtonStatus.Normal].FontSize = value;
                texts[ButtonStatus.Hover].FontSize = value;
                texts[ButtonStatus.Pressed].FontSize = value;
            }
        }

        /// <summary>
        /// ボタンの表示文字列のふつうのときの文字色を取得，設定します．
        /// </summary>
        public Color NormalColor
        {
            // Each colour property touches only its own status copy.
            get { return texts[ButtonStatus.Normal].Color; }
            set { texts[ButtonStatus.Normal].Color = value; }
        }

        /// <summary>
        /// ボタンの表示文字列のフォーカス時の文字色を取得，設定します．
        /// </summary>
        public Color HoverColor
        {
            get { return texts[ButtonStatus.Hover].Color; }
            set { texts[ButtonStatus.Hover].Color = value; }
        }

        /// <summary>
        /// ボタンの表示文字列の押下時の文字色を取得，設定します．
        /// </summary>
        public Color PressedColor
        {
            get { return texts[ButtonStatus.Pressed].Color; }
            set { texts[ButtonStatus.Pressed].Color = value; }
        }

        /// <summary>
        /// オブジェクトの更新処理を行います．
        /// </summary>
        /// <param name="args">アップデートイベント時の引数</param>
        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);
            Size textSize = Core.GetFont(FontSize).SizeText(Text);
            RectangleF thisRect;
            // Subtracting half the text size makes Location the centre of the hit area. For
            // example, a 100×40 text at (320, 240) covers (270, 220) to (370, 260).
            thisRect = new RectangleF(Location - new Point2D(textSize.Width / 2, textSize.Height / 2), textSize);
            RectangleF mouseRect;
            // The mouse becomes a zero-size rectangle. With that size, IntersectsWith needs the
            // point strictly inside, so a cursor exactly on an edge does not count.
            mouseRect = new RectangleF(Mouse.Location, new SizeF());
            if (thisRect.IntersectsWith(mouseRect))
            {
                if (Mouse.GetButtonState(SdlDotNet.Input.MouseButton.PrimaryButton) > 0)
                {
                    // A state above 0 means held, and 1 is the first frame of the press. A press
                    // started elsewhere and dragged in is already past 1, so it never arms the
                    // button.
                    if (Mouse.GetButtonState(SdlDotNet.Input.MouseButton.PrimaryButton) == 1)
                    {
                        // 今まで押してなかったら
                        activateReady = true;
                    }
                    State = ButtonStatus.Pressed;
                }
                else
                {
                    // Release over the button while armed fires the event once and then disarms
                    // it.
                    if (activateReady)
                    {
                        // 押してから持ち上げた時
                        Pressed(this, EventArgs.Empty);
                        activateReady = false;
                    }
                    State = ButtonStatus.Hover;
                }
            }
            else
            {
                // Leaving the area disarms the button, so dragging off before release cancels the
                // press.
                activateReady = false;
                State = ButtonStatus.Normal;
            }
            // Inactive copies are neither updated nor moved; the current copy gets the button's
            // Location here before it is rendered.
            texts[State].Update(args);
            texts[State].Location = Location;
        }

        /// <summary>
        /// オブジェクトの描画処理を行います．
        /// </summary>
        /// <param name="args">レンダリングのイベント時の引数</param>
        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);
            texts[State].Render(args);
        }
        /// <summary>
        /// ダミーのイベントハンドラです．
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">空のイベント情報</param>
        private void dummyHandler(object sender, EventArgs e){}
    }
}
