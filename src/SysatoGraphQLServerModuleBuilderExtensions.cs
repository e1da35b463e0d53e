/*
 * Extends the module builder so a caller can register a DbContext type against MySQL, using the
 * connection string at entityframework:mysql:connectionString in the module's settings, plus a
 * singleton factory for the same type; the builder is returned for chaining.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Sysato.GraphQLServer.ServiceCollection;

namespace Sysato.GraphQLServer;

public static class SysatoGraphQLServerModuleBuilderExtensions
{
    public static ISysatoGraphQLServerModuleBuilder AddEntityFrameworkProvider<TContextType>(this ISysatoGraphQLServerModuleBuilder builder) 
        where TContextType : DbContext
    {
        builder.Services.AddDbContext<TContextType>(
            b =>
            {
                // A missing key yields a null connection string, and the server version is fixed
                // here rather than detected from the server.
                b.UseMySql(
                    builder.ConfigurationSection
                        .GetSection("entityframework").GetSection("mysql")
                        .GetValue<string>("connectionString"),
                    new MySqlServerVersion(new Version(8, 0, 21)));
            }, optionsLifetime: ServiceLifetime.Singleton);
        builder.Services.AddDbContextFactory<TContextType>();
        return builder;
    }
}
