using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using SdlDotNet.Graphics;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
    static class Core
    {
        /// <summary>
        /// The save file is kept next to the executable, whatever the current working directory is.
        /// </summary>
        private static readonly string FileName = Application.StartupPath + @"\save.bin";

        /// <summary>
        /// Loads the save file if it exists. Otherwise it seeds the ranking with Ranking.LENGTH
        /// placeholder entries whose scores fall in steps of 1000, from 1000 × LENGTH down to 1000.
        /// </summary>
        static Core()
        {
            if (File.Exists(FileName))
            {
                SaveData = new SaveData(FileName);
            }
            else
            {
                SaveData = new SaveData();
                // 適当なデータ入れておく
                for (int i = 0; i < Ranking.LENGTH; i++) { SaveData.Ranking.Add(new RankingRecord("taltara", 1000 * (Ranking.LENGTH - i))); }
            }
            Bullets = new List<Bullet>();
            Invaders = new List<Invader>();
            Effects = new List<Effect>();
            fontCaches = new Dictionary<int, Font>();
            BGM1 = new Music(Properties.Resources.BGM1);
            BGM2 = new Music(Properties.Resources.BGM2);
            // Both tracks start muted. IntroPhase starts both, and later phases switch between
            // them only by setting their volumes.
            BGM1.Volume = 0;
            BGM2.Volume = 0;
        }

        public static void Save() { SaveData.Save(FileName); }

        /// <summary>
        /// セーブデータを取得します．
        /// </summary>
        public static SaveData SaveData { get; private set; }
        /// <summary>
        /// 弾リストを取得します．
        /// </summary>
        public static List<Bullet> Bullets { get; private set; }
        /// <summary>
        /// 侵略者リストを取得します．
        /// </summary>
        public static List<Invader> Invaders { get; private set; }
        /// <summary>
        /// エフェクトリストを取得します．
        /// </summary>
        public static List<Effect> Effects { get; private set; }
        /// <summary>
        /// 描画するプレイヤーを取得，設定します．
        /// </summary>
        public static Player Player { get; set; }
        /// <summary>
        /// .プレイヤー様の参照する地球を取得，設定します．
        /// </summary>
        public static Earth Earth { get; set; }

        /// <summary>
        /// スコアインジケータを取得します．
        /// </summary>
        public static ScoreIndicator ScoreIndicator { get; private set; }
        /// <summary>
        /// 人口インジケータを取得します．
        /// </summary>
        public static PopulationIndicator PopulationIndicator { get; private set; }
        /// <summary>
        /// 残機インジケータを取得します．
        /// </summary>
        public static LifeIndicator LifeIndicator { get; private set; }
        /// <summary>
        /// These forward to the indicators, which are created by Reset, so they can only be used
        /// after Reset has run.
        /// </summary>
        public static long Score
        {
            get { return ScoreIndicator.Value; }
            set { ScoreIndicator.Value = value; }
        }
        public static long Population
        {
            get { return PopulationIndicator.Value; }
            set { PopulationIndicator.Value = value; }
        }
        public static long Life
        {
            get { return LifeIndicator.Value; }
            set { LifeIndicator.Value = value; }
        }

        public static Music BGM1 { get; private set; }
        public static Music BGM2 { get; private set; }

        /// <summary>
        /// The lists are cleared rather than replaced, so references to them stay valid. Player,
        /// Earth and the indicators are always new objects.
        /// </summary>
        public static void Reset()
        {
            Bullets.Clear();
            Invaders.Clear();
            Effects.Clear();
            Player = new Player();
            Earth = new Earth();
            ScoreIndicator = new ScoreIndicator();
            PopulationIndicator = new PopulationIndicator();
            LifeIndicator = new LifeIndicator();
        }

        private static Dictionary<int, Font> fontCaches;
        /// <summary>
        /// Creates one Font per size on first request and reuses it after that.
        /// </summary>
        public static Font GetFont(int size)
        {
            if (!fontCaches.ContainsKey(size))
            {
                fontCaches[size] = new Font(Properties.Resources.EarthFont, size);
            }
            return fontCaches[size];
        }
    }
}
