using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using IAStorHSBSDashboardUI.Actions;
using IAStorUtil.StorageAction;
using IAStorUIHelper;
using IAStorUtil;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Interaction logic for RebuildVolume.xaml
    /// </summary>
    public partial class RebuildVolume : BasePopup 
    {
        #region Member Variables

        private const string helpLink = "ManageVolumeRebuild";
        private UIVolumeTable volume;
        private UIDiskTable selectedDisk;
        #endregion


        /// <summary>
        /// The rebuild volume dialog constructor
        /// </summary>
        /// <param name="vt">The selected volume to take action on</param>
        public RebuildVolume(UIVolumeTable vt)
        {
            volume = vt;
      
            InitializeComponent();

            // The warning appears only when the parent array holds more than one volume. With
            // exactly one volume it stays collapsed.
            if (this.volume.ParentArray.ArrayVolumes.Count > 1)
            {
                this.RebuildWarning.Visibility = Visibility.Visible;
            }

            // Each candidate disk becomes a radio button in a single group, so at most one disk
            // can be checked.
            this.DiskList.ItemsSource = this.volume.DisksAvailableToRebuildTo;

        }


        #region Events
        /// <summary>
        /// The help button click event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void HelpButton_Click(Object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }

        /// <summary>
        /// The Rebuild volume button click event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void RebuildVolumeButton_Click(Object sender, RoutedEventArgs e)
        {
            // selectedDisk is set only in RadioButton_Checked, and this button starts disabled, so
            // a disk has been chosen before this runs.
            // ApplyAction needs a variable of type BaseAction for its ref parameter.
            BaseAction action = new VolumeRebuild(volume.Volume.Id, selectedDisk.Disk.Id);
            if (!IAStorUIHelper.UIHelper.TheHelper.ApplyAction(ref action))
            {   
               IAStorHSBSDashboardUI.Actions.FailedAction.FailedActionMessage();
            }

            // The dialog closes whether or not the rebuild was accepted. A failure only shows a
            // message first.
            Close();
        }
        #endregion //Events


        #region Helpers        
        /// <summary>
        ///  Handle disk selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                // The DataContext is the item from DisksAvailableToRebuildTo. If it is not a
                // UIDiskTable, the button stays disabled.
                selectedDisk = rb.DataContext as UIDiskTable;
                if (selectedDisk != null)
                {
                    RebuildVolumeButton.IsEnabled = true;
                }
            }

        }

        #endregion //Helpers

    }
}
