/*
 * A module builder over the services and configuration section that its caller gives it.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.GraphQLServer.ServiceCollection;

public record SysatoGraphQLServerModuleBuilder(IServiceCollection Services, IConfigurationSection ConfigurationSection)
    : ISysatoGraphQLServerModuleBuilder;
