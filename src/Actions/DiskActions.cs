/*
 * Click handlers for disk, port and recovery-volume buttons. Each takes the clicked control, reads
 * the UI table bound as its DataContext, builds a StorageAction carrying a disk, port or volume Id
 * and passes it to UIHelper.TheHelper.ApplyAction. When ApplyAction returns false, the handler
 * shows FailedAction's generic error popup with its default help page. ClearAndResetDisk and
 * MarkDiskAsSpare first show a Yes/No warning popup with No as the default button, and they apply
 * the action only after Yes. The handlers share no state. A sender that is not a Control, or whose
 * DataContext is not the expected table type, makes the call do nothing.
 */
using System.Windows.Controls;
using System.Windows;
using IAStorHSBSDashboardUI.Pages;
using System.Windows.Controls.Primitives;
using IAStorUtil;
using StorageAction = IAStorUtil.StorageAction;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Actions
{
    /// <summary>
    /// this class encapsulates actions for a mouse click of action buttons
    /// </summary>
    public static class DiskActions
    {
        /// <summary>
        /// this action opens the unlock disk dialog
        /// </summary>
        public static void UnlockDisk(object sender)
        {
            // The handler finds the disk to act on through the sender's DataContext, not through
            // an argument, so it must be wired to a control whose DataContext is a UIDiskTable.
            Control control = sender as Control;
            if (null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // The dialog gets the whole UIDiskTable and is shown modally; ShowDialog
                    // blocks until it closes, and no result is read back here.
                    Pages.Dialogs.UnlockDisk dialog = new IAStorHSBSDashboardUI.Pages.Dialogs.UnlockDisk(diskTable);
                    dialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// this action attempts to clear SMART warnings on the disk
        /// </summary>
        public static void ResetDiskSmart(object sender)
        {
            Control control = sender as Control;
            if (null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // The action is held in a BaseAction variable because ApplyAction takes it by
                    // ref, and a ref argument must match the parameter type exactly, so a variable
                    // of the derived type would not compile.
                    StorageAction.BaseAction action = new StorageAction.DiskResetSmart(diskTable.Disk.Id);
                    // A false result means the action failed; passing null to the failure popup
                    // makes it fall back to its default troubleshooting help page.
                    if (!UIHelper.TheHelper.ApplyAction(ref action))
                    {
                        FailedAction.FailedActionMessage(null);
                    }
                }
            }
        }

        /// <summary>
        /// this action attempts to clear faults and to set Normal state
        /// </summary>
        public static void ResetDiskToNormal(object sender)
        {
            Control control = sender as Control;
            if (null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // This follows the same steps as ResetDiskSmart, with only the action type
                    // changed; the disk Id is the only input taken from the table.
                    StorageAction.BaseAction action = new StorageAction.DiskMarkAsNormal(diskTable.Disk.Id);
                    if (!UIHelper.TheHelper.ApplyAction(ref action))
                    {
                        FailedAction.FailedActionMessage(null);
                    }
                }
            }
        }

        /// <summary>
        /// this action handles "CLEAR AND RESET DISK"
        /// </summary>
        public static void ClearAndResetDisk(object sender)
        {
            Control control = sender as Control;
            if(null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // The confirmation popup takes a localized title and message, a help-page key
                    // and a Yes/No button set; the warning line is added as a separate content
                    // item.
                    IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup popup = new IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup(L10N.IAStorUI.U_1_0_311, L10N.IAStorUI.U_1_0_312,
                        "TroubleshootDisks", IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupButton.YesNo);
                    popup.AddContentItem(IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_313);
                    // No is the default button, so pressing Enter dismisses the warning without
                    // resetting the disk.
                    popup.NoButton.IsDefault = true;
                    popup.ShowDialog();

                    // Any result other than Yes skips the action, including closing the popup
                    // without choosing.
                    if (popup.Result == IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupResult.Yes)
                    {
                        // This is the same DiskReset action that ResetDiskToAvailable sends; this
                        // path only adds the confirmation step.
                        StorageAction.BaseAction action = new StorageAction.DiskReset(diskTable.Disk.Id);
                        if (!UIHelper.TheHelper.ApplyAction(ref action))
                        {
                            FailedAction.FailedActionMessage(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this action handles ACTIVATE PORT
        /// </summary>
        public static void ActivatePort(object sender)
        {
            Control control = sender as Control;
            if (null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // The table's Port wrapper may hold no underlying port; in that case nothing
                    // is sent and no error is shown.
                    if (null != diskTable.Port.Port)
                    {
                        // This action carries the port's Id, not the disk's.
                        StorageAction.BaseAction action = new StorageAction.PortLocate(diskTable.Port.Port.Id);
                        if (!UIHelper.TheHelper.ApplyAction(ref action))
                        {
                            FailedAction.FailedActionMessage(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this action attempts to mark a normal disk as a spare, once they have given the warning dialog
        /// </summary>
        public static void MarkDiskAsSpare(object sender)
        {
            Control control = sender as Control;
            if (null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // This popup follows the same pattern as ClearAndResetDisk, with its own
                    // localized texts and help key.
                    IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup popup = new IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopup(L10N.IAStorUI.U_1_0_86, L10N.IAStorUI.U_1_0_87,
                        "ManageDiskMarkSpare", IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupButton.YesNo);
                    popup.AddContentItem(IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_88);
                    popup.NoButton.IsDefault = true;
                    popup.ShowDialog();

                    // Only an explicit Yes sends DiskMarkAsSpare, and No stays the Enter default.
                    if (popup.Result == IAStorHSBSDashboardUI.Pages.Dialogs.SimplePopupResult.Yes)
                    {
                        StorageAction.BaseAction action = new StorageAction.DiskMarkAsSpare(diskTable.Disk.Id);
                        if (!UIHelper.TheHelper.ApplyAction(ref action))
                        {
                            FailedAction.FailedActionMessage(null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// this action resets the disk/port
        /// </summary>
        public static void ResetDiskToAvailable(object sender)
        {
            Control control = sender as Control;
            if (null != control)
            {
                UIDiskTable diskTable = control.DataContext as UIDiskTable;
                if (null != diskTable)
                {
                    // DiskReset is sent here with no confirmation, unlike ClearAndResetDisk, which
                    // sends the same action only after Yes.
                    StorageAction.BaseAction action = new StorageAction.DiskReset(diskTable.Disk.Id);
                    if (!UIHelper.TheHelper.ApplyAction(ref action))
                    {
                        FailedAction.FailedActionMessage(null);
                    }
                }
            }
        }

        /// <summary>
        /// This is for the recovery volume only. Since each drive under it will be exactly the same, the command
        /// can be resent but will ONLY toggle on the first one it gets, so we only have to find the first one.
        /// </summary>
        public static void ToggleRecoveryVolumeFiles(object sender)
        {
            Control control = sender as Control;
            if (null != control)
            {
                UIRecoveryVolumeTable recoveryVolume = null;

                // The sender may be bound to a disk inside an array or to a recovery volume
                // itself, and the disk case is tried first.
                UIArrayDiskTable arrayDisk = control.DataContext as UIArrayDiskTable;
                if (null != arrayDisk)
                {
                    UIArrayTable array = arrayDisk.ParentArray;
                    // The parent array's volumes are scanned in order and the first
                    // UIRecoveryVolumeTable is kept; any later recovery volumes in the same array
                    // are ignored.
                    foreach (UIVolumeTable volume in array.ArrayVolumes)
                    {
                        UIRecoveryVolumeTable rv = volume as UIRecoveryVolumeTable;
                        if (null != rv)
                        {
                            recoveryVolume = rv;
                            break;
                        }
                    }
                }
                else // must be a volume
                {
                    // A DataContext of any other type leaves recoveryVolume null.
                    UIRecoveryVolumeTable rv = control.DataContext as UIRecoveryVolumeTable;
                    if(null != rv)
                    {
                        recoveryVolume = rv;
                    }
                }
                
                // When no recovery volume was found, nothing is sent and no error popup appears.
                if(null != recoveryVolume)
                {
                    // The toggle always targets the recovery volume's Id, whichever of the two
                    // bindings led here.
                    StorageAction.BaseAction action = new StorageAction.VolumeIrrtToggleMountPartner(recoveryVolume.Volume.Id);
                    if (!UIHelper.TheHelper.ApplyAction(ref action))
                    {
                        FailedAction.FailedActionMessage(null);
                    }
                }
            }
        }
    }
}
