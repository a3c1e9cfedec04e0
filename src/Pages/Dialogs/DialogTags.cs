namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Help topic names of the dialogs.
    /// </summary>
    public static class DialogTags
    {
        /// <summary>
        /// The topic of the notification area reminder.
        /// </summary>
        public const string NotificationArea = "PreferencesSystem";
    }
}
