/*
 * The states of StatusPanel; only Warning turns its text red.
 */
namespace Plugin.Sdk.Wpf.Controls
{
    public enum StatusPanelState
    {
        Normal,
        Warning
    }
}
