using System;
using Microsoft.Extensions.DependencyInjection;

namespace IxvoNo.Internal
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// return the registered instance. 
        /// </summary>
        public static T Resolve<T>(this IServiceProvider provider)
            => provider.GetService<T>();

        /// <summary>
        /// return the registered instance. 
        /// </summary>
        public static T ResolveRequired<T>(this IServiceProvider provider)
            => provider.GetRequiredService<T>();

        /// <summary>
        /// create new instance.
        /// </summary>
        public static T Create<T>(this IServiceProvider provider)
            where T : class
            => ActivatorUtilities.CreateInstance<T>(provider);

        /// <summary>
        /// create new instance.
        /// </summary>
        public static object Create(this IServiceProvider provider, Type type)
            => ActivatorUtilities.CreateInstance(provider, type);

        /// <summary>
        /// return the registered instance, or a new created instace.
        /// </summary>
        public static T ResolveOrCreate<T>(this IServiceProvider provider)
            where T : class
            => ActivatorUtilities.GetServiceOrCreateInstance<T>(provider);

        /// <summary>
        /// return the registered instance, or a new created instace.
        /// </summary>
        public static object ResolveOrCreate(this IServiceProvider provider, Type type)
            => ActivatorUtilities.GetServiceOrCreateInstance(provider, type);
    }
}
