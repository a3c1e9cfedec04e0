#define CODE_ANALYSIS

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Threading;

using Type = System.Type;
using IAStorUIHelper;
using IAStorHSBSDashboardUI.Templates;
using IAStorUIHelper.CreateVolume;
using IAStorHSBSDashboardUI.Actions;
using IAStorHSBSDashboardUI.Pages.Dialogs;
using IAStorHSBSDashboardUI.L10N;
using IAStorUtil;
using System.Windows.Shell;

namespace IAStorHSBSDashboardUI.Pages
{
    /// <summary>
    /// Interaction logic for Status.xaml
    /// </summary>
    public partial class Status : BasePage
    {
        #region Member Variables

        // Page level member variables
        SimpleVolumeCreator volumeCreator;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Creates a new instance of the class Status.
        /// </summary>
        public Status()
        {
            // The DataContext is set after InitializeComponent so the named elements exist; the
            // Helper binding drives the whole status page.
            InitializeComponent();
            StatusPageContent.DataContext = Helper;

            // Set the DataContext for the accelerate volume.
            if (Helper.CanSupportNVCaching && Helper.Nvcs != null && Helper.Nvcs.Count > 0)
            {
                // Only the first NV cache entry is shown; with no caching support or an empty list
                // the accelerate area keeps its inherited DataContext.
                AccelerateContent.DataContext = Helper.Nvcs[0];
            }
           
                                        
            volumeCreator = new SimpleVolumeCreator();
            // The page subscribes to Helper for its lifetime, so caching support that appears
            // after construction still binds the accelerate area.
            Helper.PropertyChanged += new PropertyChangedEventHandler(Helper_PropertyChanged);
        }

        private void Helper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only caching support changes are handled; a later change to Nvcs alone does not
            // rebind the accelerate area.
            if (e.PropertyName == "CanSupportNVCaching")
            {
                // The same guard as the constructor, so an empty or null list never reaches the
                // indexer.
                if (Helper.CanSupportNVCaching && Helper.Nvcs != null && Helper.Nvcs.Count > 0)
                {
                    AccelerateContent.DataContext = Helper.Nvcs[0];
                }
            }
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// This will set some stuff up after the page is loaded
        /// </summary>
        /// <param name="sender">Who raised this event</param>
        /// <param name="e">Event arguments</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void StatusPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Setup our list itself
            StatusGraphic.ItemsSource = Helper.Items;

            // Don't start with any items active
            StatusGraphicHelpers.UnselectAllItems(StatusGraphic);
       }

