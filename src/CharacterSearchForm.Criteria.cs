#region Imports

using System;
using static Dict;

#endregion Imports

/// <summary>
/// 按读音查字窗体的查询条件与结果行。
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
		/// 至少指定了声母或韵母（null 为不限）。
		/// </summary>
		public bool IsValid() => consonants != null || vowels != null;

		/// <summary>
		/// 读音的声母、韵母与声调都在所选之中。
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
