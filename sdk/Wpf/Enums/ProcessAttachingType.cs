namespace Plugin.Sdk.Wpf.Enums
{
    public enum ProcessAttachingType
    {
        /// <summary>
        /// The dialog is owned by the host process's main window when there is one.
        /// </summary>
        Smart
    }
}
