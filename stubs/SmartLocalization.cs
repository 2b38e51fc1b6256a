// Stand-in for the SmartLocalization library: loads Resources/Localization/<culture>.json, a flat
// object of key to text, and gives texts by key.
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		private static LanguageManager _instance;

		private Dictionary<string, string> _texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get { return _instance ?? (_instance = new LanguageManager()); }
		}

		public string defaultLanguage = "en";

		public string CurrentlyLoadedCulture;

		public static void SetDontDestroyOnLoad()
		{
		}

		/// <summary>
		/// A culture with no file keeps what is loaded.
		/// </summary>
		public void ChangeLanguage(string culture)
		{
			var asset = Resources.Load<TextAsset>("Localization/" + culture);
			if (asset == null)
				return;
			_texts = JsonMapper.ToObject<Dictionary<string, string>>(asset.text);
			CurrentlyLoadedCulture = culture;
		}

		public bool HasKey(string key)
		{
			return _texts.ContainsKey(key);
		}

		/// <summary>
		/// Null for a key it lacks.
		/// </summary>
		public string GetTextValue(string key)
		{
			string text;
			_texts.TryGetValue(key, out text);
			return text;
		}
	}
}
