using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// The texts of the app, read from the XML resource "texts": &lt;text id="..."&gt;...&lt;/text&gt;.
    /// </summary>
    public static class TextUtils
    {
        private const string TEXTS_RESOURCE = "texts";

        private static Logger logger = new Logger(typeof(TextUtils));

        private static Dictionary<string, string> texts;

        /// <summary>
        /// Loads the texts, then calls done, also when loading failed.
        /// </summary>
        public static void LoadXMLIntoFile(Action done)
        {
            LoadTexts();
            done();
        }

        /// <summary>
        /// The text of the id, or "" when there is none.
        /// </summary>
        public static string LoadStringFromId(string id)
        {
            if (texts == null)
            {
                LoadTexts();
            }
            string text;
            if (id != null && texts.TryGetValue(id, out text))
            {
                return text;
            }
            logger.Warn("no text for id " + id);
            return string.Empty;
        }

        private static void LoadTexts()
        {
            texts = new Dictionary<string, string>();
            try
            {
                TextAsset asset = Resources.Load<TextAsset>(TEXTS_RESOURCE);
                XmlDocument document = new XmlDocument();
                document.LoadXml(asset.text);
                foreach (XmlElement element in document.GetElementsByTagName("text"))
                {
                    texts[element.GetAttribute("id")] = element.InnerText;
                }
                logger.Debug("loaded " + texts.Count + " texts");
            }
            catch (Exception e)
            {
                logger.Error("loading the texts failed: " + e.Message);
            }
        }
    }
}
