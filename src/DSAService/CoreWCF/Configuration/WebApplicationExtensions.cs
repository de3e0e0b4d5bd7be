/*
 * Lets a built WebApplication take CoreWCF service configuration. It rejects a null app, passes
 * the app and the callback to the CoreWCF application-builder extension, and returns the same app
 * as an IHost.
 */
using CoreWCF.Description;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreWCF.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class WebApplicationExtensions
    {
        public static Microsoft.Extensions.Hosting.IHost UseServiceModel(this Microsoft.AspNetCore.Builder.WebApplication app, Action<IServiceBuilder> configureServices)
        {
            if (app == null)
            {
                throw new ArgumentNullException(nameof(app));
            }

            ServiceModelApplicationBuilderExtensions.UseServiceModel(app, configureServices);

            return app;
        }
    }
}
