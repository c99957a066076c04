// Stand-in for the few Entity Framework 6 (System.Data.Entity) members that this library calls.
// No EF6 provider for a database that runs here loads on both x64 and Arm, so this file hands the
// work on to EF Core over SQLite (Microsoft.EntityFrameworkCore.Sqlite). It is not Entity Framework 6.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace System.Data.Entity
{
    /// <summary>
    /// Fills each DbSet property of the derived context, as EF6 does, over an EF Core context whose
    /// model holds their entity types, one table each named after the property. The tables are made
    /// on first use.
    /// </summary>
    public class DbContext : IDisposable
    {
        private readonly Store store;

        public DbContext(string nameOrConnectionString)
        {
            store = new Store(this, nameOrConnectionString);
            store.Database.EnsureCreated();
            foreach (var property in store.SetProperties)
            {
                property.SetValue(this, Activator.CreateInstance(property.PropertyType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { store }, null));
            }
        }

        public int SaveChanges()
        {
            return store.SaveChanges();
        }

        public void Dispose()
        {
            store.Dispose();
        }

        private class Store : Microsoft.EntityFrameworkCore.DbContext
        {
            private readonly Type outerType;
            private readonly string connectionString;

            public Store(DbContext outer, string connectionString)
            {
                outerType = outer.GetType();
                this.connectionString = connectionString;
            }

            public IEnumerable<PropertyInfo> SetProperties
            {
                get
                {
                    return outerType.GetProperties().Where(x => x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>));
                }
            }

            protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
            {
                optionsBuilder.UseSqlite(connectionString).ReplaceService<IModelCacheKeyFactory, ModelCacheKeyFactory>();
            }

            protected override void OnModelCreating(ModelBuilder modelBuilder)
            {
                foreach (var property in SetProperties)
                {
                    modelBuilder.Entity(property.PropertyType.GetGenericArguments()[0]).ToTable(property.Name);
                }
            }

            // Each derived context type has a model of its own.
            private class ModelCacheKeyFactory : IModelCacheKeyFactory
            {
                public object Create(Microsoft.EntityFrameworkCore.DbContext context, bool designTime)
                {
                    return (((Store)context).outerType, designTime);
                }
            }
        }
    }

    /// <summary>
    /// A table of the context: queries run in the database, and the rows they return are tracked, so
    /// SaveChanges writes changed values as well as added rows.
    /// </summary>
    public class DbSet<TEntity> : IQueryable<TEntity> where TEntity : class
    {
        private readonly IQueryable<TEntity> set;
        private readonly Microsoft.EntityFrameworkCore.DbContext store;

        internal DbSet(Microsoft.EntityFrameworkCore.DbContext store)
        {
            this.store = store;
            set = store.Set<TEntity>();
        }

        public TEntity Add(TEntity entity)
        {
            store.Add(entity);
            return entity;
        }

        public Type ElementType => set.ElementType;
        public Expression Expression => set.Expression;
        public IQueryProvider Provider => set.Provider;
        public IEnumerator<TEntity> GetEnumerator() => set.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
