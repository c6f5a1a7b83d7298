/*
 * Key-to-text table for one language. It is serialized as a list and indexed into a dictionary on
 * the first lookup; later edits to the list do not update that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles
{
	public class LocalizationDictionary : ScriptableObject
	{
		[System.Serializable]
		public class LocalizationDictionaryEntry
		{
			public string key = string.Empty;
			public string value = string.Empty;
		}

		public List<LocalizationDictionaryEntry> entries = new List<LocalizationDictionaryEntry>();

		private Dictionary<string, string> _lookupCache;

		void PopulateCache()
		{
			if (_lookupCache == null)
			{
				_lookupCache = new Dictionary<string, string>();
				foreach(var e in entries)
				{
					// With duplicate keys, the last entry wins.
					_lookupCache[e.key] = e.value;
				}
			}
		}

		public string Localize(string key)
		{
			PopulateCache();
			var localizedString = (string)null;
			var result = _lookupCache.TryGetValue(key, out localizedString);
			if(result)
			{
				return localizedString;
			}

			// Missing keys yield null.
			return default(string);
		}
	}
}
