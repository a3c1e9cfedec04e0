namespace IAStorHSBSDashboardUI {
    using System;


    /// <summary>
    /// Menu Visibility Type
    /// 
    /// Description:
    /// Indicates how the menu should be displayed
    /// </summary>
    public enum MenuVisibilityType {
        /// <summary>
        /// False is the first member, so it is the default value of an unset MenuVisibilityType.
        /// </summary>
        False,               // don't show this item
        True,               // show this Item
        Create,             // show the STOR_L_16_1_MB_INFO to create an ARRAY
        Accelerate          // show the STOR_L_16_1_MB_INFO to accelerate a volume
    }

    /// <summary>
    /// SubmenuVisibilityType Class
    /// 
    /// Indicates how the submenu should
    /// be displayed
    /// </summary>
    public enum SubmenuVisibilityType {
        /// <summary>
        /// Unlike MenuVisibilityType, True comes first here, so the default value of an unset
        /// SubmenuVisibilityType is True, not False.
        /// </summary>
        True,               // submenu selected
        False,              // submenu not selected
        Email,              // email submenu selected
        AccelerateMemory,   // accelerate memory submenu selected
        AccelerateFlash,    // accelerate flash submenu selected
        AccelerateApps,     // accelerate apps submenu selected
        AccelerateNVCache   // accelerate NVCache submenu selected
    }
}