        /// <summary>
        /// Called when someone presses the Help link
        /// </summary>
        /// <param name="sender">Who raised this event</param>
        /// <param name="e">Event arguments</param>
        private void HelpLink_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // The help topic comes from the command parameter; a non-string parameter passes null.
            IAStorUIControl.LaunchHelp(e.Parameter as String);
        }

        /// <summary>
        /// Called when someone selected one of the list items
        /// </summary>
        /// <param name="sender">Who raised this event</param>
        /// <param name="e">Event arguments</param>
        private void StatusGraphicItem_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // Without arguments nothing happens, not even navigation.
            if (e != null)
            {
                BaseUITable item = e.Parameter as BaseUITable;
                if (item != null)
                {
                    // The selected item is marked current before navigating so the Manage page
                    // opens on it; a parameter that is not a BaseUITable still navigates, with
                    // nothing marked.
                    StatusGraphicHelpers.UnselectAllItems(StatusGraphic);
                    item.IsCurrent = true;
                }

                this.NavigationService.Navigate(new Uri("pack://application:,,,/Intel.RST.HSBS.Dashboard;component/Pages/Manage.xaml"));
            }
        }

        #region Simple Tasks Events

        /// <summary>
        /// Will call the "Create" wizard to create a recovery volume depending on the device
        /// </summary>
        /// <param name="sender">The object calling this method</param>
        /// <param name="e">Any arguments passed in</param>
        private void SimpleCreateRecovery_Click(object sender, RoutedEventArgs e)
        {
            // Recovery and RAID 0 go through a confirmation dialog, unlike RAID 1 and RAID 5,
            // which create the volume directly.
            SimpleCreateConfirm confirm = new SimpleCreateConfirm(RaidType.Recovery);
            confirm.ShowDialog();
        }

        /// <summary>
        /// Called when one of the create RAID 0 volume in the UI is clicked.
        /// </summary>
        /// <param name="sender">This RaidCreation button to make a RAID 0 volume.</param>
        /// <param name="e">Any arguments passed in</param>
        private void SimpleCreateRAID0_Click(object sender, RoutedEventArgs e)
        {
            SimpleCreateConfirm confirm = new SimpleCreateConfirm(RaidType.RAID0);
            confirm.ShowDialog();
        }
        
        /// <summary>
        /// Called when one of the create RAID 1 volume in the UI is clicked.
        /// </summary>
        /// <param name="sender">This RaidCreation button to make a RAID 1 volume.</param>
        /// <param name="e">Any arguments passed in</param>
        private void SimpleCreateRAID1_Click(object sender, RoutedEventArgs e)
        {
            // Setting the level first lets the creator re-evaluate whether a RAID 1 volume can be
            // built from the current disks; Success reflects that check.
            volumeCreator.RaidLevel = RaidType.RAID1;

            // Creation is attempted only when the check passed.
            if (volumeCreator.Success)
            {
                volumeCreator.CreateVolume(true);
            }

            // This is tested again after creation, so one popup covers both a failed check and a
            // failed creation.
            if (!volumeCreator.Success)
            {
                //Failed to create a valid RAID 1 volume, so popup a box letting the user know
                SimplePopup popup = new SimplePopup(IAStorUI.U_1_0_1, null, "TroubleshootSoftwareErrors", SimplePopupButton.Close);
                popup.AddContentItem(SimplePopupIcon.Error, IAStorUI.U_9_5_251);
                popup.AddContentItem(SimplePopupIcon.None, IAStorUI.U_9_5_252);
                // Close is made the default button so Enter dismisses the error.
                popup.CloseButton.IsDefault = true;
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// Called when one of the create RAID 5 volume in the UI is clicked.
        /// </summary>
        /// <param name="sender">This RaidCreation button to make a RAID 5 volume.</param>
        /// <param name="e">Any arguments passed in</param>
        private void SimpleCreateRAID5_Click(object sender, RoutedEventArgs e)
        {
            // As for RAID 1: the level is set first so Success reflects whether a RAID 5 volume is
            // possible.
            volumeCreator.RaidLevel = RaidType.RAID5;

            if (volumeCreator.Success)
            {
                volumeCreator.CreateVolume(true);
            }

            // One popup covers both an impossible configuration and a failed creation.
            if (!volumeCreator.Success)
            {
                //Failed to create a valid RAID 5 volume, so popup a box letting the user know
                SimplePopup popup = new SimplePopup(IAStorUI.U_1_0_1, null, "TroubleshootSoftwareErrors", SimplePopupButton.Close);
                popup.AddContentItem(SimplePopupIcon.Error, IAStorUI.U_9_5_251);
                popup.AddContentItem(SimplePopupIcon.None, IAStorUI.U_9_5_252);
                popup.CloseButton.IsDefault = true;
                popup.ShowDialog();
            }
        }

        /// <summary>
        /// The custom path leaves quick creation for the full Create page.
        /// </summary>
        private void CreateCustom_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("pack://application:,,,/Intel.RST.HSBS.Dashboard;component/Pages/Create.xaml"));
        }

        #endregion Simple Tasks Events

        #region Volume Buttons

        /// <summary>
        /// Each volume and disk button forwards its sender; the action reads the target volume or
        /// disk from that element.
        /// </summary>
        private void RebuildVolumeButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.RebuildVolume(sender);
        }

        private void ResetVolumeToNormalButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.ResetToNormal(sender);
        }

        private void CancelVolumeOperation_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.CancelOperation(sender);
        }

        #endregion Volume Buttons

        #region Disk Buttons

        private void HideRecoveryVolumeFilesButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.ToggleRecoveryVolumeFiles(sender);
        }

        private void UpdateDataButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.Sync(sender);
        }

        private void ReverseSyncButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.ReverseSync(sender);
        }

        private void UnlockDiskButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.UnlockDisk(sender);
        }

        private void ResetDiskToNormalButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.ResetDiskToNormal(sender);
        }

        private void ResetDiskSmartButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.ResetDiskSmart(sender);
        }

        private void ClearAndResetDiskButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.ClearAndResetDisk(sender);
        }

        #endregion Disk Buttons

        #region Navigation Events

        /// <summary>
        /// Just a forwarder to the full rescan action
        /// </summary>
        /// <param name="sender">Who raised this event</param>
        /// <param name="e">Event arguments</param>
        private void Rescan_Click(object sender, ExecutedRoutedEventArgs e)
        {
            // The rescan ignores the command parameter and refreshes all storage.
            SystemActions.SystemRescan();
        }

        #endregion Navigation Events

        /// <summary>
        /// Intentionally empty handler; clicking performs no action here.
        /// </summary>
        private void EnableNVCache_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion Events
    }
}
