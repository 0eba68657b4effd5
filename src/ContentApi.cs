/*
 * Keeps text documents in memory and serves them by path through GET and PUT endpoints in the
 * isolated API's pipeline.
 */
using System.Collections.Concurrent;
using Dalnonix.Cms.Service.V1.IsolatedApi;

namespace Dalnonix.Cms.Service.V1.Content.DependencyInjection;

public static class ContentApiExtensions
{
    /// <summary>Stores and serves text documents at /content/{path}.</summary>
    public static IIsolatedApiHostBuilder AddContentApi(this IIsolatedApiHostBuilder api)
    {
        // Both endpoints capture this store, so each AddContentApi call makes its own store, and
        // its contents are lost when the process ends.
        var documents = new ConcurrentDictionary<string, string>();
        api.Pipeline.Add(app => app.UseEndpoints(endpoints =>
        {
            endpoints.MapGet("/content/{**path}", (string path) =>
                documents.TryGetValue(path, out var text) ? Results.Text(text) : Results.NotFound());
            // PUT replaces any text already stored at the path and answers with the stored text.
            endpoints.MapPut("/content/{**path}", async (string path, HttpRequest request) =>
                documents[path] = await new StreamReader(request.Body).ReadToEndAsync());
        }));
        return api;
    }
}
