using System.Windows;

namespace Plugin.Sdk.Wpf.Helpers
{
    public static class ScreenHelper
    {
        /// <summary>
        /// The primary screen's work area.
        /// </summary>
        public static Rect GetPrimaryScreen() => SystemParameters.WorkArea;
    }
}
