using System.Windows.Controls;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Pages
{
    /// <summary>
    /// The base of the pages shown in the main frame.
    /// </summary>
    public class BasePage : Page
    {
        public BasePage()
        {
            Helper = UIHelper.TheHelper;
        }

        public UIHelper Helper { get; private set; }

        /// <summary>
        /// Called to determine if it's ok to leave this page.
        /// Pages can override so that the user can finish things before leaving the page.
        /// </summary>
        /// <returns>True ok to leave this page, False can't leave this page</returns>
        public virtual bool CanChangePage()
        {
            return true;
        }
    }
}
