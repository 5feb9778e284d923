/*
 * Read-only settings that the plug-in supplies as one singleton; the SDK reads IikoUserPin from
 * them to get host credentials.
 */
namespace Plugin.Sdk.Interfaces
{
    public interface IGeneralConstantsService
    {
        int PluginLicenseModuleId { get; }
        string IikoUserPin { get; }
        string ReleaseVersion { get; }
        string SentryDsn { get; }
        string ElkUrl { get; }
        string ProjectName { get; }
        string ReleaseType { get; }
    }
}
