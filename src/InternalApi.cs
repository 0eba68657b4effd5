/*
 * Registers health-check services and exposes their report at /internal/health under the isolated
 * API's base path.
 */
using Dalnonix.Cms.Service.V1.IsolatedApi;

namespace Dalnonix.Cms.Service.V1.Internal;

public static class InternalApiExtensions
{
    /// <summary>Reports the host's health checks at /internal/health.</summary>
    public static IIsolatedApiHostBuilder AddInternalApi(this IIsolatedApiHostBuilder api)
    {
        api.Services.AddHealthChecks();
        // When no checks are registered, the report reads Healthy.
        api.Pipeline.Add(app => app.UseHealthChecks("/internal/health"));
        return api;
    }
}
