using System.Windows;
using System.Windows.Controls;

using IAStorUIHelper;
using IAStorUtil;
using StorageAction = IAStorUtil.StorageAction;

using IAStorHSBSDashboardUI.Pages.Dialogs;

namespace IAStorHSBSDashboardUI.Actions
{
  static public class SystemActions
  {
    #region System

    /// <summary>
    /// Starts the system drive scan process. Shows a message if action fails.
    /// </summary>
    static public void SystemRescan()
    {
      // The rescan runs under a progress dialog. A false result, meaning the action failed, shows
      // the generic failure message.
      if (!ProgressDialog.ShowDialog(L10N.IAStorUI.U_9_5_250, new StorageAction.SystemRescan()))
      {
        // Show action failed message
        FailedAction.FailedActionMessage();
      }
    }

    #endregion
  }
}
