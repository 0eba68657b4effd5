/*
 * Rejects isolated API requests whose X-Api-Key header differs from the configured key, using a
 * middleware step added to that API's pipeline.
 */
using Microsoft.Extensions.Options;
using Dalnonix.Cms.Service.V1.IsolatedApi;

namespace Dalnonix.Cms.Service.V1.Authentication;

public static class ApiSecurityExtensions
{
    /// <summary>Answers 401 to each request whose X-Api-Key header is not the configured key.</summary>
    public static IIsolatedApiHostBuilder AddApiSecurity(this IIsolatedApiHostBuilder api)
    {
        // This guards only the steps added to Pipeline after this one, such as the health
        // endpoint.
        api.Pipeline.Add(app => app.Use((context, next) =>
            context.Request.Headers["X-Api-Key"] == context.RequestServices.GetRequiredService<IOptions<CmsServiceOptions>>().Value.ApiKey
                ? next(context)
                : Results.Unauthorized().ExecuteAsync(context)));
        return api;
    }
}
