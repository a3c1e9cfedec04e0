/*
 * A modal dialog for renaming a volume. It starts with the volume's current name, validates each
 * edit through a ValidatedTextView, and on Rename sends a VolumeModify action carrying the new
 * name before closing. The view raises PropertyChanged, and the handler enables OK only while the
 * text is valid. An unchanged name is never flagged as an error.
 */
using System.Windows.Controls;
using System.Windows;
using IAStorUtil;
using IAStorHSBSDashboardUI.L10N;
using System.ComponentModel;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Interaction logic for RenameVolume.xaml
    /// </summary>
    public partial class RenameVolume : BasePopup
    {
        private const string helpLink = "ManageVolumeRename";

        public RenameVolume(IAStorUIHelper.UIVolumeTable vt)
        {
            // Volume is assigned first because newVolumeName is read from it, so the name box
            // starts with the volume's current name.
            Volume = vt;
            newVolumeName = Volume.Volume.VolumeName;

            InitializeComponent();

            // The view is given this dialog, the name of its NewVolumeName property and the
            // validator to run, and it then becomes the name grid's DataContext.
            NewVolumeNameView = new ValidatedTextView(this, "NewVolumeName", ValidateVolumeName);
            NewVolumeNameView.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(NewVolumeNameView_PropertyChanged);
            VolumeNameGrid.DataContext = NewVolumeNameView;
            VolumeName.Focus();
        }

        private void NewVolumeNameView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // OkButton simply mirrors the view's IsInvalid flag on every property change.
            if(NewVolumeNameView.IsInvalid)
            {
                OkButton.IsEnabled = false;
            }
            else
            {
                OkButton.IsEnabled = true;
            }
        }

        // validates the new name, unless it is unchanged
        private void ValidateVolumeName(string value, ValidateResult result)
        {
            string message = null;
            // Returning without SetError leaves the value valid, so typing the original name back
            // clears any earlier error; the current name is also passed to the shared validator.
            if (Volume.Volume.VolumeName != value)
            {
                message = IAStorUIHelper.UIVolumeTable.ValidateVolumeName(value, Volume.Volume.VolumeName);
                if (!string.IsNullOrEmpty(message))
                {
                    result.SetError(message);
                }
            }
        }
        
        /// <summary>
        /// expose the volume so we don't have to drill holes to get it
        /// </summary>
        public IAStorUIHelper.UIVolumeTable Volume { get; set; }
        
        // displayed in the name box
        private string newVolumeName;
        public string NewVolumeName { get { return newVolumeName; } set { newVolumeName = value; } }
        public ValidatedTextView NewVolumeNameView { get; private set; }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }

        private void RenameButton_Click(object sender, RoutedEventArgs e)
        {
            // The modify action comes from the volume table, and only its VolumeName is set here.
            IAStorUtil.StorageAction.VolumeModify v = Volume.CreateVolumeModify();
            v.VolumeName = NewVolumeName;
            IAStorUtil.StorageAction.BaseAction action = v;

            if (!IAStorUIHelper.UIHelper.TheHelper.ApplyAction(ref action))
            {
                // don't need to store the result here, as we're closing the dialog
                Actions.FailedAction.FailedActionMessage(null);
            }            

            // The dialog closes whether or not the action succeeded; on failure the error popup is
            // shown first, because its ShowDialog blocks.
            this.Close();
        }
    }
}
