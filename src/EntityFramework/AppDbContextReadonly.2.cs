using Microsoft.EntityFrameworkCore;

namespace Sysato.GraphQLServer.EntityFramework
{
    public abstract class AppDbContextReadonly : DbContext
    {
        public AppDbContextReadonly(DbContextOptions dbContextOptions) : base(dbContextOptions)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // GetType() is the derived context, so configurations come from the app's assembly,
            // not this library.
            modelBuilder.ApplyConfigurationsFromAssembly(GetType().Assembly);
            base.OnModelCreating(modelBuilder);
        }
    }
}
