/*
 * A confirmation dialog that builds a two-disk volume proposal and then creates it. The
 * constructor looks up the RAID level for the given type and fills a ProposedNewArray with the
 * system disk as source and another available disk as the second member, then shows it in the
 * status graphic. If the level is not found, the dialog closes at once. The name box writes
 * through NewVolumeName into the proposal, which validates it, and the Create button is enabled to
 * match. On Create, RAID 1 sends a VolumeIrrtCreate naming a master disk and other levels send a
 * VolumeCreate; a result popup follows and the dialog closes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using IAStorHSBSDashboardUI.L10N;
using Microsoft.WindowsServerSolutions.Administration.ObjectModel;
using IAStorHSBSDashboardUI.Templates;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Interaction logic for SimpleCreateConfirm.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class SimpleCreateConfirm : BasePopup
    {
        public SimpleCreateConfirm(IAStorUtil.RaidType type)
        {
            InitializeComponent();

            // The return after Close keeps the name view from being set up when there is no
            // proposal.
            if (!InitializeNewVolume(type))
            {
                Close();
                return;
            }

            // create the new volume view
            NewVolumeNameView = new ValidatedTextView(this, "NewVolumeName", IAStorUIHelper.CreateVolume.ProposedVolume.ValidateVolumeName);
            VolumeNameGrid.DataContext = NewVolumeNameView;
            NewVolumeNameView.SetTextOnError = true;
        }

        public string NewVolumeName
        {
            get { return this.ProposedVolume.Name; }
            set 
            {
                // An unchanged value leaves the proposal and the button state untouched.
                if (this.ProposedVolume.Name != value)
                {
                    this.ProposedVolume.Name = value; // validation is done in this.ProposedVolume
                    // The button state is read from the view right after the new name is stored in
                    // the proposal.
                    if (NewVolumeNameView.IsInvalid)
                    {
                        this.CreateVolumeButton.IsEnabled = false;
                    }
                    else
                    {
                        this.CreateVolumeButton.IsEnabled = true;
                    }
                }
            }
        }
        public ValidatedTextView NewVolumeNameView { get; private set; }

        /// <summary>
        /// graphicItems becomes the status graphic's ItemsSource and holds the proposed array
        /// directly, not inside a CollectionContainer; that is why UnselectAllProposedItems is the
        /// helper used on it.
        /// </summary>
        private System.Windows.Data.CompositeCollection graphicItems
                = new System.Windows.Data.CompositeCollection();

        private IAStorUIHelper.CreateVolume.ProposedNewArray mArray;

        /// <summary>
        /// mSourceDisk holds the system disk and mArrayDisk the other disk; both are chosen in
        /// InitializeNewVolume and read again when the volume is created.
        /// </summary>
        private IAStorUtil.DiskTable mSourceDisk, mArrayDisk;

        /// <summary>
        /// inits the current new volume
        /// </summary>
        /// <returns>true on success, false otherwise</returns>
        private bool InitializeNewVolume(IAStorUtil.RaidType raidType)
        {
            // A RAID type with no level table in SysData makes this return false, which closes the
            // dialog.
            IAStorUtil.RaidLevelTable raidLevel = this.Helper.SysData.GetRaidLevelByRaidType(raidType);
            if (null == raidLevel)
            {
                return false;
            }

            this.mArray = new IAStorUIHelper.CreateVolume.ProposedNewArray(this.Helper.SysData, raidLevel);
            // The array gets a fixed name; only the volume name can be edited in this dialog.
            this.mArray.Array.ArrayName = "Array_0000";

            // set the disks
            foreach (var uiDisk in this.Helper.AvailableDisks)
            {
                // determine which should be source, and which should not
                if (uiDisk.Disk.SystemDisk)
                {
                    // Each system disk seen replaces mSourceDisk, so the last one wins; the same
                    // holds for mArrayDisk below.
                    mSourceDisk = uiDisk.Disk;
                    // Only RAID 1 flags the source as master, which matches the MasterDisk Id sent
                    // by VolumeIrrtCreate.
                    if (raidType == IAStorUtil.RaidType.RAID1)
                    {
                        mSourceDisk.MasterDisk = true;
                    }
                }
                else
                {
                    mArrayDisk = uiDisk.Disk;
                    // A non-system disk always has MasterDisk cleared, whatever the RAID type.
                    mArrayDisk.MasterDisk = false;
                }
            }

            // need to add in two disks
            mArray.AddDisk(mSourceDisk);
            // Two disks go into the proposal, with the source added first.
            mArray.AddDisk(mArrayDisk);

            graphicItems.Add(mArray);

            StatusGraphic.ItemsSource = graphicItems;
            // This clears IsCurrent on the proposal and on its volumes and disks, so nothing
            // starts out selected.
            IAStorHSBSDashboardUI.Templates.StatusGraphicHelpers.UnselectAllProposedItems(StatusGraphic);

            return true;
        }

        #region Creation

        private IAStorUIHelper.CreateVolume.ProposedVolume ProposedVolume
        {
            get { return mArray.ProposedVolume; }
        }

        private void CreateVolumeButton_Click(object sender, RoutedEventArgs e)
        {
            bool success = false;
            // RAID 1 goes through VolumeIrrtCreate, which also sets the master disk and turns
            // ManualSyncMode off; every other level uses VolumeCreate with the same name, disks,
            // size and strip size.
            if (this.ProposedVolume.RaidType == IAStorUtil.RaidType.RAID1)
            {
                IAStorUtil.StorageAction.VolumeIrrtCreate vic = new IAStorUtil.StorageAction.VolumeIrrtCreate();
                vic.VolumeName = NewVolumeName;
                vic.RaidLevel = this.ProposedVolume.RaidType;
                vic.ManualSyncMode = false;
                vic.MasterDisk = this.mSourceDisk.Id;
                vic.SourceDisk = this.mSourceDisk.Id;
                vic.NonSourceDisks.Add(this.mArrayDisk.Id);
                vic.Size = 0;
                vic.StripSize = this.ProposedVolume.StripSize;
                vic.ValidateOnly = false;
                IAStorUtil.StorageAction.BaseAction action = vic;

                success = IAStorUIHelper.UIHelper.TheHelper.ApplyAction(ref action);                
            }
            else
            {
                IAStorUtil.StorageAction.VolumeCreate vc = new IAStorUtil.StorageAction.VolumeCreate();
                vc.VolumeName = NewVolumeName;
                vc.RaidLevel = this.ProposedVolume.RaidType;
                vc.SourceDisk = this.mSourceDisk.Id;
                vc.NonSourceDisks.Add(this.mArrayDisk.Id);
                vc.Size = 0;
                vc.StripSize = this.ProposedVolume.StripSize;
                vc.ValidateOnly = false;
                IAStorUtil.StorageAction.BaseAction action = vc;
                success = IAStorUIHelper.UIHelper.TheHelper.ApplyAction(ref action);                
            }

            // A failure shows an error popup with two localized lines, and success shows a
            // completion popup. In both cases the dialog then closes, so no retry happens here.
            if (!success)
            {
                SimplePopup p = new SimplePopup(IAStorUI.U_1_0_1, null, "TroubleshootSoftwareErrors", SimplePopupButton.Close);
                p.AddContentItem(SimplePopupIcon.Error, IAStorUI.U_9_5_251);
                p.AddContentItem(SimplePopupIcon.None, IAStorUI.U_9_5_252);
                p.CloseButton.IsDefault = true;
                p.ShowDialog();
            }
            else
            {
                SimplePopup resultPopup = new SimplePopup(IAStorUI.U_1_0_400, IAStorUI.U_1_0_401, "CreateCompleteProcess", SimplePopupButton.Ok);
                resultPopup.OkButton.IsDefault = true;
                resultPopup.ShowDialog();
            }
            this.Close();
        }
        #endregion

        #region Common Event Handlers
        /// <summary>
        /// This releases the proposed array held in mArray, the disposable field that the
        /// class-level CA1001 suppression refers to.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void BasePopup_Unloaded(object sender, RoutedEventArgs e)
        {
            this.mArray.Dispose();
        }
        
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp("CreateCompleteProcess");
        }

        /// <summary>
        /// Clicks on status graphic items have no effect in this dialog.
        /// </summary>
        private void StatusGraphicItem_Click(object sender, ExecutedRoutedEventArgs e)
        {
        }
        #endregion    
    }
}
