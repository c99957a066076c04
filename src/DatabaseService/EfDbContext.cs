using System.Data.Entity;

namespace DatabaseService
{
    /// <summary>
    /// The phrase database: a SQLite file, Language.db, in the process working directory.
    /// </summary>
    public class EfDbContext : DbContext
    {
        public EfDbContext() : base("Data Source=Language.db")
        {
        }

        public DbSet<Language> Languages { get; set; }
    }
}
