namespace RalbeVex.Public
{
    /// <summary>
    /// The texts of the game's language: the AY_Data category named by the language.
    /// </summary>
    public static class AY_Localization
    {
        public static string Language
        {
            get { return "en"; }
        }

        public static void InitLanguage()
        {
            AY_Data.AddResourceCategory(Language, "Localization/" + Language);
        }

        public static string GetText(string key)
        {
            return GetText(key, key);
        }

        public static string GetText(string key, string defaultText)
        {
            return AY_Data.GetString(Language, key, defaultText);
        }
    }
}
