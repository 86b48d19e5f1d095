// Stand-in for the maker's ServiceRegister library: the module marker, the [SingletonService]
// attribute and the one call a host makes to register a module's singleton services.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace ServiceRegister;

/// <summary>Marks an assembly that a host loads as a module.</summary>
public interface IModule
{
}

/// <summary>Registers the class as a singleton under every interface it implements.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class SingletonServiceAttribute(bool registerSelf) : Attribute
{
    /// <summary>When true the class is registered under its own type as well.</summary>
    public bool RegisterSelf { get; } = registerSelf;
}

public static class ModuleRegistration
{
    /// <summary>
    /// Registers every [SingletonService] class of the module's assembly under the interfaces it
    /// implements, one shared instance per class.
    /// </summary>
    public static IServiceCollection AddModule<TModule>(this IServiceCollection services) where TModule : IModule
    {
        foreach (var type in typeof(TModule).Assembly.GetTypes())
        {
            var attribute = type.GetCustomAttribute<SingletonServiceAttribute>();
            if (attribute is null || type.IsAbstract) continue;

            object? instance = null;
            object Create(IServiceProvider provider)
            {
                lock (type) return instance ??= ActivatorUtilities.CreateInstance(provider, type);
            }

            foreach (var serviceType in type.GetInterfaces())
                services.AddSingleton(serviceType, Create);
            if (attribute.RegisterSelf)
                services.AddSingleton(type, Create);
        }
        return services;
    }
}
