/*
 * Shows a modal error popup with a Close button after an action fails. Both overloads fall back to
 * the "TroubleshootSoftwareErrors" help page when the help link is null or empty. The two-argument
 * form also puts caller text in place of the default error message, again keeping the default when
 * that text is null or empty.
 */
using System.Windows.Controls;
using System.Windows;
using IAStorHSBSDashboardUI.Pages;
using System.Windows.Controls.Primitives;
using IAStorUtil;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Actions
{
    /// <summary>
    /// this class encapsulates actions for a mouse click of action buttons
    /// </summary>
    public static class FailedAction
    {
        /// <summary>
        /// this action covers the case where everything fails
        /// </summary>
        public static void FailedActionMessage(string helpLink = null)
        {
            string helpPage = helpLink;
            // Null and empty are treated alike, so callers that pass null get the default page.
            if (string.IsNullOrEmpty(helpPage))
            {
                helpPage = "TroubleshootSoftwareErrors";
            }

            IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup popup = new IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup(L10N.IAStorUI.U_1_0_1, null, helpPage, IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupButton.Close);
            popup.AddContentItem(IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupIcon.Error, L10N.IAStorUI.U_1_0_390);
            // Close is the default button, so Enter dismisses the popup.
            popup.CloseButton.IsDefault = true;
            popup.ShowDialog();
        }

        /// <summary>
        /// Each default is set first and is overwritten only by a non-empty argument. For example,
        /// FailedActionMessage(null, "Disk busy") keeps the default title and help page but shows
        /// "Disk busy" as the error line.
        /// </summary>
        public static void FailedActionMessage(string helpLink, string content)
        {
            string helpPage = "TroubleshootSoftwareErrors";
            string contentTitle = L10N.IAStorUI.U_1_0_1;
            string contentMessage = L10N.IAStorUI.U_1_0_390;

            if(!string.IsNullOrEmpty(helpLink))
            {
                helpPage = helpLink;
            }

            if (!string.IsNullOrEmpty(content))
            {
                contentMessage = content;
            }

            IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup popup = new IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup(contentTitle, null, helpPage, IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupButton.Close);
            popup.AddContentItem(IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupIcon.Error, contentMessage);
            popup.CloseButton.IsDefault = true;
            popup.ShowDialog();
        }
    }
}
