using System;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// The base of the add-in's dialogs.
    /// </summary>
    public class BasePopup : IntelVisualDesign.BaseWindow
    {
        private bool closed;

        public BasePopup()
        {
            Helper = UIHelper.TheHelper;
            Closed += new EventHandler(BasePopup_Closed);
        }

        public UIHelper Helper { get; private set; }

        /// <summary>
        /// Shows the dialog modally.
        /// </summary>
        /// <returns>True only when the dialog set DialogResult to true; false for a dialog that
        /// closed itself before it was shown</returns>
        public new bool ShowDialog()
        {
            if (closed)
            {
                return false;
            }
            return base.ShowDialog() == true;
        }

        private void BasePopup_Closed(object sender, EventArgs e)
        {
            closed = true;
        }
    }
}
