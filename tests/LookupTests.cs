/*
 * Tests lookups with no database: NewService sets LanguageItems directly to three fixed phrases.
 * GetValue and GetValueToUpper must answer only from that list, for the selected language.
 */
using DatabaseService;
using LanguageService;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    public class LookupTests
    {
        private static LanguageService.LanguageService NewService(Iso639languages selected)
        {
            var service = new LanguageService.LanguageService(selected);
            service.LanguageItems = new List<Language>
            {
                new Language { Key = "Welcome", Code = "en_us", Value = "Welcome" },
                new Language { Key = "Welcome", Code = "fr_fr", Value = "Bienvenue" },
                new Language { Key = "Exit", Code = "en_us", Value = "Exit" }
            };
            return service;
        }

        [Fact]
        public void LooksPhraseUpInSelectedLanguageOnly()
        {
            var service = NewService(Iso639languages.fr_fr);

            Assert.Equal("Bienvenue", service.GetValue("Welcome"));
            Assert.Equal("BIENVENUE", service.GetValueToUpper("Welcome"));
            // Exit exists only in en_us, so with fr_fr selected both lookups give null. Empty and
            // null keys also give null rather than throwing.
            Assert.Null(service.GetValue("Exit"));
            Assert.Null(service.GetValueToUpper("Exit"));
            Assert.Null(service.GetValue(""));
            Assert.Null(service.GetValueToUpper(null));
        }

        [Fact]
        public void ChangeLanguageCyclesAndWraps()
        {
            var service = NewService(Iso639languages.en_us);
            var seen = new List<Iso639languages>();
            // From en_us, three calls are expected to give fr_fr, es_es and then en_us again,
            // wrapping after the last language.
            for (var i = 0; i < 3; i++)
            {
                service.ChangeLanguage();
                seen.Add(service.SelectedLanguage);
            }

            Assert.Equal(new[] { Iso639languages.fr_fr, Iso639languages.es_es, Iso639languages.en_us }, seen);
            // After the wrap, lookups use en_us values again.
            Assert.Equal("Welcome", service.GetValue("Welcome"));
        }
    }
}
