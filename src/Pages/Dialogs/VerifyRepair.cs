#define CODE_ANALYSIS

using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using IAStorUIHelper;
using IAStorHSBSDashboardUI.Actions;
using IAStorUtil;
using IAStorUtil.StorageAction;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Interaction logic for VerifyRepair.xaml
    /// </summary>
    public partial class VerifyRepair : BasePopup
    {
        #region Constants

        /// <summary>
        /// Help topic name passed to the help launcher for this dialog.
        /// </summary>
        private const string helpLink = "ManageVolumeVerifyRepair";

        #endregion

        #region Member Variables

        private UIVolumeTable volume;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the VerifyRepair class.
        /// </summary>
        /// <param name="vt">The volume to verify.</param>
        public VerifyRepair(UIVolumeTable vt)
        {
            // The volume is stored before InitializeComponent so it is available once the XAML is
            // loaded.
            volume = vt;
            InitializeComponent();
            // For a volume that cannot be repaired, the option is hidden and unchecked, so
            // verification never requests repair.
            if (!volume.CanRepair)
            {
                AutoRepairCheckbox.Visibility = Visibility.Collapsed;
                AutoRepairCheckbox.IsChecked = false;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the HelpButton.Click event. This will call the help window to explain this page.
        /// </summary>
        /// <param name="sender">The object calling this method</param>
        /// <param name="e">Any arguments passed in</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }

        /// <summary>
        /// Handles the VerifyButtonClick event. This is will verify the volume.
        /// </summary>
        /// <param name="sender">The object calling this method</param>
        /// <param name="e">Any arguments passed in</param>
        private void VerifyButton_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked.Value throws if the checkbox is indeterminate, so it must stay two-state.
            BaseAction action = new VolumeVerifyParity(volume.Volume.Id, AutoRepairCheckbox.IsChecked.Value);

            // The action is passed by ref, so the helper may replace it.
            if (!UIHelper.TheHelper.ApplyAction(ref action))
            {
                // Failure is reported, but the dialog closes either way.
                FailedAction.FailedActionMessage(null);
            }

            Close();
        }

        #endregion
    }
}
