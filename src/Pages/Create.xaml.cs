using System;
using System.ComponentModel;
using System.Windows;

using IAStorHSBSDashboardUI.Actions;
using IAStorHSBSDashboardUI.Pages.Dialogs;
using IAStorUIHelper;
using IAStorUtil.StorageAction;

namespace IAStorHSBSDashboardUI.Pages
{
    /// <summary>
    /// Interaction logic for Create.xaml: the RAID type, the disks and the name of a new volume.
    /// </summary>
    public partial class Create : BasePage
    {
        #region Member Variables

        private const string helpLink = "CreateCompleteProcess";

        // What the page chooses; the DataContext of the whole page
        private IAStorUIHelper.CreateVolume.CreateVolumeData data;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Creates a new instance of the class Create.
        /// </summary>
        public Create()
        {
            InitializeComponent();

            data = new IAStorUIHelper.CreateVolume.CreateVolumeData();
            this.DataContext = data;
            data.PropertyChanged += new PropertyChangedEventHandler(Data_PropertyChanged);

            // The name box binds the view, which writes a valid name to data.VolumeName.
            NewVolumeNameView = new ValidatedTextView(data, "VolumeName", IAStorUIHelper.CreateVolume.ProposedVolume.ValidateVolumeName);
            NewVolumeNameView.PropertyChanged += new PropertyChangedEventHandler(NewVolumeNameView_PropertyChanged);
            VolumeNameGrid.DataContext = NewVolumeNameView;

            EnableDisableCreateButton();
        }

        #endregion Constructors

        #region Properties

        public ValidatedTextView NewVolumeNameView { get; private set; }

        #endregion Properties

        #region Event Handlers

        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EnableDisableCreateButton();
        }

        private void NewVolumeNameView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            EnableDisableCreateButton();
        }

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }

        /// <summary>
        /// Confirms the disks whose data the volume clears, then creates the volume. A success
        /// returns to the Status page; a failure shows a message and leaves the choices as they are.
        /// </summary>
        private void CreateButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CreateVolumeConfirm.ShowDialog(data))
            {
                return;
            }

            BaseAction action = data.CreateAction();
            if (UIHelper.TheHelper.ApplyAction(ref action))
            {
                this.NavigationService.Navigate(new Uri("pack://application:,,,/Intel.RST.HSBS.Dashboard;component/Pages/Status.xaml"));
            }
            else if (action.Error == SdiError.StorInvalidStripeSize)
            {
                FailedAction.FailedActionMessage(null, L10N.IAStorUI.U_10_0_3);
            }
            else
            {
                FailedAction.FailedActionMessage();
            }
        }

        #endregion Event Handlers

        #region Helper Methods

        /// <summary>
        /// Create is enabled only when the chosen type can be built from the chosen disks and the
        /// name is valid.
        /// </summary>
        private void EnableDisableCreateButton()
        {
            CreateButton.IsEnabled = data.CanCreate && !NewVolumeNameView.IsInvalid;
        }

        #endregion Helper Methods
    }
}
