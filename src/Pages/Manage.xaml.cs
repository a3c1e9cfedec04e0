/*
 * Manage page that shows the helper's storage items in a status graphic, next to a details pane
 * for the one item marked current. Loaded binds both to Helper.Items, picks an initial item, and
 * subscribes to selection changes, to array property changes and to changes in the array
 * collection; Unloaded releases the array handlers. Every selection goes through
 * SelectStatusGraphicItem, which clears the old selection, marks one item current, makes it the
 * details pane's data context and sets the title. If the detailed item has left the system data,
 * or is a populated port, a one-shot handler waits for SysData's UpdateComplete notification and
 * then reselects. The button handlers pass their sender to static action classes, and the help
 * link is chosen from the type of the detailed item.
 */
using IAStorHSBSDashboardUI.Templates;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IAStorUIHelper;
using IAStorHSBSDashboardUI;
using IAStorHSBSDashboardUI.Actions;
using System.Diagnostics.CodeAnalysis;

namespace IAStorHSBSDashboardUI.Pages
{
    public partial class Manage : BasePage
    {
        const String portHelpLink = "ManagePort";
        const String atapiHelpLink = "ManageAtapi";
        const String arrayHelpLink = "ManageArrays";
        const String diskHelpLink = "ManageDisks";
        const String raidHelpLink = "ManageVolumes";
        const String recoveryHelpLink = "ManageVolumes";

        public Manage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Depth-first search of the visual tree below root, using an explicit stack, that returns
        /// the first ScrollContentPresenter popped, or null if there is none. Only FrameworkElement
        /// children are pushed, so other child types and everything under them are skipped.
        /// Children are pushed in index order and popped in reverse, so the last child's subtree is
        /// searched first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1811:AvoidUncalledPrivateCode")]
        private static ScrollContentPresenter getScrollContentPresenter(
            System.Windows.Controls.ItemsControl root)
        {
            Stack<FrameworkElement> stack = new Stack<FrameworkElement>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                FrameworkElement element = stack.Pop();
                if (element is ScrollContentPresenter)
                {
                    return (ScrollContentPresenter)element;
                }
                int count = VisualTreeHelper.GetChildrenCount(element);
                for (int i = 0; i < count; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(element, i);
                    if (child is FrameworkElement)
                    {
                        stack.Push((FrameworkElement)child);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Helper.Items feeds both the details content and the status graphic. The initial
        /// selection is made before SelectionChanged is subscribed. Arrays that already exist get
        /// their PropertyChanged handler here; arrays added later are covered by
        /// Arrays_CollectionChanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1811:AvoidUncalledPrivateCode")]
        void ManagePage_Loaded(object sender, RoutedEventArgs e)
        {
            ManagePageContent.DataContext = Helper.Items;
            StatusGraphic.ItemsSource = Helper.Items;

            SelectStatusGraphicItem(null);
            StatusGraphic.SelectionChanged += new SelectionChangedEventHandler(StatusGraphic_SelectionChanged);
            ScrollContentPresenter presenter = getScrollContentPresenter(StatusGraphic);
            if (presenter != null)
            {
                // Marking the request handled at the presenter keeps it from reaching the scroll
                // viewer above, which would otherwise scroll the requesting item into view.
                presenter.RequestBringIntoView += new RequestBringIntoViewEventHandler(StatusGraphic_RequestBringIntoView);
            }

            foreach (UIArrayTable array in Helper.Arrays)
            {
                array.PropertyChanged += new PropertyChangedEventHandler(Array_PropertyChanged);
            }
            Helper.Arrays.CollectionChanged += new NotifyCollectionChangedEventHandler(Arrays_CollectionChanged);
        }

        /// <summary>
        /// A non-empty string command parameter is used as given; otherwise the link comes from the
        /// detailed item's type, and both volume kinds map to ManageVolumes. A disk gets the ATAPI
        /// or disk link by its AtapiDevice flag. Any other or null data context leaves the
        /// parameter null or empty, and that value is still passed to LaunchHelp.
        /// </summary>
        private void HelpClickCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            String parameter = e.Parameter as String;
            if (String.IsNullOrEmpty(parameter))
            {
                if (SelectedItemDetails.DataContext is UIPortTable)
                {
                    parameter = portHelpLink;
                }
                else if (SelectedItemDetails.DataContext is UIArrayTable)
                {
                    parameter = arrayHelpLink;
                }
                else if (SelectedItemDetails.DataContext is UIRecoveryVolumeTable)
                {
                    parameter = recoveryHelpLink;
                }
                else if (SelectedItemDetails.DataContext is UIVolumeTable)
                {
                    parameter = raidHelpLink;
                }
                else
                {
                    UIDiskTable disk = SelectedItemDetails.DataContext as UIDiskTable;
                    if (disk != null)
                    {
                        if (disk.Disk.AtapiDevice) parameter = atapiHelpLink;
                        else parameter = diskHelpLink;
                    }
                }
            }
            IAStorUIControl.LaunchHelp(parameter);
        }

        private void Arrays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every array in the collection is subscribed on each change; the handler is removed
            // first, so an array present before the change keeps a single handler.
            foreach (UIArrayTable array in Helper.Arrays)
            {
                array.PropertyChanged -= new PropertyChangedEventHandler(Array_PropertyChanged);
                array.PropertyChanged += new PropertyChangedEventHandler(Array_PropertyChanged);
            }
        }

        /// <summary>
        /// The helper outlives the page, so the handlers that Loaded added are released here;
        /// Loaded adds them again when the page comes back.
        /// </summary>
        void ManagePage_Unloaded(object sender, RoutedEventArgs e)
        {
            Helper.Arrays.CollectionChanged -= new NotifyCollectionChangedEventHandler(Arrays_CollectionChanged);
            foreach (UIArrayTable array in Helper.Arrays)
            {
                array.PropertyChanged -= new PropertyChangedEventHandler(Array_PropertyChanged);
            }
        }

        /// <summary>
        /// Only the Refresh notification acts. Reselecting with null keeps the status graphic's
        /// current item if there is one, and otherwise falls back to the first item.
        /// </summary>
        private void Array_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Refresh")
            {
                SelectStatusGraphicItem(null);
            }
        }

