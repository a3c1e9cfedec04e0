/*
 * Static click handlers for volume and recovery-volume commands. Each handler takes the clicked
 * control as sender and reads its DataContext as a UIVolumeTable or UIRecoveryVolumeTable, and
 * does nothing if the sender isn't a Control or the context is the other type. Some handlers only
 * open a dedicated dialog. Most first ask through a yes/no SimplePopup, then build a BaseAction
 * for the volume's Id and pass it to UIHelper.TheHelper.ApplyAction, while CancelOperation applies
 * its action without asking. A false result from ApplyAction always leads to
 * FailedActionMessage(null), and only Delete reports its outcome to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IAStorHSBSDashboardUI.Pages.Dialogs;
using IAStorUIHelper;
using IAStorUtil.StorageAction;
using IntelVisualDesign;

namespace IAStorHSBSDashboardUI.Actions
{
   public static class VolumeActions
   {
      /// <summary>
      /// Opens the rebuild dialog modally for the bound volume. ShowDialog blocks until the dialog
      /// closes, and no action is applied here; any work happens inside RebuildVolume.
      /// </summary>
      public static void RebuildVolume(object sender)
      {
         // The as casts return null instead of throwing, so a sender of another type, or a row
         // bound to a different table type, makes the handler return quietly. Every handler below
         // repeats this guard.
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
                RebuildVolume rebuildVolumeDialog = new RebuildVolume(volume);
                rebuildVolumeDialog.ShowDialog();
            }
         }
      }

      /// <summary>
      /// Asks for confirmation and, only on Yes, applies a VolumeRecover action for the volume's
      /// Id.
      /// </summary>
      public static void ResetToNormal(object sender)
      {
          Control control = sender as Control;
          if (control != null)
          {
              UIVolumeTable volume = control.DataContext as UIVolumeTable;
              if (volume != null)
              {
                  SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_116,
                          L10N.IAStorUI.U_1_0_117, "ManageRaidResetNormal", SimplePopupButton.YesNo);
                  // No is the default button, so pressing Enter declines the reset instead of
                  // confirming it.
                  simplePopup.NoButton.IsDefault = true;
                  simplePopup.ShowDialog();
                  if (simplePopup.Result == SimplePopupResult.Yes)
                  {
                      // ApplyAction takes the action by ref, so it is held in a BaseAction
                      // variable. A ref argument must match the parameter type exactly, so a
                      // variable of the derived type could not be passed.
                      BaseAction ba = new VolumeRecover(volume.Volume.Id);
                      if (!UIHelper.TheHelper.ApplyAction(ref ba))
                      {
                          Actions.FailedAction.FailedActionMessage(null);
                      }
                  }
              }
          }
      }


      /// <summary>
      /// Opens the ChangeVolumeType dialog for the bound volume. The level change itself, and any
      /// failure handling, happen inside that dialog and not here.
      /// </summary>
      public static void ChangeRaidLevel(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               ChangeVolumeType cvt = new ChangeVolumeType(volume);
               cvt.ShowDialog();
            }
         }
      }

      /// <summary>
      /// Confirms with Yes as the default button and one warning line, then sets both cache
      /// policies in a single VolumeSetCachePolicy action: read cache enabled and write-back
      /// caching enabled.
      /// </summary>
      public static void EnableWriteBackCache(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_260,
                       L10N.IAStorUI.U_1_0_261, "ManageVolumeWBCache", SimplePopupButton.YesNo);
               simplePopup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_262);
               simplePopup.YesButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  BaseAction ba = new VolumeSetCachePolicy(volume.Volume.Id, CacheReadPolicy.ReadCacheEnabled, CacheWritePolicy.WriteBackCachingEnabled);
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Same flow and popup key as EnableWriteBackCache, but the applied policy pair turns read
      /// caching off as well as switching writes to write-through, so it does more than drop
      /// write-back.
      /// </summary>
      public static void DisableWriteBackCache(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_263,
                       L10N.IAStorUI.U_1_0_264, "ManageVolumeWBCache", SimplePopupButton.YesNo);
               simplePopup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_265);
               simplePopup.YesButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  // Both policies are always sent together. A read policy is given even though the
                  // popup is about write-back caching.
                  BaseAction ba = new VolumeSetCachePolicy(volume.Volume.Id, CacheReadPolicy.ReadCacheDisabled, CacheWritePolicy.WriteThroughCachingEnabled);
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Confirms, then applies VolumeInitParity for the volume. Verify reuses this popup's title,
      /// key and info line when it meets an uninitialized volume, but uses a different message.
      /// </summary>
      public static void Initialize(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_123,
                       L10N.IAStorUI.U_1_0_125, "ManageVolumeInitialize", SimplePopupButton.YesNo);
               simplePopup.AddContentItem(SimplePopupIcon.Info, L10N.IAStorUI.U_1_0_126);
               simplePopup.YesButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  BaseAction ba = new VolumeInitParity(volume.Volume.Id);
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
               }
            }
         }
      }

      /// <summary>
      /// The path depends on the volume's Initialized flag. An uninitialized volume is offered
      /// parity initialization instead, and the VerifyRepair dialog opens only when the flag is
      /// already set.
      /// </summary>
      public static void Verify(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
                // Even after initialization succeeds, this call ends without opening VerifyRepair,
                // so the user has to start Verify again once the volume reports itself
                // initialized.
                if (!volume.Volume.Initialized)
                {
                    // need to initialize before verify
                    SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_123,
                            L10N.IAStorUI.U_1_0_124, "ManageVolumeInitialize", SimplePopupButton.YesNo);
                    simplePopup.AddContentItem(SimplePopupIcon.Info, L10N.IAStorUI.U_1_0_126);
                    simplePopup.YesButton.IsDefault = true;
                    simplePopup.ShowDialog();
                    if (simplePopup.Result == SimplePopupResult.Yes)
                    {
                        BaseAction ba = new VolumeInitParity(volume.Volume.Id);
                        if (!UIHelper.TheHelper.ApplyAction(ref ba))
                        {
                            Actions.FailedAction.FailedActionMessage(null);
                            return;
                        }
                    }
                }
                else
                {
                    // VerifyRepair receives the whole volume row and handles the verification
                    // choices itself.
                    VerifyRepair verifyRepair = new VerifyRepair(volume);
                    verifyRepair.ShowDialog();
                }
            }
         }
      }

      /// <summary>
      /// Applies VolumeAbortMigration for the volume immediately, with no confirmation popup. A
      /// failed call still shows the common failure message.
      /// </summary>
      public static void CancelOperation(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               BaseAction ba = new VolumeAbortMigration(volume.Volume.Id);
               if (!UIHelper.TheHelper.ApplyAction(ref ba))
               {
                  Actions.FailedAction.FailedActionMessage(null);
               }
            }
         }
      }

      /// <summary>
      /// Returns true only when the user confirmed and ApplyAction succeeded. It returns false when
      /// the sender or context doesn't match, when the user answers No or closes the popup, and
      /// when the action fails, so callers can tell whether the deletion was applied.
      /// </summary>
      public static bool Delete(object sender)
      {
         bool returnValue = false;
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_100,
                       L10N.IAStorUI.U_1_0_101, "ManageVolumeDelete", SimplePopupButton.YesNo);
               simplePopup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_102);
               // No is the default button, so pressing Enter declines the deletion.
               simplePopup.NoButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  BaseAction ba = new VolumeDelete(volume.Volume.Id);
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
                  else
                  {
                     returnValue = true;
                  }

               }
            }
         }

         return returnValue;
      }

      /// <summary>
      /// Opens the RenameVolume dialog. The new name is entered and applied from that dialog.
      /// </summary>
      public static void Rename(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               RenameVolume renameVolume = new RenameVolume(volume);
               renameVolume.ShowDialog();
            }
         }
      }

      /// <summary>
      /// Shows the parent array's name and the volume's name and RAID level, then, on Yes, grows
      /// the volume to its maximum size through a VolumeModify built from the volume.
      /// </summary>
      public static void IncreaseCapacity(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIVolumeTable volume = control.DataContext as UIVolumeTable;
            if (volume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_181,
                       L10N.IAStorUI.U_1_0_182, "ManageArrayIncreaseSize", SimplePopupButton.YesNo);
               // Reads volume.ParentArray.Array, so the row must have its parent array set for
               // this popup to be built.
               simplePopup.AddContentItem(SimplePopupIcon.None, volume.ParentArray.Array.ArrayName);
               // Formats with the current culture. For example, a volume named Data at a level
               // named RAID 5 appears as "Data: RAID 5".
               simplePopup.AddContentItem(SimplePopupIcon.None, string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", volume.Volume.VolumeName, volume.RaidLevel.Name));
               simplePopup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_10_5_50);
               simplePopup.AddContentItem(SimplePopupIcon.Info, L10N.IAStorUI.U_1_0_185);
               simplePopup.YesButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  // CreateVolumeModify supplies a modify request for this volume, and
                  // SetSizeToMaximum sets its size before the request is applied. Nothing is sent
                  // until ApplyAction runs.
                  VolumeModify vm = volume.CreateVolumeModify();
                  vm.SetSizeToMaximum();

                  // Assigned to a BaseAction variable because the ref parameter of ApplyAction
                  // needs exactly that type.
                  BaseAction ba = vm;
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
               }

            }
         }
      }

      /// <summary>
      /// From here on the handlers read UIRecoveryVolumeTable, so they do nothing for a plain
      /// volume row. Sync only opens the UpdateData dialog.
      /// </summary>
      public static void Sync(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIRecoveryVolumeTable recoveryVolume = control.DataContext as UIRecoveryVolumeTable;
            if (recoveryVolume != null)
            {
               UpdateData updateDataDialog = new UpdateData(recoveryVolume);
               updateDataDialog.ShowDialog();
            }
         }
      }

      /// <summary>
      /// Confirms with one warning and one info line, with No as the default button, then applies
      /// VolumeIrrtSync for the recovery volume.
      /// </summary>
      public static void ReverseSync(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIRecoveryVolumeTable recoveryVolume = control.DataContext as UIRecoveryVolumeTable;
            if (recoveryVolume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_119,
                       L10N.IAStorUI.U_1_0_120, "ManageRecoveryRecoverData", SimplePopupButton.YesNo);
               simplePopup.AddContentItem(SimplePopupIcon.Warning, L10N.IAStorUI.U_1_0_121);
               simplePopup.AddContentItem(SimplePopupIcon.Info, L10N.IAStorUI.U_1_0_96);
               simplePopup.NoButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  BaseAction ba = new VolumeIrrtSync(recoveryVolume.Volume.Id);
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Only the popup text depends on OnRequestMode. The applied action is
      /// VolumeIrrtToggleManualSync in both branches, so it switches away from whichever mode is
      /// current.
      /// </summary>
      public static void ChangeUpdateMode(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIRecoveryVolumeTable recoveryVolume = control.DataContext as UIRecoveryVolumeTable;
            if (recoveryVolume != null)
            {
                SimplePopup simplePopup = null;
                if (recoveryVolume.OnRequestMode)
                {
                    simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_270, L10N.IAStorUI.U_1_0_271, "ManageRecoveryChangeMode", SimplePopupButton.YesNo);
                    simplePopup.AddContentItem(SimplePopupIcon.Info, L10N.IAStorUI.U_1_0_272);
                }
                else
                {
                    simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_273, L10N.IAStorUI.U_1_0_274, "ManageRecoveryChangeMode", SimplePopupButton.YesNo);
                    simplePopup.AddContentItem(SimplePopupIcon.Info, L10N.IAStorUI.U_1_0_275);
                }

                if (simplePopup != null)
                {
                    simplePopup.YesButton.IsDefault = true;
                    simplePopup.ShowDialog();
                    if (simplePopup.Result == SimplePopupResult.Yes)
                    {
                        BaseAction ba = new VolumeIrrtToggleManualSync(recoveryVolume.Volume.Id);
                        if (!UIHelper.TheHelper.ApplyAction(ref ba))
                        {
                            Actions.FailedAction.FailedActionMessage(null);
                        }
                    }
                }
            }
         }
      }

      /// <summary>
      /// Confirms with Yes as the default button and no extra content lines, then applies
      /// VolumeIrrtSwapDisks for the recovery volume.
      /// </summary>
      public static void SwapMasterAndRecoveryDisks(object sender)
      {
         Control control = sender as Control;
         if (control != null)
         {
            UIRecoveryVolumeTable recoveryVolume = control.DataContext as UIRecoveryVolumeTable;
            if (recoveryVolume != null)
            {
               SimplePopup simplePopup = new SimplePopup(L10N.IAStorUI.U_1_0_251,
                       L10N.IAStorUI.U_1_0_252, "ManageRecoverySwapDisks", SimplePopupButton.YesNo);
               simplePopup.YesButton.IsDefault = true;
               simplePopup.ShowDialog();
               if (simplePopup.Result == SimplePopupResult.Yes)
               {
                  BaseAction ba = new VolumeIrrtSwapDisks(recoveryVolume.Volume.Id);
                  if (!UIHelper.TheHelper.ApplyAction(ref ba))
                  {
                     Actions.FailedAction.FailedActionMessage(null);
                  }
               }
            }
         }
      }
   }
}
