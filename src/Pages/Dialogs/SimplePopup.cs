namespace IAStorHSBSDashboardUI.Pages.Dialogs {
    using System;

    /// <summary>
    /// SImplePopupIcon Enumeration
    /// 
    /// Type of icons to be shown in a predefined notification popup window.
    /// </summary>
    public enum SimplePopupIcon {
        /// <summary>
        /// no icon displayed
        /// </summary>
        None,

        /// <summary>
        /// blue circle wtih i icon object
        /// </summary>
        Info,

        /// <summary>
        /// yellow triangle with exclamation point icon object
        /// </summary>
        Warning,

        /// <summary>
        /// red round stop icon with X symbol.
        /// </summary>
        Error,
    }

    /// <summary>
    /// SimplePopupButton Enumeration
    /// 
    /// Defines the button types shown on Popups
    /// </summary>
    public enum SimplePopupButton {
        /// <summary>
        /// Show a single OK Button
        /// </summary>
        Ok,

        /// <summary>
        /// Show OK and Cancel Buttons
        /// </summary>
        OkCancel,

        /// <summary>
        /// Show YES and NO buttons
        /// </summary>
        YesNo,

        /// <summary>
        /// Show YEs, NO, and Cancel Buttons
        /// </summary>
        YesNoCancel,

        /// <summary>
        /// Show a single close button
        /// </summary>
        Close,
    }

    /// <summary>
    /// SimplePopupResult
    /// 
    /// Indicates the selected result of hte popup
    /// </summary>
    public enum SimplePopupResult {
        /// <summary>
        /// Ok Button Pressed
        /// </summary>
        Ok,

        /// <summary>
        /// Yes Button Pressed
        /// </summary>
        Yes,

        /// <summary>
        /// No Button Pressed
        /// </summary>
        No,

        /// <summary>
        /// Cancel Button Pressed
        /// </summary>
        Cancel,

        /// <summary>
        /// Close Button Pressed
        /// </summary>
        Close,
    }
}
