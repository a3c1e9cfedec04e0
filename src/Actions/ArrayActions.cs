/*
 * Static click handlers that act on storage arrays. Each one casts the sender to a Control and
 * reads that control's DataContext as the table row to act on, and does nothing if either cast
 * fails. The two cache handlers ask for confirmation in a Yes/No popup. On Yes they build a
 * storage action for the array's Id and pass it to the shared UIHelper. The other two handlers
 * open a modal dialog built around the chosen array.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using IAStorHSBSDashboardUI.Pages.Dialogs;

using IAStorUtil;
using StorageAction = IAStorUtil.StorageAction;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Actions
{
  public static class ArrayActions
  {
    #region Arrays

    /// <summary>
    /// Event handler for Enabling a disk and array data caching.  
    /// </summary>
    public static void EnableDiskDataCache(object sender)
    {
      // The handler is generic over sender, so a non-Control sender returns quietly with no popup.
      Control control = sender as Control;
      if (control != null)
      {
        // The bound row must be a UIArrayTable; a volume row or a disk row leaves this null and
        // the click is ignored.
        UIArrayTable selectedArray = control.DataContext as UIArrayTable;
        if (selectedArray != null)
        {
          // The Yes/No buttons make Result either Yes or something else; closing the popup any
          // other way also skips the action.
          SimplePopup popup = new SimplePopup(L10N.IAStorUI.U_1_0_320, L10N.IAStorUI.U_1_0_321, "ManageArrayDiskCache", SimplePopupButton.YesNo);
          popup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_322);
          popup.YesButton.IsDefault = true;
          popup.ShowDialog();
          if (popup.Result == SimplePopupResult.Yes)
          {
            // ApplyAction takes a BaseAction by ref, so the action is held in a base-typed local.
            StorageAction.BaseAction baseAction = new StorageAction.ArrayEnableWriteCache(selectedArray.Array.Id);
            // A false return only triggers the generic failure message; the action's own Error is
            // not inspected here.
            if (!UIHelper.TheHelper.ApplyAction(ref baseAction))
            {
              FailedAction.FailedActionMessage();
            }
          }
        }
      }

    }

    /// <summary>
    /// Mirrors EnableDiskDataCache with the disable action and its own popup texts, under the same
    /// help key and with the same Yes-only rule.
    /// </summary>
    public static void DisableDiskDataCache(object sender)
    {
      Control control = sender as Control;
      if (control != null)
      {
        UIArrayTable selectedArray = control.DataContext as UIArrayTable;
        if (selectedArray != null)
        {
          SimplePopup popup = new SimplePopup(L10N.IAStorUI.U_1_0_323, L10N.IAStorUI.U_1_0_324, "ManageArrayDiskCache", SimplePopupButton.YesNo);
          popup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_325);
          popup.YesButton.IsDefault = true;
          popup.ShowDialog();
          if (popup.Result == SimplePopupResult.Yes)
          {
            StorageAction.BaseAction baseAction = new StorageAction.ArrayDisableWriteCache(selectedArray.Array.Id);
            if (!UIHelper.TheHelper.ApplyAction(ref baseAction))
            {
              FailedAction.FailedActionMessage();
            }
          }
        }
      }
    }

    /// <summary>
    /// Unlike the other handlers, this one also accepts a volume row and resolves it to the
    /// volume's ParentArray, so it works from either view.
    /// </summary>
    public static void AddDisk(object sender)
    {
      UIArrayTable arrayTable = null;
      Control control = sender as Control;
      if (control != null)
      {
        arrayTable = control.DataContext as UIArrayTable;
        if (arrayTable == null)
        {
          UIVolumeTable v = control.DataContext as UIVolumeTable;
          if (v != null)
          {
            arrayTable = v.ParentArray;
          }
        }

        if (arrayTable != null)
        {
          // AddDisk here is the dialog type; it receives the resolved array and runs modally until
          // the user closes it.
          AddDisk addDiskDialog = new AddDisk(arrayTable);
          addDiskDialog.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Only an array row opens the dialog; a volume row is ignored here, unlike in AddDisk.
    /// </summary>
    public static void CreateAnotherVolume(object sender)
    {
      Control control = sender as Control;
      if (control != null)
      {
        UIArrayTable selectedArray = control.DataContext as UIArrayTable;
        if (selectedArray != null)
        {
          CreateAnotherVolume cav = new CreateAnotherVolume(selectedArray);
          cav.ShowDialog();
        }
      }
    }

    #endregion
  }
}
