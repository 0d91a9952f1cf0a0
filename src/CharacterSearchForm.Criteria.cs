#region Imports

using System;
using static Dict;

#endregion Imports

/// <summary>
/// 按讀音查字窗體的查詢條件與結果行。
/// </summary>
partial class CharacterSearchForm {
	private sealed partial class SearchCriteria {
		public void SetConsonants(int[] value) => consonants = value;
		public void SetVowels(int[] value) => vowels = value;
		public void SetTones(int[] value) => tones = value;
		public void SetMode(byte value) => mode = value;
		public void SetBlocks(UnihanBlock[] value) => blocks = value;
		public byte GetMode() => mode;
		public UnihanBlock[] GetBlocks() => blocks;

		/// <summary>
		/// 至少指定了聲母或韻母（null 為不限）。
		/// </summary>
		public bool IsValid() => consonants != null || vowels != null;

		/// <summary>
		/// 讀音的聲母、韻母與聲調都在所選之中。
		/// </summary>
		public bool Matches(AliasEntry voice) =>
			(consonants == null || Array.IndexOf(consonants, (int)voice.GetConsonantIndex()) != -1)
			&& (vowels == null || Array.IndexOf(vowels, (int)voice.GetVowelIndex()) != -1)
			&& Array.IndexOf(tones, (int)voice.GetToneIndex()) != -1;
	}

	private sealed partial class SearchResult {
		public void SetCode(int value) {
			code = value;
			SetCodePoint(value);
		}
		public new int GetCode() => code;
		public void SetAlias(AliasEntry value) => alias = value;
		public AliasEntry GetAlias() => alias;
	}
}
