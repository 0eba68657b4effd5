/*
 * Holds the CMS service settings and a builder that pairs the service collection with the isolated
 * API site.
 */
using System.ComponentModel.DataAnnotations;
using Dalnonix.Cms.Service.V1.IsolatedApi;

namespace Dalnonix.Cms.Service.V1;

public class CmsServiceOptions
{
    /// <summary>
    /// If no key is configured, startup throws OptionsValidationException.
    /// </summary>
    [Required]
    public string ApiKey { get; set; } = "";
}

public interface ICmsServiceBuilder
{
    IServiceCollection Services { get; }
    IIsolatedApiHostBuilder IsolatedApiSite { get; }
}

internal sealed record DefaultCmsServiceBuilder(IServiceCollection Services, IIsolatedApiHostBuilder IsolatedApiSite) : ICmsServiceBuilder;
