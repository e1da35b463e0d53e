/*
 * Tests of the module builder extension and of AppDbContextReadonly.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sysato.GraphQLServer.EntityFramework;
using Sysato.GraphQLServer.ServiceCollection;
using Xunit;

namespace Sysato.GraphQLServer.Tests;

public class Item
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
}

public class ItemConfiguration : IEntityTypeConfiguration<Item>
{
    public void Configure(EntityTypeBuilder<Item> builder) => builder.ToTable("item_table");
}

/// <summary>
/// The assembly is passed straight to the base, so each test picks where configurations are sought.
/// </summary>
public class GivenAssemblyContext(DbContextOptions options, Assembly assembly) : AppDbContextReadonly(options, assembly)
{
    public DbSet<Item> Items => Set<Item>();
}

/// <summary>
/// The core library holds no ItemConfiguration, so Item keeps its conventional table name.
/// </summary>
public class OtherAssemblyContext(DbContextOptions options) : GivenAssemblyContext(options, typeof(object).Assembly);

public class OwnAssemblyContext(DbContextOptions options) : AppDbContextReadonly(options)
{
    public DbSet<Item> Items => Set<Item>();
}

public class AppDbContextTests
{
    /// <summary>
    /// A fixed server version means building the model opens no connection, so only the last test
    /// needs a running server.
    /// </summary>
    static readonly DbContextOptions Options = new DbContextOptionsBuilder()
        .UseMySql("Server=localhost", new MySqlServerVersion(new Version(8, 0, 21))).Options;

    /// <summary>
    /// The null-forgiving operator assumes Item is in the model, which the Items set ensures.
    /// </summary>
    static string? Table(DbContext context) => context.Model.FindEntityType(typeof(Item))!.GetTableName();

    [Fact]
    public void ModelTakesTheGivenAssemblysConfigurations()
    {
        Assert.Equal("item_table", Table(new GivenAssemblyContext(Options, typeof(Item).Assembly)));
        // "Items" is the conventional name, taken from the DbSet property.
        Assert.Equal("Items", Table(new OtherAssemblyContext(Options)));
    }

    [Fact]
    public void ModelTakesTheContextsOwnAssemblysConfigurations() =>
        Assert.Equal("item_table", Table(new OwnAssemblyContext(Options)));

    [Fact]
    public void ScopedContextAndFactoryShareTheConfiguredDatabase()
    {
        // GetSection("module") strips the prefix, so the extension finds
        // entityframework:mysql:connectionString; the value comes from SYSATO_TEST_MYSQL and is
        // null when that is unset.
        var section = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["module:entityframework:mysql:connectionString"] = Environment.GetEnvironmentVariable("SYSATO_TEST_MYSQL"),
        }).Build().GetSection("module");
        var services = new SysatoGraphQLServerModuleBuilder(new Microsoft.Extensions.DependencyInjection.ServiceCollection(), section)
            .AddEntityFrameworkProvider<OwnAssemblyContext>().Services.BuildServiceProvider(true);
        using (var scope = services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<OwnAssemblyContext>();
            // Dropping and recreating the database leaves only the two items below, whatever
            // earlier runs stored.
            context.Database.EnsureDeleted();
            context.Database.EnsureCreated();
            context.Items.AddRange(new Item { Name = "first" }, new Item { Name = "second" });
            context.SaveChanges();
        }
        // The factory's context is a separate instance, so reading the rows back shows both
        // registrations use the same database.
        using var created = services.GetRequiredService<IDbContextFactory<OwnAssemblyContext>>().CreateDbContext();
        Assert.Equal(["first", "second"], created.Items.OrderBy(i => i.Id).Select(i => i.Name));
    }
}
