/*
 * An abstract base context that builds its model by applying every entity configuration found in
 * an assembly its subclass passes to the constructor, then runs the base model setup.
 */
using Microsoft.EntityFrameworkCore;
using System.Reflection;

namespace Sysato.GraphQLServer.EntityFramework;

public abstract partial class AppDbContextReadonly : DbContext
{
    private readonly Assembly _assembly;

    public AppDbContextReadonly(DbContextOptions dbContextOptions, Assembly assembly)
        : base(dbContextOptions)
    {
        _assembly = assembly;
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.ApplyConfigurationsFromAssembly(_assembly);
        base.OnModelCreating(modelBuilder);
    }
}
