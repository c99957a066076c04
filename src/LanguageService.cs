/*
 * Keeps an in-memory list of Language entries, each identified by key plus code, and answers key
 * lookups in the selected language. LoadFromDB merges database rows into that list, LoadFromFile
 * merges an XML file into the database and adds new entries to the list, SaveToFile writes the
 * list out as Language.xml, and ChangeLanguage moves the selection along. The list starts empty,
 * so lookups return null until a load has run.
 */
using DatabaseService;
using NLog;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace LanguageService
{
    public class LanguageService : iLanguageService
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public List<Language> LanguageItems { get; set; }
        public Iso639languages SelectedLanguage { get; set; }
        /// <summary>
        /// Codes in the form entries store them, the enum member names such as "en_us".
        /// </summary>
        private readonly string ENG = Iso639languages.en_us.ToString();
        private readonly string FRA = Iso639languages.fr_fr.ToString();
        private readonly string SPA = Iso639languages.es_es.ToString();
        public LanguageService(Iso639languages defaultLanguage)
        {
            SelectedLanguage = defaultLanguage;
            LanguageItems = new List<Language>();
        }

        public void LoadFromDB()
        {
            try
            {
                using (var context = new EfDbContext())
                {
                    foreach (var language in context.Languages.ToList())
                    {
                        // Matching on key and code collapses duplicate database rows into one
                        // entry, with the last row's value winning.
                        var lang = LanguageItems.Where(x => x.Key == language.Key && x.Code == language.Code).FirstOrDefault();
                        if (lang == null)
                        {
                            LanguageItems.Add(language);
                        }
                        else
                        {
                            if (lang.Value != language.Value)
                            {
                                lang.Value = language.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An exception was thrown while attempting to load language from database");
            }
        }

        /// <summary>
        /// Does nothing when the file is missing; any other failure, before or during the save, is
        /// logged and swallowed.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    using (var context = new EfDbContext())
                    {
                        var languageItems = new List<Language>();

                        // Characters 19 to 21 of the name pick the language, case-sensitively:
                        // "FRA" there limits matching to rows coded "fr_fr", and any other text
                        // uses all rows. A name shorter than 22 characters throws here, so nothing
                        // loads.
                        string languageCode = filename.Substring(19, 3);
                        switch (languageCode)
                        {
                            case "ENG":
                                languageItems = context.Languages.Where(x => x.Code == ENG).ToList();
                                break;
                            case "FRA":
                                languageItems = context.Languages.Where(x => x.Code == FRA).ToList();
                                break;
                            case "SPA":
                                languageItems = context.Languages.Where(x => x.Code == SPA).ToList();
                                break;
                            default:
                                languageItems = context.Languages.ToList();
                                break;

                        }
                        var serializer = new XmlSerializer(typeof(LanguageFile));

                        var settings = new XmlReaderSettings();
                        settings.IgnoreComments = true;

                        using (XmlReader reader = XmlReader.Create(filename, settings))
                        {
                            var xmlObj = (LanguageFile)serializer.Deserialize(reader);

                            // If deserialization leaves Items null, ToList throws and the load is
                            // only logged.
                            foreach (var language in xmlObj.Items.ToList())
                            {
                                // Lookup runs against the rows fetched above, not LanguageItems,
                                // and new entries are not added to them, so an entry whose code
                                // lies outside the filter, or a key repeated in the file, finds no
                                // match and is added as new.
                                var lang = languageItems.Where(x => x.Code == language.Code && x.Key == language.Key).FirstOrDefault();
                                if (lang == null)
                                {
                                    var newL = new Language { Code = language.Code, Key = language.Key, Value = language.Value };
                                    LanguageItems.Add(newL);
                                    // The same object goes into the list and the context, so the
                                    // inserted row and the in-memory entry are one instance.
                                    context.Languages.Add(newL);
                                }
                                else if (!lang.Override && !lang.Value.Equals(language.Value))
                                {
                                    lang.Value = language.Value;
                                }
                            }

                            context.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"An unhandled exception has occurred while attempting to Load {filename} file");
            }
        }

        /// <summary>
        /// Produces the same file as the LanguageExtension version, but a failure is only logged,
        /// not reported to the caller.
        /// </summary>
        public void SaveToFile()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(LanguageFile));

                var xmlObj = new LanguageFile();
                var languages = new List<LanguageFileLanguage>();

                foreach (var item in LanguageItems)
                {
                    languages.Add(new LanguageFileLanguage() { Key = item.Key, Code = item.Code, Value = item.Value });
                }

                xmlObj.Items = languages.ToArray();

                var filePath = "Language.xml";

                var settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(filePath, settings))
                {
                    //serialize the object
                    serializer.Serialize(writer, xmlObj);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "An unhandled exception has occurred while attempting to save Kiosk Configuration to file");
            }
        }

        /// <summary>
        /// Returns null for a null or empty key or when nothing matches; a matched entry whose
        /// Value is null throws. Upper-casing uses the current culture.
        /// </summary>
        public string GetValueToUpper(string keyName)
        {
            if (!String.IsNullOrEmpty(keyName))
            {
                // Only entries whose code equals the selected enum name match, and the first in
                // list order wins.
                var val = LanguageItems.Where(x => x.Key == keyName && x.Code == SelectedLanguage.ToString()).FirstOrDefault();

                if (val != null)
                    return val.Value.ToUpper();
            }
            return null;
        }
        public string GetValue(string keyName)
        {
            if (!String.IsNullOrEmpty(keyName))
            {
                var val = LanguageItems.Where(x => x.Key == keyName && x.Code == SelectedLanguage.ToString()).FirstOrDefault();

                if (val != null)
                    return val.Value;
            }
            return null;
        }
        /// <summary>
        /// Steps through the enum in value order and wraps: en_us to fr_fr to es_es and back to
        /// en_us. An undefined SelectedLanguage gives index -1, which becomes 0, so en_us.
        /// </summary>
        public void ChangeLanguage()
        {
            List<Iso639languages> allLanguages = Enum.GetValues(typeof(Iso639languages)).Cast<Iso639languages>().ToList();
            if (allLanguages != null && allLanguages.Any())
            {
                var selectedIndex = allLanguages.IndexOf(SelectedLanguage);
                if (selectedIndex < allLanguages.Count - 1)
                {
                    selectedIndex++;
                }
                else
                {
                    selectedIndex = 0;
                }

                SelectedLanguage = allLanguages.ElementAt(selectedIndex);
            }
        }
    }
}
