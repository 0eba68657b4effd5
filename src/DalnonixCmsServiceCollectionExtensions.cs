/*
 * Registers the CMS API by binding and validating its options, then building an isolated API host
 * at "/_cms/v1" with security, content and internal endpoints, and wrapping both in a builder.
 * Options are first read from the "Dalnonix:Cms:Service" configuration section and then passed to
 * the caller's delegate, so the delegate's values win. The parameterless overload passes an empty
 * delegate, so configuration alone sets the options.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Dalnonix.Cms.Service.V1;
using Dalnonix.Cms.Service.V1.Authentication;
using Dalnonix.Cms.Service.V1.Content.DependencyInjection;
using Dalnonix.Cms.Service.V1.Internal;
using Dalnonix.Cms.Service.V1.IsolatedApi;

namespace Dalnonix.Cms.DependencyInjection;

/// <summary>
/// Provides extension methods for <see cref="IServiceCollection"/> to configure and wire up the Dalnonix CMS API services,
/// including authentication, content management, and internal APIs.
/// </summary>
public static class DalnonixCmsServiceCollectionExtensions
{
    /// <summary>
    /// Registers the Dalnonix CMS Service API services, including authentication, content management, and internal APIs, using default options.
    /// </summary>
    /// <param name="services">The <see cref="IServiceCollection"/> to add the services to.</param>
    /// <returns>An <see cref="ICmsServiceBuilder"/> enabling fluent method chaining.</returns>
    public static ICmsServiceBuilder AddDalnonixCmsServiceV1(this IServiceCollection services)
        => AddDalnonixCmsServiceV1(services, _ => { });

    /// <summary>
    /// Registers the Dalnonix CMS Service API services, including authentication, content management, and internal APIs, with specified options.
    /// </summary>
    /// <param name="services">The <see cref="IServiceCollection"/> to add the services to.</param>
    /// <param name="options">A delegate to configure <see cref="CmsServiceOptions"/> for service behavior and security.</param>
    /// <returns>An <see cref="ICmsServiceBuilder"/> enabling fluent method chaining.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="services"/> or <paramref name="options"/> is <c>null</c>.</exception>
    public static ICmsServiceBuilder AddDalnonixCmsServiceV1(this IServiceCollection services, Action<CmsServiceOptions> options)
    {
        // Both null checks run before anything is registered, so a null argument leaves the
        // collection unchanged.
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(options);

        // Binding comes before Configure so the delegate can override configured values;
        // ValidateOnStart makes data-annotation failures throw when the host starts instead of on
        // first options use.
        services.AddOptions<CmsServiceOptions>()
            .BindConfiguration("Dalnonix:Cms:Service")
            .Configure(options)
            .ValidateOnStart()
            .ValidateDataAnnotations();

        IIsolatedApiHostBuilder isolatedApiSite = services
            .AddIsolatedApi("/_cms/v1")
            .AddApiSecurity()
            .AddContentApi()
            .AddInternalApi();

        // Returns the service collection together with the API host builder so callers can keep
        // configuring after this method returns.
        return new DefaultCmsServiceBuilder(services, isolatedApiSite);
    }
}
