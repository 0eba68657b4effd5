/*
 * Starts the web app with the CMS service registered, and the tests host it.
 */
using Dalnonix.Cms.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddDalnonixCmsServiceV1();
builder.Build().Run();
