/*
 * Tests the CMS service end to end through a test host, and tests how its registration treats
 * configuration, delegates and null input.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Options;
using Xunit;
using Dalnonix.Cms.DependencyInjection;
using Dalnonix.Cms.Service.V1;

public class CmsTests
{
    [Fact]
    public async Task ServesContentAndHealthOnlyWithTheKey()
    {
        // This setting supplies the key that the X-Api-Key header must match.
        using var factory = new WebApplicationFactory<Program>()
            .WithWebHostBuilder(host => host.UseSetting("Dalnonix:Cms:Service:ApiKey", "secret"));
        var client = factory.CreateClient();
        Assert.Equal(401, (int)(await client.GetAsync("/_cms/v1/internal/health")).StatusCode);
        client.DefaultRequestHeaders.Add("X-Api-Key", "secret");
        // Nothing has been stored yet, so this request with the key reaches the content store and
        // gets 404.
        Assert.Equal(404, (int)(await client.GetAsync("/_cms/v1/content/pages/home")).StatusCode);
        await client.PutAsync("/_cms/v1/content/pages/home", new StringContent("Home"));
        Assert.Equal("Home", await client.GetStringAsync("/_cms/v1/content/pages/home"));
        Assert.Equal("Healthy", await client.GetStringAsync("/_cms/v1/internal/health"));
    }

    /// <summary>
    /// No key is configured here, so validation fails when the host starts.
    /// </summary>
    [Fact]
    public void StartWithoutTheKeyFails()
        => Assert.Throws<OptionsValidationException>(() => new WebApplicationFactory<Program>().CreateClient());

    [Fact]
    public void DelegateWinsOverConfiguration()
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection([new("Dalnonix:Cms:Service:ApiKey", "configured")]).Build();
        var services = new ServiceCollection().AddSingleton<IConfiguration>(configuration);
        // The test expects this delegate's value to replace the one from configuration.
        services.AddDalnonixCmsServiceV1(options => options.ApiKey = "delegate");
        Assert.Equal("delegate", services.BuildServiceProvider().GetRequiredService<IOptions<CmsServiceOptions>>().Value.ApiKey);
    }

    [Fact]
    public void NullDelegateThrowsAndAddsNothing()
    {
        var services = new ServiceCollection();
        // Null must be rejected before any registration happens, which leaves the collection
        // empty.
        Assert.Throws<ArgumentNullException>(() => services.AddDalnonixCmsServiceV1(null!));
        Assert.Empty(services);
    }
}
