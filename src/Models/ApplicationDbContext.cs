using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using MELROREN.Models.DATAMODEL;

namespace MELROREN.Models
{
    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext() : base("name=DefaultConnection") { }

        public DbSet<Employee> Employee { get; set; }
        public DbSet<VoucherDetail> VoucherDetails { get; set; }
        public DbSet<FiscalYear> FiscalYears { get; set; }
    }

    /// <summary>
    /// Registers the SQLite provider in code, under the connection string's providerName. The
    /// netstandard SQLiteConnection reports no factory, so the resolver falls back to SQLite's.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(this);
        }

        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return DbProviderFactories.GetFactory(connection) ?? SQLiteProviderFactory.Instance;
        }
    }
}
