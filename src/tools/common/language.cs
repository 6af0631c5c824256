using System;
using System.Collections.Generic;

namespace tools.common
    {
    // The languages an application can show, registered by index with their names.
    public static class language
        {
        // indices in the order of the applications' tables
        private const int lang_Arabic = 0;
        public const int lang_English = 4;
        private const int lang_Farsi = 6;
        private const int lang_Hebrew = 8;
        private static Dictionary<int, String> languageNames = new Dictionary<int, String>();
        private static int activeLanguage = lang_English;

        // register a language name under its index
        public static void setLanguageName(int langIndex, String name)
            {
            languageNames[langIndex] = name;
            }

        // make a registered language active; any other index keeps the active one
        public static void setActiveLanguage(int langIndex)
            {
            if (languageNames.ContainsKey(langIndex) == true) activeLanguage = langIndex;
            }

        public static int getActiveLanguage()
            {
            return (activeLanguage);
            }

        // Arabic, Farsi and Hebrew are written right to left
        public static bool getRightToLeft(int langIndex)
            {
            return (langIndex == lang_Arabic || langIndex == lang_Farsi || langIndex == lang_Hebrew);
            }
        }
    }
