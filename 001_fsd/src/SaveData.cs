/*
 * Serializable ranking store. The file constructor deserializes a SaveData from an existing file
 * with the framework serializer and takes over its ranking list. Save writes the whole object out,
 * replacing any existing file.
 */
using VelvaLin.GameFramework;

namespace Full_Spectrum_Defence
{
	[System.Serializable]
	class SaveData
	{
		public SaveData()
		{
			Ranking = new System.Collections.Generic.List<RankingRecord>();
		}

		/// <summary>
		/// FileMode.Open does not create the file, so a missing file makes the FileStream
		/// constructor throw.
		/// </summary>
		public SaveData(string fileName)
		{
			SaveData data;

			using (System.IO.FileStream stream = new System.IO.FileStream(fileName,
				System.IO.FileMode.Open))
			{
				data = ObjectSerializer<SaveData>.Load(stream);
			}

			Ranking = data.Ranking;
		}

		public System.Collections.Generic.List<RankingRecord> Ranking { get; private set; }

		public void Save(string fileName)
		{
			using (System.IO.FileStream stream = new System.IO.FileStream(fileName,
				System.IO.FileMode.Create))
			{
				ObjectSerializer<SaveData>.Save(stream, this);
			}
		}
	}
}
