/*
 * Checks that the instance SaveToFile and the static LanguageExtension.SaveToFile both write every
 * phrase to Language.xml in the working directory. ReadBack deserializes the file into
 * LanguageFile and flattens each item to Key|Code|Value, so it can be compared in list order.
 */
using DatabaseService;
using LanguageService;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests that write Language.xml; tests in one class never run in parallel.
    /// </summary>
    public class SaveToFileTests
    {
        private static LanguageService.LanguageService NewService()
        {
            var service = new LanguageService.LanguageService(Iso639languages.en_us);
            // The two phrases have different Codes, so the expected file holds phrases for both
            // languages, not only for the selected en_us.
            service.LanguageItems.Add(new Language { Key = "Welcome", Code = "en_us", Value = "Welcome" });
            service.LanguageItems.Add(new Language { Key = "Welcome", Code = "es_es", Value = "Bienvenido" });
            return service;
        }

        private static string[] ReadBack()
        {
            using (var reader = XmlReader.Create("Language.xml"))
            {
                var file = (LanguageFile)new XmlSerializer(typeof(LanguageFile)).Deserialize(reader);
                return file.Items.Select(x => $"{x.Key}|{x.Code}|{x.Value}").ToArray();
            }
        }

        [Fact]
        public void BothFormsWritePhrasesToLanguageXml()
        {
            var expected = new[] { "Welcome|en_us|Welcome", "Welcome|es_es|Bienvenido" };
            // Deleting first keeps a stale file from satisfying ReadBack.
            File.Delete("Language.xml");
            NewService().SaveToFile();
            Assert.Equal(expected, ReadBack());

            File.Delete("Language.xml");
            Assert.True(LanguageExtension.SaveToFile(NewService()));
            Assert.Equal(expected, ReadBack());
        }

        [Fact]
        public void ExtensionReturnsFalseWhenFileCannotBeWritten()
        {
            File.Delete("Language.xml");
            // A directory named Language.xml makes the write fail, and the extension is expected
            // to report false rather than throw.
            Directory.CreateDirectory("Language.xml");
            try
            {
                Assert.False(LanguageExtension.SaveToFile(NewService()));
            }
            finally
            {
                // Removes the directory so other tests can write the file again.
                Directory.Delete("Language.xml");
            }
        }
    }
}
