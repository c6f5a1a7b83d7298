/*
 * Static tables that tie the Language enum to translation codes, .NET culture names, Unity system
 * languages, display names and the font charset each language needs. FontsLocalizationService
 * reads charsetForLanguage to choose which font config to load. Keys is a pseudo-language. It has
 * a display name, a culture name and a charset, but no translation code, and it is absent from
 * supportedLanguages.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace alsanor.spiritbubbles
{
	// Base object to manipulate localization constants
	public static class LocalizationConstants
	{
		// Represents the language as specified in the config driven language section
		public enum Language
		{
			/// <summary>
			/// The values are explicit, so reordering members leaves their numbers unchanged; Keys
			/// sits apart at 999.
			/// </summary>
			Invalid = 0,
			en = 1,
			es = 2,
			da = 3,
			de = 4,
			fr = 5,
			it = 6,
			nb = 7,
			pt = 8,
			sv = 9,
            ru = 10,
            ja = 11,
            vi = 12,
            zhs = 13,
            zht = 14,
            ko = 15,
			Keys = 999
		}

		public enum CharsetType
		{
			/// <summary>
			/// Member names other than standard double as config asset names, since
			/// FontsLocalizationService appends ToString() to its resource path.
			/// </summary>
			standard,
			ja,
			vi,
			zhs,
			zht,
			ko,
		}

		/// <summary>
		/// Built with the platform separator, e.g. "Art/Fonts/Charsets/" on most platforms and
		/// backslashes on Windows; these are mutable statics, not constants.
		/// </summary>
		public static string LOCALIZATION_FILES_PATH = "Localization" + Path.DirectorySeparatorChar;
		public static string CHARSET_FILES_PATH = "Art" + Path.DirectorySeparatorChar + "Fonts" + Path.DirectorySeparatorChar + "Charsets" + Path.DirectorySeparatorChar;
		public static Language DEFAULT_LANGUAGE = Language.en;

		/// <summary>
		/// Lists all fifteen real languages; Invalid and Keys are left out.
		/// </summary>
		public static List<Language> supportedLanguages = new List<Language> {
			Language.en, Language.es, Language.da, Language.de, Language.fr, Language.it, Language.ja, Language.ko, Language.nb, Language.pt, Language.ru, Language.sv, Language.vi,
			Language.zhs, Language.zht
		};

		//  crowdin codes: https://support.crowdin.com/developer/language-codes/
		public static Dictionary<Language, string> crowdinCodeForLanguage = new Dictionary<Language, string> {
			{Language.en, "en-US"}, {Language.es, "es-ES"}, {Language.da, "da"}, {Language.de, "de"},{Language.fr, "fr"},
			{Language.it, "it"}, {Language.nb, "nb"}, {Language.pt, "pt-BR"}, {Language.sv, "sv-SE"},{Language.ru, "ru"},
            {Language.ja, "ja"}, {Language.vi, "vi"}, {Language.zhs, "zh-CN"}, {Language.zht, "zh-TW"},
            {Language.ko, "ko"}
		};

		//  supported codes: https://msdn.microsoft.com/en-us/library/ee825488(v=cs.20).aspx
		public static Dictionary<Language, string> cultureNameForLanguage = new Dictionary<Language, string> {
			{Language.en, "en-US"}, {Language.es, "es-ES"}, {Language.da, "da-DK"}, {Language.de, "de-DE"},{Language.fr, "fr-FR"},
			{Language.it, "it-IT"}, {Language.nb, "nb-NO"}, {Language.pt, "pt-BR"}, {Language.sv, "sv-SE"},{Language.ru, "ru-RU"},
            {Language.ja, "ja-JP"}, {Language.vi, "vi-VN"},  {Language.zhs, "zh-CN"}, {Language.zht, "zh-TW"},
            {Language.ko, "ko-KR"},
			{Language.Keys, "en-US"} // Used for keys display, so we don't really care about the actual value
		};

		/// <summary>
		/// Fifteen system languages are mapped. Any other SystemLanguage is absent, and an indexer
		/// lookup throws KeyNotFoundException for it.
		/// </summary>
		public static Dictionary<SystemLanguage, Language> languageForSystemLanguage = new Dictionary<SystemLanguage, Language> {
			{SystemLanguage.English, Language.en}, {SystemLanguage.Spanish, Language.es}, {SystemLanguage.Danish, Language.da},
			{SystemLanguage.German, Language.de}, {SystemLanguage.French, Language.fr}, {SystemLanguage.Italian, Language.it},
			{SystemLanguage.Japanese, Language.ja}, {SystemLanguage.Korean, Language.ko}, {SystemLanguage.Norwegian, Language.nb},
            {SystemLanguage.Portuguese, Language.pt}, {SystemLanguage.Swedish, Language.sv}, {SystemLanguage.Russian, Language.ru},
            {SystemLanguage.Vietnamese, Language.vi}, {SystemLanguage.ChineseSimplified, Language.zhs},
			{SystemLanguage.ChineseTraditional, Language.zht}
		};

		/// <summary>
		/// Only ja, vi, zhs, zht and ko need a separate charset; Invalid has no entry.
		/// </summary>
		public static Dictionary<Language, CharsetType> charsetForLanguage = new Dictionary<Language, CharsetType> {
			{ Language.en, CharsetType.standard }, { Language.es, CharsetType.standard }, { Language.da, CharsetType.standard }, { Language.de, CharsetType.standard },
			{ Language.fr, CharsetType.standard }, { Language.it, CharsetType.standard }, { Language.nb, CharsetType.standard }, { Language.pt, CharsetType.standard },
			{ Language.sv, CharsetType.standard }, { Language.ru, CharsetType.standard }, { Language.ja, CharsetType.ja }, { Language.vi, CharsetType.vi },
			{ Language.zhs, CharsetType.zhs }, { Language.zht, CharsetType.zht }, { Language.ko, CharsetType.ko },
			{ Language.Keys, CharsetType.standard }
		};

		/// <summary>
		/// Returns each language's native name, while Keys yields a fixed marker. Unlisted values
		/// such as Invalid fall back to the enum name, e.g. "Invalid".
		/// </summary>
		public static string LanguageKeyToFullName(Language key)
		{
			switch (key)
			{
				case (Language.da):
				return "Dansk";

				case (Language.de):
				return "Deutsch";

				case (Language.en):
				return "English";

				case (Language.es):
				return "Español";

				case (Language.fr):
				return "Français";

				case (Language.it):
				return "Italiano";

				case (Language.nb):
				return "Norsk";

				case (Language.pt):
				return "Português";

				case (Language.sv):
				return "Svenska";

				case (Language.ru):
				return "Pусский";

				case (Language.ja):
				return "日本語";

                case (Language.vi):
                return "Tiếng Việt";

                case (Language.zhs):
				return "简体中文";

				case (Language.zht):
				return "繁體中文";

				case (Language.ko):
				return "한국어";

				case (Language.Keys):
				return "LOCA_KEYS";

				default:
				return key.ToString();
			}
		}
	}
}