        /// <summary>
        /// forceUpdate is set when the detailed array, port, disk or volume id is no longer in
        /// SysData, or when the detailed port is populated. SysData_PropertyChanged is then
        /// subscribed so that the selection is rebuilt once SysData reports UpdateComplete. Several
        /// of the checks can hold together, but each call adds the handler at most once.
        /// </summary>
        void StatusGraphic_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StatusGraphic.Visibility = Visibility.Visible;
            bool forceUpdate = false;

            UIArrayTable array = SelectedItemDetails.DataContext as UIArrayTable;
            if (array != null && !Helper.SysData.ContainsArray(array.Id))
            {
                forceUpdate = true;
            }
            UIPortTable port = SelectedItemDetails.DataContext as UIPortTable;
            if (port != null && (!Helper.SysData.ContainsPort(port.Id) || port.Port.Populated))
            {
                forceUpdate = true;
            }
            UIDiskTable disk = SelectedItemDetails.DataContext as UIDiskTable;
            if (disk != null && !Helper.SysData.ContainsDisk(disk.Id))
            {
                forceUpdate = true;
            }
            UIVolumeTable vol = SelectedItemDetails.DataContext as UIVolumeTable;
            if (vol != null && !Helper.SysData.ContainsVolume(vol.Id))
            {
                forceUpdate = true;
            }

            if (forceUpdate)
            {
                Helper.SysData.PropertyChanged += new PropertyChangedEventHandler(SysData_PropertyChanged);
            }
        }

