/*
 * Writes a LanguageService's entries to Language.xml as indented XML and reports whether that
 * worked. Each in-memory Language becomes a LanguageFileLanguage with its code, key and value, and
 * the resulting array becomes the Items of the LanguageFile root that XmlSerializer writes.
 */
using DatabaseService;
using NLog;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace LanguageService
{
    public static class LanguageExtension
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static bool SaveToFile(this LanguageService service)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(LanguageFile));

                var xmlObj = new LanguageFile();
                var languages = new List<LanguageFileLanguage>();

                foreach (Language item in service.LanguageItems)
                {
                    languages.Add(new LanguageFileLanguage() { Code = item.Code, Key = item.Key, Value = item.Value });
                }

                xmlObj.Items = languages.ToArray();

                // A relative path, so the file lands in the process's current working directory
                // and replaces any file already there.
                var filePath = "Language.xml";

                var settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(filePath, settings))
                {
                    //serialize the object
                    serializer.Serialize(writer, xmlObj);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a null LanguageItems or an I/O error, is logged and
                // turned into false instead of propagating.
                logger.Error(ex, "An unhandled exception has occurred while attempting to save Kiosk Configuration to file");
                return false;
            }
        }
    }
}
