/*
 * Modal dialog that creates one more volume on an existing array. The constructor sorts the
 * array's supported RAID levels into radio buttons, proposes an unused name and checks the first
 * radio once its container exists. The name validator and the radio Checked handler each set a
 * flag, and EnableDisableOkButton enables OK only when both hold. OK builds a VolumeCreate from
 * all of the array's disks, applies it, reports any error and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using IAStorHSBSDashboardUI.Actions;

using IAStorUIHelper;
using IAStorUtil;
using StorageAction = IAStorUtil.StorageAction;
using System.Windows.Media;
using IntelVisualDesign;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
  public partial class CreateAnotherVolume : BasePopup
  {
    #region Properties

    private UIArrayTable array;
    private const string helpLink = "CreateMatrixVolume";
    /// <summary>
    /// Stays null until RadioButton_Checked runs; OkButton_Click dereferences it, so OK must stay
    /// disabled until a type is chosen.
    /// </summary>
    private RaidLevelTable selectedVolumeType;
    private bool validName;
    /// <summary>
    /// Starts false, so OK is disabled until some radio is checked, either by the user or by
    /// SelectFirstRadio.
    /// </summary>
    private bool volumeTypeSelected;
    private string newVolumeName;

    public string NewVolumeName
    {
      get { return newVolumeName; }
      set { newVolumeName = value; }
    }

    public ValidatedTextView NewVolumeNameView { get; private set; }

    #endregion

    #region Constructors

    public CreateAnotherVolume(UIArrayTable at)
    {
      array = at;

      InitializeComponent();

      this.DataContext = array;

      // Capacity
      List<UIRaidLevelTable> list = new List<UIRaidLevelTable>();
      // The supported levels are copied into a new list so that sorting does not reorder the
      // array's own collection.
      list.AddRange(array.NewVolumeRaidLevelsSupported);
      list.Sort(SortRaidLevels);

      this.VolumeTypeList.ItemsSource = list;

      this.newVolumeName = NextName(UIHelper.TheHelper.SysData);
      this.NewVolumeNameView = new ValidatedTextView(this, "NewVolumeName", ValidateVolumeName);
      this.NewVolumeNameView.PropertyChanged += new PropertyChangedEventHandler(NewVolumeNameView_PropertyChanged);
      this.VolumeNameGrid.DataContext = this.NewVolumeNameView;
      // The generated name was just checked against existing volumes, so it starts as valid before
      // any PropertyChanged has fired.
      this.validName = true;

      // Right after ItemsSource is set, the radio containers may not exist yet. The handler below
      // waits for generation and then unsubscribes, so the first radio is selected exactly once.
      if (this.VolumeTypeList.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
      {
        this.VolumeTypeList.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
      }
      else
      {
        this.SelectFirstRadio();
      }
    }

    private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
    {
      if (this.VolumeTypeList.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
      {
        this.VolumeTypeList.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
        this.SelectFirstRadio();
      }
    }

    private void SelectFirstRadio()
    {
      // ContainerFromIndex(0) is null when the list is empty; then nothing is checked and OK stays
      // disabled.
      Visual container = this.VolumeTypeList.ItemContainerGenerator.ContainerFromIndex(0) as Visual;

      if (container != null)
      {
        RadioButton button = ItemsControlHelpers.FindChildByName(container, "VolumeTypeRadio") as RadioButton;
        if (button != null)
        {
          button.IsChecked = true;
        }
      }
    }

    private static int SortRaidLevels(UIRaidLevelTable level1, UIRaidLevelTable level2)
    {
      int ret = 0;

      // A null entry compares as equal (0) to anything rather than throwing.
      if (level1 != null && level2 != null)
      {
        ret = RaidLevelTable.SortRaidLevels(level1.RaidLevel, level2.RaidLevel);
      }

      return ret;
    }

    /// <summary>
    /// Create the next volume name
    /// </summary>
    private static string NextName(SystemData data)
    {
      String name;
      int i = 0;

      // Counts up from 0 until a name is unused. For example, if Volume_0000 and Volume_0001
      // exist, the loop returns Volume_0002. Past 9999 the format simply produces more digits.
      do
      {
        name = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Volume_{0:0000}", i);
        ++i;
      }
      while (VolumeNameExists(data, name));

      return name;
    }

    /// <summary>
    /// Determine if a given volume name exists already
    /// </summary>
    private static bool VolumeNameExists(SystemData data, string volumeName)
    {
      foreach (VolumeTable vt in data.Volumes)
      {
        // Uses string equality, so the match is exact and case-sensitive.
        if (vt.VolumeName == volumeName)
        {
          return true;
        }
      }
      return false;
    }

    #endregion

    #region Event handlers

    private void NewVolumeNameView_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The result mirrors IsInvalid on every property change, so a name that is corrected
      // re-enables OK.
      if (NewVolumeNameView.IsInvalid)
      {
        validName = false;
      }
      else
      {
        validName = true;
      }
      EnableDisableOkButton();
    }


    #endregion

    #region Helper Methods

    /// <summary>
    /// Validate VolumeName entered by the user.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="result"></param>
    private void ValidateVolumeName(string value, ValidateResult result)
    {
      // Any non-empty message from the shared validator marks the entry invalid; an empty or null
      // result leaves it valid.
      string ret = UIVolumeTable.ValidateVolumeName(value, null);

      if (!String.IsNullOrEmpty(ret))
      {
        result.SetError(ret);
      }
    }

    #endregion

    #region UI Commands

    private void HelpButton_Click(object sender, RoutedEventArgs e)
    {
      IAStorUIControl.LaunchHelp(helpLink);
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
      StorageAction.SdiError error;

      IAStorUtil.StorageAction.VolumeCreate vc = new IAStorUtil.StorageAction.VolumeCreate();

      vc.VolumeName = this.NewVolumeName;
      vc.RaidLevel = this.selectedVolumeType.RaidLevel;

      // Every disk of the array is listed, so the new volume spans the same disks as the array.
      foreach (UIDiskTable d in this.array.ArrayDisks)
      {
        vc.NonSourceDisks.Add(d.Disk.Id);
      }

      vc.Size = 0; // Use whatever capacity available.

      // SSD-only arrays get the type's SSD default strip size; any other mix uses the ordinary
      // default.
      if (DataHelper.AllDisksSolidState(UIArrayDiskTable.Disks(this.array.ArrayDisks)))
      {
        vc.StripSize = this.selectedVolumeType.DefaultIntelSsdStripSize;
      }
      else
      {
        vc.StripSize = this.selectedVolumeType.DefaultStripSize;
      }

      vc.ValidateOnly = false;

      {
        StorageAction.BaseAction action = vc;
        // A failed ApplyAction is mapped to an unknown-error code, so it falls through to the
        // generic message in the switch below.
        if (UIHelper.TheHelper.ApplyAction(ref action) == false)
        {
          error = StorageAction.SdiError.StorUnknownEventErrorFail;
        }
        else
        {
          error = action.Error;
        }

        switch (error)
        {
          case StorageAction.SdiError.StorSuccess:
            break;
          // A stripe-size rejection gets its own message text; every other error except success
          // gets the generic one.
          case StorageAction.SdiError.StorInvalidStripeSize:
            FailedAction.FailedActionMessage(null, L10N.IAStorUI.U_10_0_3);
            break;
          default:
            FailedAction.FailedActionMessage();
            break;
        }

        // The dialog closes on success and on failure alike, so the user cannot retry from it.
        this.Close();
      }
    }

    private void RadioButton_Checked(object sender, RoutedEventArgs e)
    {
      Control control = sender as Control;
      if (control != null)
      {
        UIRaidLevelTable raidLevel = control.DataContext as UIRaidLevelTable;
        if (raidLevel != null)
        {
          // Stores the underlying RaidLevelTable, which supplies the RAID level and strip sizes
          // read later in OkButton_Click.
          this.selectedVolumeType = raidLevel.RaidLevel;
          this.volumeTypeSelected = true;
          EnableDisableOkButton();
        }
      }
    }


    private void EnableDisableOkButton()
    {
      if (validName && volumeTypeSelected)
      {
        this.OkButton.IsEnabled = true;
      }
      else
      {
        this.OkButton.IsEnabled = false;
      }
    }

    #endregion
  }
}
