/*
 * Runs LanguageService against the SQLite file Language.db through EfDbContext, writing XML
 * language files under relative paths and reading rows back in a fresh context after each action.
 * The constructor empties the database before every test. AddRow seeds rows and Rows returns them
 * in Id order, so assertions compare values in insertion order. The tests check how LoadFromFile
 * and LoadFromDB combine file phrases, stored rows and the in-memory LanguageItems.
 */
using DatabaseService;
using LanguageService;
using Microsoft.Data.Sqlite;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty Language.db; tests in one class never run in parallel.
    /// </summary>
    public class DatabaseTests
    {
        public DatabaseTests()
        {
            // Pooled connections can keep Language.db open; clearing them lets File.Delete remove
            // it. The next EfDbContext recreates the table through EnsureCreated.
            SqliteConnection.ClearAllPools();
            File.Delete("Language.db");
        }

        /// <summary>
        /// Wraps the phrases in a LanguageFile root and creates the parent folder first, for
        /// example "Short" for "Short/FRA.xml". It returns the path so it can go straight into
        /// LoadFromFile.
        /// </summary>
        private static string WriteFile(string path, string phrases)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, $"<LanguageFile>{phrases}</LanguageFile>");
            return path;
        }

        /// <summary>
        /// Each call opens its own context and saves at once, so rows get Ids in call order.
        /// </summary>
        private static void AddRow(string key, string value, string code, bool isOverride = false)
        {
            using (var context = new EfDbContext())
            {
                context.Languages.Add(new Language { Key = key, Value = value, Code = code, Override = isOverride });
                context.SaveChanges();
            }
        }

        private static Language[] Rows()
        {
            using (var context = new EfDbContext())
            {
                // ToArray runs the query before the context is disposed.
                return context.Languages.OrderBy(x => x.Id).ToArray();
            }
        }

        [Fact]
        public void LoadFromFileAddsNewPhrasesToDatabaseAndMemory()
        {
            var service = new LanguageService.LanguageService(Iso639languages.fr_fr);
            service.LoadFromFile(WriteFile("Resources/Language/FRA.xml", "<Language Key=\"Welcome\" Value=\"Bienvenue\" Code=\"fr_fr\" />"));

            Assert.Equal("Bienvenue", service.GetValue("Welcome"));
            var row = Assert.Single(Rows());
            Assert.Equal(("Welcome", "Bienvenue", "fr_fr"), (row.Key, row.Value, row.Code));
        }

        [Fact]
        public void LoadFromDBLoadsRowsOnceAndTakesChangedValues()
        {
            AddRow("Welcome", "Bienvenue", "fr_fr");
            var service = new LanguageService.LanguageService(Iso639languages.fr_fr);
            service.LoadFromDB();
            Assert.Equal("Bienvenue", service.GetValue("Welcome"));

            using (var context = new EfDbContext())
            {
                // Changes the stored value outside the service. The second LoadFromDB must replace
                // the loaded item, leaving one item worth "Salut", rather than add a second one.
                context.Languages.Single().Value = "Salut";
                context.SaveChanges();
            }
            service.LoadFromDB();

            Assert.Single(service.LanguageItems);
            Assert.Equal("Salut", service.GetValue("Welcome"));
        }

        [Fact]
        public void LoadFromFileUpdatesExistingRowsUnlessOverride()
        {
            // Welcome is marked Override, so the file's "Salut" must not reach it, while Exit
            // becomes "Quitter" in the database. In memory, Exit stays "Sortie".
            AddRow("Welcome", "Bienvenue", "fr_fr", isOverride: true);
            AddRow("Exit", "Sortie", "fr_fr");
            var service = new LanguageService.LanguageService(Iso639languages.fr_fr);
            service.LoadFromDB();

            service.LoadFromFile(WriteFile("Resources/Language/FRA.xml",
                "<Language Key=\"Welcome\" Value=\"Salut\" Code=\"fr_fr\" /><Language Key=\"Exit\" Value=\"Quitter\" Code=\"fr_fr\" />"));

            Assert.Equal(new[] { "Bienvenue", "Quitter" }, Rows().Select(x => x.Value));
            Assert.Equal("Sortie", service.GetValue("Exit"));
        }

        [Fact]
        public void LoadFromFileWithUnknownCodeComparesEveryRow()
        {
            AddRow("Exit", "Salida", "es_es");
            var phrase = "<Language Key=\"Exit\" Value=\"Salir\" Code=\"es_es\" />";

            // Through XYZ.xml the existing es_es row is updated, so there is still one row, now
            // "Salir".
            new LanguageService.LanguageService(Iso639languages.es_es).LoadFromFile(WriteFile("Resources/Language/XYZ.xml", phrase));
            Assert.Equal("Salir", Assert.Single(Rows()).Value);

            // The same phrase through ENG.xml adds a second row instead of updating the first.
            new LanguageService.LanguageService(Iso639languages.es_es).LoadFromFile(WriteFile("Resources/Language/ENG.xml", phrase));
            Assert.Equal(2, Rows().Length);
        }

        [Fact]
        public void LoadFromFileSavesNothingForShortNameOrEmptyFile()
        {
            var service = new LanguageService.LanguageService(Iso639languages.fr_fr);
            // Neither the short path nor the empty file may leave anything in the database or in
            // memory.
            service.LoadFromFile(WriteFile("Short/FRA.xml", "<Language Key=\"Welcome\" Value=\"Bienvenue\" Code=\"fr_fr\" />"));
            service.LoadFromFile(WriteFile("Resources/Language/FRA.xml", ""));

            Assert.Empty(Rows());
            Assert.Empty(service.LanguageItems);
        }
    }
}
