using System;
using I2.Loc;

namespace Localization
{
    /// <summary>
    /// A localization term; as a string, its translation (the term itself when it has none).
    /// </summary>
    [Serializable]
    public class TextID
    {
        public string term;

        public static explicit operator string(TextID id)
        {
            return LocalizationManager.GetTermTranslation(id.term) ?? id.term;
        }
    }
}
