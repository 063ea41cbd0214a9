/*
 * High-score table that always holds ten records. It starts with blank zero-score entries and is
 * indexed by rank from 1.
 */
using System;
using System.Collections.Generic;

namespace Full_Spectrum_Defence
{
	[Serializable]
	internal class Ranking : IEnumerable<RankingRecord>
	{
		public const int LENGTH = 10;
		public const int NAME_LENGTH_LIMIT = 10;

		private List<RankingRecord> list;

		public Ranking()
		{
			this.list = new List<RankingRecord>();

			for (int i = 0; i < Ranking.LENGTH; i++)
			{
				this.list.Add(new RankingRecord("", 0));
			}
		}

		public RankingRecord this[int rank]
		{
			get
			{
				return this.list[rank - 1];
			}
			set
			{
				// Inserting and then removing index 10 keeps the length at ten. Setting rank 3
				// shifts the old ranks 3 through 9 down and drops the old 10th.
				this.list.Insert(rank - 1, value);
				this.list.RemoveAt(Ranking.LENGTH);
			}
		}

		/// <summary>
		/// Returns the first rank whose score is strictly lower, so a tie places below existing
		/// entries. Returns 0 when the score ranks nowhere.
		/// </summary>
		public int GetPosition(long score)
		{
			for (int i = 0; i < this.list.Count; i++)
			{
				if (this.list[i].Score < score)
				{
					return i + 1;
				}
			}
			return 0;
		}

		public static string GetRankString(int rank)
		{
			string result = rank.ToString();

			// The suffix comes from the last digit alone: 1 becomes "1st" and 10 becomes "10th".
			switch (rank % 10)
			{
				case 1:
					result += "st";
					break;
				case 2:
					result += "nd";
					break;
				case 3:
					result += "rd";
					break;
				default:
					result += "th";
					break;
			}
			
			return result;
		}

		public IEnumerator<RankingRecord> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}
}
