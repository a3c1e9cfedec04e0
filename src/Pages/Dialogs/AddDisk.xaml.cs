/*
 * Code-behind for a dialog that collects disks, chosen by checkboxes, from the array's available
 * list and adds them through a VolumeModify. The checkbox handlers keep disksToAdd in step with
 * the ticked rows, and they enable the add button only while it holds at least one disk.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using IAStorUIHelper;
using IAStorUtil.StorageAction;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
public partial class AddDisk : BasePopup
{
   #region Data members

   private const string helpLink = "ManageArrayAddDisk";
   private UIArrayTable               array;
   private Collection<UIDiskTable>    disksToAdd;

   #endregion

   #region Constructors

   /// <summary>
   /// Creates a new instance of AddDisk
   /// </summary>
   public AddDisk(UIArrayTable at)
   {
      array = at;
      // The list is created before InitializeComponent, so the checkbox handlers never find it
      // null.
      disksToAdd = new Collection<UIDiskTable>();
      InitializeComponent();
      // The named AvailableDiskList field is assigned by InitializeComponent, so this binding must
      // follow that call.
      AvailableDiskList.ItemsSource = at.DisksAvailableToAdd;
   }

   #endregion

   #region Event Handlers

   private void HelpButton_Click(object sender, RoutedEventArgs e)
   {
      IAStorUIControl.LaunchHelp(helpLink);
   }

   private void AddDiskButton_Click(object sender, RoutedEventArgs e)
   {
      // Both branches break, so only the first volume in ArrayVolumes receives a modify request,
      // carrying every selected disk Id as a non-source disk. With no volumes, nothing is applied
      // and the dialog just closes.
      foreach (UIVolumeTable volume in array.ArrayVolumes)
      {
         VolumeModify vm = volume.CreateVolumeModify();
         vm.SetSizeToMaximum();
         foreach (UIDiskTable disk in disksToAdd)
         {
            vm.NonSourceDisks.Add(disk.Disk.Id);
         }

         BaseAction ba = vm;
         if (UIHelper.TheHelper.ApplyAction(ref ba))
         {
            break;
         }
         else
         {
            Actions.FailedAction.FailedActionMessage(null);
            break;
         }
      }
      Close();
   }

   private void CheckBox_Checked(object sender, RoutedEventArgs e)
   {
      CheckBox cb = sender as CheckBox;
      if (cb != null)
      {
         UIDiskTable disk = cb.DataContext as UIDiskTable;
         if (disk != null)
         {
            // Collection allows duplicates, and Remove drops only the first match.
            disksToAdd.Add(disk);
         }
      }
      if (AddDiskEnable() == true)
      {
         AddDiskAddButton.IsEnabled = true;
      }
      else
      {
         AddDiskAddButton.IsEnabled = false;
      }
   }

   private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
   {
      CheckBox cb = sender as CheckBox;
      if (cb != null)
      {
         UIDiskTable disk = cb.DataContext as UIDiskTable;
         if (disk != null)
         {
            disksToAdd.Remove(disk);
         }
      }
      if (AddDiskEnable() == true)
      {
         AddDiskAddButton.IsEnabled = true;
      }
      else
      {
         AddDiskAddButton.IsEnabled = false;
      }
   }

   #endregion

   #region Private Members
   /// <summary>
   /// Determines if the add button should be selected
   /// </summary>
   /// <returns>true if we can add disks, otherwise false</returns>
   private bool AddDiskEnable()
   {
      if (disksToAdd.Count > 0)
      {
         return true;
      }
      else
      {
         return false;
      }
   }
   #endregion

}
}
