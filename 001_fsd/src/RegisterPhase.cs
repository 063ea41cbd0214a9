/*
 * Name entry after a game. The constructor finds where Core.Score would fall in the saved ranking
 * and builds the captions. It also lays out a grid of on-screen character buttons and maps
 * physical keys to characters. Each update either leaves at once for RankingPhase, when the rank
 * falls outside the top RANKING_LENGTH, or applies typed keys, Backspace and button presses to
 * name. It also shows name padded and turns the background slowly. name is the only state the
 * input paths edit, always through InputCharacter, DeleteCharacter or the reset handler. OK
 * inserts the record, trims the list, saves and moves to RankingPhase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelvaLin.GameFramework.SdlDotNet;
using SdlDotNet.Input;
using System.Drawing;

namespace Full_Spectrum_Defence
{
    class RegisterPhase : BasePhase
    {
        /// <summary>
        /// Places that count as ranked; a targetRank of this value or more skips name entry.
        /// </summary>
        const int RANKING_LENGTH = 10;

        // 入力文字に関する定数
        const string KEY_CHARACTERS = "0123456789:.!?+-abcdefghijklmno/pqrstuvwxyzあいうえP"; // 入力可能な文字
        const int KEY_FONT_SIZE = 72;   // 入力文字のフォントサイズ
        const int KEY_COLUMNS = 16; // フォント横幅単位で改行される文字数
        const int KEY_PADDING_X = 10;   // keyの間の余白(横)
        const int KEY_PADDING_Y = 20;   // keyの間の余白(縦)

        // メッセージに関する定数
        const string CAPTION_TEXT = "ranked in !";
        const int CAPTION_FONT_SIZE = 96;
        const string MESSAGE_TEXT = "your rank";
        const int MESSAGE_FONT_SIZE = 24;
        const int RANK_FONT_SIZE = 72;
        const int INPUT_FONT_SIZE = 96;

        // ボタンに関する定数
        const string OK_BUTTON_TEXT = "ok";
        const string RESET_BUTTON_TEXT = "reset";
        const string DELETE_BUTTON_TEXT = "delete";
        const int MENU_FONT_SIZE = 32;

        StaticText captionText;
        StaticText messageText;
        StaticText rankText;
        StaticText inputText;
        TextButton okButton;
        TextButton resetButton;
        TextButton deleteButton;
        TextButton[] characterButtons;

        int targetRank;
        string name = "";
        Dictionary<Key, char> keymap;

        /// <summary>
        /// 新スコア記録フェーズを生成します。
        /// </summary>
        public RegisterPhase(Background background)
            : base(background)
        {
            // 記録を取得
            targetRank = 0;
            // Stops at the first record with a strictly lower score, so a tie ranks below the
            // equal existing score. E.g. scores 500, 400, 300 with a new score of 400 give
            // targetRank 2. If no record is lower, targetRank ends at Count.
            while (targetRank < Core.SaveData.Ranking.Count)
            {
                if (Core.SaveData.Ranking[targetRank].Score < Core.Score)
                {
                    break;
                }
                targetRank++;
            }

            captionText = new StaticText(CAPTION_TEXT, CAPTION_FONT_SIZE);
            captionText.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height / 10);

            messageText = new StaticText(MESSAGE_TEXT, MESSAGE_FONT_SIZE);
            messageText.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height / 5);

            // targetRank is zero-based, so 1 is added for the displayed rank.
            rankText = new StaticText(Ranking.GetRankString(targetRank + 1), RANK_FONT_SIZE);
            rankText.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height / 4);

            // Placeholder; the first update replaces it with the padded name.
            inputText = new StaticText(" ", INPUT_FONT_SIZE);
            inputText.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 2 / 5);

            resetButton = new TextButton(RESET_BUTTON_TEXT, MENU_FONT_SIZE);
            resetButton.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 10,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 2 / 5);
            resetButton.Pressed += new EventHandler(resetButton_Pressed);

            deleteButton = new TextButton(DELETE_BUTTON_TEXT, MENU_FONT_SIZE);
            deleteButton.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width * 9 / 10,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 2 / 5);
            deleteButton.Pressed += new EventHandler(deleteButton_Pressed);

            okButton = new TextButton(OK_BUTTON_TEXT, MENU_FONT_SIZE);
            okButton.Location = new VelvaLin.GameFramework.Point2D(VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Width / 2,
                VelvaLin.GameFramework.SdlDotNet.Game.Resolution.Height * 9 / 10);
            okButton.Pressed += new EventHandler(okButton_Pressed);

            characterButtons = new TextButton[KEY_CHARACTERS.Length];
            // The width of a space is used as the cell size for every key, so all keys share one
            // grid spacing.
            Size letterSize = Core.GetFont(KEY_FONT_SIZE).SizeText(" ");
            for (int i = 0; i < KEY_CHARACTERS.Length; ++i)
            {
                char letter = KEY_CHARACTERS[i];
                TextButton button = new TextButton(letter.ToString(), KEY_FONT_SIZE);
                // Column is i % 16 and row is i / 16; half a cell centres the button in its cell,
                // then the grid is shifted by (32, 320). E.g. i = 17 is column 1, row 1.
                button.Location = new VelvaLin.GameFramework.Point2D(
                    (letterSize.Width + KEY_PADDING_X) * (i % KEY_COLUMNS),
                    (letterSize.Height + KEY_PADDING_Y) * (i / KEY_COLUMNS))
                    + new VelvaLin.GameFramework.Point2D(letterSize.Width / 2, letterSize.Height / 2)
                    + new VelvaLin.GameFramework.Point2D(32, 320);
                button.Pressed += new EventHandler(button_Pressed);
                characterButtons[i] = button;
            }

            keymap = new Dictionary<Key,char>();
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                // Only key names one character long, such as letter keys, are mapped, using their
                // lower-case form.
                if (key.ToString().Length == 1)
                {
                    keymap[key] = key.ToString().ToLower()[0];
                }
            }
            {
                Key[] numKeys = { Key.Zero, Key.One, Key.Two, Key.Three,
                    Key.Four, Key.Five, Key.Six, Key.Seven,
                    Key.Eight, Key.Nine };
                for (int i = 0; i < numKeys.Length; ++i)
                {
                    keymap[numKeys[i]] = i.ToString()[0];
                    // The keypad key is found by building its enum name, e.g. "Keypad3", so the
                    // main row and keypad digits give the same character.
                    keymap[(Key)Enum.Parse(typeof(Key), "Keypad" + i.ToString())] = i.ToString()[0];
                }
                keymap[Key.Exclaim] = '!';
                keymap[Key.Question] = '?';
                keymap[Key.Plus] = '+';
                keymap[Key.KeypadPlus] = '+';
                keymap[Key.Minus] = '-';
                keymap[Key.KeypadMinus] = '-';
                keymap[Key.Colon] = ':';
                keymap[Key.Period] = '.';
                keymap[Key.KeypadPeriod] = '.';
            }
        }

        protected override void UpdateImplementation(SdlDotNetUpdateArgs args)
        {
            base.UpdateImplementation(args);

            // Outside the ranking, the phase leaves on its first update without taking input;
            // Render skips drawing under the same test.
            if (targetRank >= RANKING_LENGTH)
            {
                Game.Phase = new RankingPhase(this.Background);
                return;
            }

            // Every mapped key is checked on each update; several keys in one update are appended
            // in the map's enumeration order.
            foreach (Key key in keymap.Keys)
            {
                if (Keyboard.GetKeyState(key) == 1)
                {
                    InputCharacter(keymap[key]);
                }
            }
            if (Keyboard.GetKeyState(Key.Backspace) == 1)
            {
                DeleteCharacter();
            }

            // Turns the background's reference object a little on each update, which slowly moves
            // the view.
            this.Background.DummyObject.Direction += 0.001f;
            this.Background.Update(args);
            captionText.Update(args);
            messageText.Update(args);
            rankText.Update(args);
            // Left-aligns name in a field of NAME_LENGTH_LIMIT and shows the padding as
            // underscores. E.g. with a limit of 8, "abc" shows as "abc_____".
            inputText.Text = String.Format("{0, -" + Ranking.NAME_LENGTH_LIMIT + "}", name).Replace(' ', '_');
            inputText.Update(args);
            foreach (TextButton button in characterButtons)
            {
                button.Update(args);
            }
            resetButton.Update(args);
            deleteButton.Update(args);
            okButton.Update(args);
        }

        protected override void RenderImplementation(SdlDotNetRenderArgs args)
        {
            base.RenderImplementation(args);

            if (targetRank >= RANKING_LENGTH) return;

            this.Background.Render(args);
            captionText.Render(args);
            messageText.Render(args);
            rankText.Render(args);
            inputText.Render(args);
            foreach (TextButton button in characterButtons)
            {
                button.Render(args);
            }
            resetButton.Render(args);
            deleteButton.Render(args);
            okButton.Render(args);

            RenderScanline(args);
        }

        void InputCharacter(char character)
        {
            if (name.Length < Ranking.NAME_LENGTH_LIMIT)
            {
                name += character;
            }
            else
            {
                // When name is full, the new character replaces the last one. E.g. with a limit of
                // 3, "abc" plus 'd' gives "abd".
                name = name.Substring(0, Ranking.NAME_LENGTH_LIMIT - 1) + character;
            }
        }

        void DeleteCharacter()
        {
            // On an empty name Backspace and delete do nothing.
            if (name.Length > 0)
            {
                name = name.Substring(0, name.Length - 1);
            }
        }

        void button_Pressed(object sender, EventArgs e)
        {
            // Each character button holds a single character as its text, so its first character
            // is the one entered.
            InputCharacter((sender as TextButton).Text[0]);
        }

        void resetButton_Pressed(object sender, EventArgs e)
        {
            name = "";
        }

        void deleteButton_Pressed(object sender, EventArgs e)
        {
            DeleteCharacter();
        }

        void okButton_Pressed(object sender, EventArgs e)
        {
            // Inserting and then removing the last entry keeps the ranking the same length; the
            // score is read from Core when OK is pressed.
            Core.SaveData.Ranking.Insert(targetRank, new RankingRecord(name, Core.Score));
            Core.SaveData.Ranking.RemoveAt(Core.SaveData.Ranking.Count - 1);
            // Saved before the phase changes, so RankingPhase is built after the new entry is
            // stored.
            Core.Save();
            Game.Phase = new RankingPhase(this.Background);
        }
    }
}
