/*
 * Registers a caller-chosen DbContext on MySQL, both scoped and through a factory, and returns the
 * builder for chaining.
 */
using System;
using Sysato.GraphQLServer.ServiceCollection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using Microsoft.EntityFrameworkCore;
namespace Sysato.GraphQLServer
{
    public static class SysatoGraphQLServerModuleBuilderExtensions
    {
        public static ISysatoGraphQLServerModuleBuilder AddEntityFrameworkProvider<TContextType>(this ISysatoGraphQLServerModuleBuilder builder)
            where TContextType : DbContext
        {
            // Options are singleton so the factory registered next, a singleton by default, can
            // depend on them; the connection string is read from
            // entityframework:mysql:connectionString under the module section.
            builder.Services.AddDbContext<TContextType>(
                b => b.UseMySql(builder.ConfigurationSection.GetSection("entityframework").GetSection("mysql").GetValue<string>("connectionString"), new Microsoft.EntityFrameworkCore.MySqlServerVersion(new Version(8, 0, 21))),
                contextLifetime: ServiceLifetime.Scoped, optionsLifetime: ServiceLifetime.Singleton
                );
            builder.Services.AddDbContextFactory<TContextType>();

            return builder;
        }
    }
}
