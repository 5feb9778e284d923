/*
 * Supplies fixed plug-in settings through IGeneralConstantsService: the license module id, a user
 * PIN, release details and telemetry endpoints. PluginLicense is a const so that EntryPoint's
 * license attribute can take it.
 */
using Plugin.Sdk.Interfaces;

namespace Plugin.App.Services
{
    public sealed class GeneralConstantsService : IGeneralConstantsService
    {
        public const int PluginLicense = 21016318;
        public const string Version = "0.1.1.12";

        public int PluginLicenseModuleId => PluginLicense;
        public string IikoUserPin => "<IIKO_USER_PIN>";

        public string ReleaseVersion => Version;
        public string SentryDsn => "https://<SENTRY_KEY>@sentry.telemetry.example/<SENTRY_PROJECT_ID>";
        public string ElkUrl => "https://elk.telemetry.example";
        public string ProjectName => "iiko-demo";
        public string ReleaseType => "dev";
    }
}
