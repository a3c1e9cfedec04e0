/*
 * Confirmation popup bound to a CreateVolumeData object. The static ShowDialog builds the popup
 * and returns its result. Only the OK handler sets DialogResult to true, which tells callers
 * whether the user confirmed.
 */
using System.Windows;

using IAStorUIHelper;
using CreateVolume = IAStorUIHelper.CreateVolume;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
  /// <summary>
  /// Interaction logic for CreateVolumeConfirm.xaml
  /// </summary>
  public partial class CreateVolumeConfirm : BasePopup
  {
    /// <summary>
    /// Protected, so callers go through the static ShowDialog.
    /// </summary>
    protected CreateVolumeConfirm(CreateVolume.CreateVolumeData data)
    {
      InitializeComponent();

      this.DataContext = data;
    }

    public static bool ShowDialog(CreateVolume.CreateVolumeData data)
    {
      CreateVolumeConfirm cvc = new CreateVolumeConfirm(data);
      return cvc.ShowDialog();
    }

    private void MoreHelp_Click(object sender, RoutedEventArgs e)
    {
      IAStorUIControl.LaunchHelp("CreateCompleteProcess");
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = true;
    }
  }
}
