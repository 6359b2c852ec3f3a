// Stand-in for the I2 Localization package: languages and term translations read from
// Resources/I2Languages.json, the current language (kept in PlayerPrefs), LocalizedString and the Localize component.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        class Language { public string name { get; set; } public string code { get; set; } public bool rightToLeft { get; set; } }
        class Data { public List<Language> languages { get; set; } = new List<Language>(); public Dictionary<string, Dictionary<string, string>> terms { get; set; } = new Dictionary<string, Dictionary<string, string>>(); }

        // The chosen language is kept between launches under this PlayerPrefs key.
        const string Kept = "I2 Language";
        static Data data;
        static Language current;

        static Data Loaded
        {
            get
            {
                if (data != null) return data;
                string file = Path.Combine(Assets.Root, "I2Languages.json");
                data = File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file)) : new Data();
                string kept = PlayerPrefs.GetString(Kept);
                current = data.languages.FirstOrDefault(l => l.name == kept) ?? data.languages.FirstOrDefault();
                return data;
            }
        }

        // A language name or code; an unknown one is ignored. Every live Localize re-applies.
        public static string CurrentLanguage
        {
            get { return Loaded.languages.Count > 0 ? current.name : ""; }
            set
            {
                Language found = Loaded.languages.FirstOrDefault(l => l.name == value || l.code == value);
                if (found == null || found == current) return;
                current = found;
                PlayerPrefs.SetString(Kept, found.name);
                foreach (GameObject go in Loop.Objects.ToArray())
                    foreach (Localize l in go.GetComponents<Localize>())
                        if (l.isActiveAndEnabled) l.OnLocalize();
            }
        }

        public static bool IsRight2Left { get { return Loaded.languages.Count > 0 && current.rightToLeft; } }

        // The translation in the current language, else in the first language; null for an unknown term.
        public static string GetTermTranslation(string term)
        {
            if (term == null || !Loaded.terms.TryGetValue(term, out Dictionary<string, string> t)) return null;
            return t.TryGetValue(current.name, out string s) || t.TryGetValue(data.languages[0].name, out s) ? s : null;
        }

        internal static void Reset() { data = null; current = null; }
    }

    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator string(LocalizedString s) { return s.ToString(); }
        public override string ToString() { return LocalizationManager.GetTermTranslation(mTerm) ?? mTerm ?? ""; }
    }

    // Writes the translation of its term (the term itself when unknown) into the text on its object.
    public class Localize : MonoBehaviour
    {
        [SerializeField] string mTerm;

        public string Term { get { return mTerm; } set { mTerm = value; OnLocalize(); } }

        void OnEnable() { OnLocalize(); }
        void Start() { OnLocalize(); }

        public void OnLocalize()
        {
            if (string.IsNullOrEmpty(mTerm)) return;
            string text = LocalizationManager.GetTermTranslation(mTerm) ?? mTerm;
            TextMeshProUGUI label = GetComponent<TextMeshProUGUI>();
            if (label) label.text = text;
            UnityEngine.UI.Text plain = GetComponent<UnityEngine.UI.Text>();
            if (plain) plain.text = text;
        }
    }
}
