/*
 * What a module hands to its registration extensions: the services to add to and the module's own
 * configuration section.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.GraphQLServer.ServiceCollection;

public interface ISysatoGraphQLServerModuleBuilder
{
    IServiceCollection Services { get; }

    IConfigurationSection ConfigurationSection { get; }
}
