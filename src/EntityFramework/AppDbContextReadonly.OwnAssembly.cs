/*
 * Records, at construction, the assembly declaring the concrete derived context, since GetType()
 * returns the runtime subclass rather than this base.
 */
using Microsoft.EntityFrameworkCore;

namespace Sysato.GraphQLServer.EntityFramework
{
    public abstract partial class AppDbContextReadonly : DbContext
    {
        public AppDbContextReadonly(DbContextOptions dbContextOptions) : base(dbContextOptions)
        {
            _assembly = GetType().Assembly;
        }
    }
}