        /// <summary>
        /// One-shot handler: on UpdateComplete it clears all selections, reselects the current item
        /// or the first one, and removes itself. Other property names leave it subscribed.
        /// </summary>
        void SysData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UpdateComplete")
            {
                StatusGraphicHelpers.UnselectAllItems(StatusGraphic);
                SelectStatusGraphicItem(null);

                Helper.SysData.PropertyChanged -= SysData_PropertyChanged;
            }
        }

        /// <summary>
        /// A null event, or a parameter that is not a BaseUITable, is ignored, so such a click
        /// never clears the current selection.
        /// </summary>
        private void ItemClickCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                BaseUITable item = e.Parameter as BaseUITable;
                if (item != null)
                {
                    SelectStatusGraphicItem(item);
                }
            }
        }

        /// <summary>
        /// With an explicit item, that item becomes current. With null, the status graphic's
        /// current item is kept, and if there is none the first entry is used. Everything is
        /// unselected before IsCurrent is set. When no item is found, nothing stays selected and
        /// the details pane keeps its old data context and title.
        /// </summary>
        private void SelectStatusGraphicItem(BaseUITable item)
        {
            BaseUITable selItem = item;
            if (selItem == null)
            {
                selItem = StatusGraphicHelpers.GetCurrentItem(StatusGraphic);
                if (selItem == null && StatusGraphic.Items.Count > 0)
                {
                    selItem = StatusGraphic.Items[0] as BaseUITable;
                    if (selItem != null)
                    {
                        UIArrayTable arrayTable = selItem as UIArrayTable;
                        if (arrayTable != null)
                        {
                            // An array is never selected directly here; its first volume is
                            // selected instead. For example, an array listing volumes V1 and V2
                            // selects V1.
                            selItem = arrayTable.ArrayVolumes[0];
                        }
                    }
                }
            }

            StatusGraphicHelpers.UnselectAllItems(StatusGraphic);
            if (selItem != null)
            {
                selItem.IsCurrent = true;

                SelectedItemDetails.DataContext = selItem;
                DisplayTitle(selItem);
                // Keyboard focus moves to the details pane after each successful selection.
                SelectedItemDetails.Focus();
            }
        }

        /// <summary>
        /// Picks a localized title by item type, testing array, port, disk and then volume, and
        /// returns at the first match. A disk uses one of two strings according to its AtapiDevice
        /// flag. Any other type leaves the current title text unchanged.
        /// </summary>
        public void DisplayTitle(BaseUITable item)
        {
            UIArrayTable array = item as UIArrayTable;
            if (array != null)
            {
                ManageTitleText.Text = IAStorHSBSDashboardUI.L10N.IAStorUI.U_1_0_11;
                return;
            }
            UIPortTable port = item as UIPortTable;
            if (port != null)
            {
                ManageTitleText.Text = IAStorHSBSDashboardUI.L10N.IAStorUI.U_1_0_10;
                return;
            }
            UIDiskTable disk = item as UIDiskTable;
            if (disk != null)
            {
                if (disk.Disk.AtapiDevice) ManageTitleText.Text = IAStorHSBSDashboardUI.L10N.IAStorUI.U_1_0_9;
                else ManageTitleText.Text = IAStorHSBSDashboardUI.L10N.IAStorUI.U_1_0_8;
                return;
            }
            UIVolumeTable vol = item as UIVolumeTable;
            if (vol != null)
            {
                ManageTitleText.Text = IAStorHSBSDashboardUI.L10N.IAStorUI.U_1_0_12;
            }
        }

        /// <summary>
        /// The handlers below pass only the clicked control to the static DiskActions,
        /// VolumeActions and ArrayActions methods; nothing from the page's selection is passed
        /// along.
        /// </summary>
        private void UnlockDiskButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.UnlockDisk(sender);
        }

        private void ActivateLEDPort_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.ActivatePort(sender);
        }

        private void MarkAsSpareButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.MarkDiskAsSpare(sender);
        }

        private void ResetToAvailableButton_Click(object sender, RoutedEventArgs e)
        {
            DiskActions.ResetDiskToAvailable(sender);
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

        private void ToggleRecoveryVolumeFiles(object sender, RoutedEventArgs e)
        {
            DiskActions.ToggleRecoveryVolumeFiles(sender);
        }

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

        private void ReverseSyncButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.ReverseSync(sender);
        }

        private void ChangeTypeButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.ChangeRaidLevel(sender);
        }

        private void EnableVolumeWBCButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.EnableWriteBackCache(sender);
        }

        private void DisableVolumeWBCButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.DisableWriteBackCache(sender);
        }

        private void UpdateDataButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.Sync(sender);
        }

        private void InitializeButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.Initialize(sender);
        }

        private void VerifyButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.Verify(sender);
        }

        private void DeleteVolumeButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.Delete(sender);
        }

        private void ChangeVolumeName_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.Rename(sender);
        }

        private void IncreaseCapacityButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.IncreaseCapacity(sender);
        }

        private void ChangeUpdateModeButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.ChangeUpdateMode(sender);
        }

        private void SwapMasterAndRecoveryButton_Click(object sender, RoutedEventArgs e)
        {
            VolumeActions.SwapMasterAndRecoveryDisks(sender);
        }

        private void EnableArrayWBCButton_Click(object sender, RoutedEventArgs e)
        {
            ArrayActions.EnableDiskDataCache(sender);
        }

        private void DisableArrayWBCButton_Click(object sender, RoutedEventArgs e)
        {
            ArrayActions.DisableDiskDataCache(sender);
        }

        private void AddDiskButton_Click(object sender, RoutedEventArgs e)
        {
            ArrayActions.AddDisk(sender);
        }

        private void CreateAnotherVolumeButton_Click(object sender, RoutedEventArgs e)
        {
            ArrayActions.CreateAnotherVolume(sender);
        }

        /// <summary>
        /// Wired as a command Executed handler, taking ExecutedRoutedEventArgs, it starts a system
        /// rescan without using the current selection.
        /// </summary>
        private void Rescan_Click(object sender, ExecutedRoutedEventArgs e)
        {
            SystemActions.SystemRescan();
        }

        /// <summary>
        /// Every request is marked handled whatever its source, so nothing inside the status
        /// graphic makes it scroll automatically.
        /// </summary>
        void StatusGraphic_RequestBringIntoView(object sender, System.Windows.RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }
    }
}
