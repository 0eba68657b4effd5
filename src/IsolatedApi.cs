namespace Dalnonix.Cms.Service.V1.IsolatedApi;

public interface IIsolatedApiHostBuilder
{
    IServiceCollection Services { get; }
    IList<Action<IApplicationBuilder>> Pipeline { get; }
}

public static class IsolatedApiServiceCollectionExtensions
{
    /// <summary>Adds an API with a pipeline of its own under <paramref name="pathBase"/>.</summary>
    public static IIsolatedApiHostBuilder AddIsolatedApi(this IServiceCollection services, string pathBase)
    {
        var api = new IsolatedApiHostBuilder(services, pathBase);
        services.AddRouting().AddSingleton<IStartupFilter>(api);
        return api;
    }
}

internal sealed record IsolatedApiHostBuilder(IServiceCollection Services, string PathBase) : IIsolatedApiHostBuilder, IStartupFilter
{
    public IList<Action<IApplicationBuilder>> Pipeline { get; } = [];

    // Routing made here, ahead of the application's, keeps the API's endpoints apart from its own.
    public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
    {
        app.Map(PathBase, api =>
        {
            api.UseRouting();
            foreach (var step in Pipeline) step(api);
        });
        next(app);
    };
}
