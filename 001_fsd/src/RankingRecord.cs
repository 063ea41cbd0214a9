/*
 * Serializable name-and-score pair kept in the saved ranking. Both values can be set only inside
 * the class.
 */
using VelvaLin.GameFramework;
using VelvaLin.GameFramework.SdlDotNet;

namespace Full_Spectrum_Defence
{
	[System.Serializable]
	class RankingRecord
	{
		public RankingRecord(string name, long score)
		{
			Name = name;
			Score = score;
		}

		public string Name { get; private set; }

		public long Score { get; private set; }
	}
}
