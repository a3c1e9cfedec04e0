/*
 * Dialog whose update button builds a VolumeIrrtSync action from the id of the recovery volume
 * given to the constructor. It applies that action through the shared UI helper, shows a failure
 * message when the action is not applied, and then closes.
 */
using System.Windows;
using IAStorHSBSDashboardUI.Actions;
using IAStorUIHelper;
using IAStorUtil.StorageAction;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    public partial class UpdateData : BasePopup
    {
        private UIRecoveryVolumeTable volume = null;
        private string helpLink = "ManageRecoveryUpdateData";

        public UpdateData(UIRecoveryVolumeTable vt)
        {
            this.volume = vt;
            InitializeComponent();
        }

        void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }

        void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            DoUpdate();

            // The dialog closes even when DoUpdate returned false, after the failure message has
            // been shown.
            Close();
        }

        public bool DoUpdate()
        {
            BaseAction action = new VolumeIrrtSync(volume.Volume.Id);
            if (!UIHelper.TheHelper.ApplyAction(ref action))
            {
                FailedAction.FailedActionMessage(null);
                return false;
            }

            return true;
        }
    }
}
