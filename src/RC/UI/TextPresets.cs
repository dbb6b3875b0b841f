using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Texts shown by the UI, found by their code in Data/Texts.
    /// </summary>
    public static class TextPresets
    {
        /// <summary>
        /// Glyphs of the currency icons in the game font, written straight after an amount.
        /// </summary>
        public const string CRYSTALS = "#";
        public const string COINS = "$";

        public const string FREE = "FREE";
        public const string WATCH_VIDEO = "WATCH_VIDEO";
        public const string REFUEL_THE_ROVER = "REFUEL_THE_ROVER";
        public const string GET_FREE_CRYSTALS = "GET_FREE_CRYSTALS";
        public const string GET_FREE_COINS = "GET_FREE_COINS";
        public const string Like_the_game = "Like_the_game";
        public const string Please_give_easy_answer = "Please_give_easy_answer";
        public const string Review = "Review";
        public const string Do_you_mind_writing_review_GooglePlay = "Do_you_mind_writing_review_GooglePlay";
        public const string Feedback = "Feedback";
        public const string Do_you_mind_writing_a_short_feedback = "Do_you_mind_writing_a_short_feedback";
        public const string Ads_will_be_removed = "Ads_will_be_removed";
        public const string TASK_COMPLETED = "TASK_COMPLETED";

        private static Dictionary<string, string> texts;

        /// <summary>
        /// The text of a code; a code without a text is returned as it is.
        /// </summary>
        public static string Get(string key)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                foreach (XElement text in CoreDataLoader.loadXDoc("Texts").Root.Elements("text"))
                {
                    texts[text.Attribute("code").Value] = text.Value;
                }
            }

            string value;
            if (texts.TryGetValue(key, out value))
            {
                return value;
            }
            Debug.LogWarning("TextPresets.Get : no text for " + key);
            return key;
        }

        /// <summary>
        /// Formats with the texts of the string arguments, which are codes.
        /// </summary>
        public static string GetFormat(string format, params object[] args)
        {
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                string code = args[i] as string;
                values[i] = code != null ? Get(code) : args[i];
            }
            return string.Format(format, values);
        }
    }
}
