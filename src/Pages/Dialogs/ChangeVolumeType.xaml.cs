namespace IAStorHSBSDashboardUI.Pages.Dialogs {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using IAStorHSBSDashboardUI.L10N;

    /// <summary>
    /// ChangeVolumeType Class
    /// 
    /// Dialog used to change the type of a volume
    /// </summary>
    public partial class ChangeVolumeType : BasePopup {

        #region Constants

        private const string helpLink = "ManageVolumeChangeType";

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeVolumeType( IAStorUIHelper.UIVolumeTable vt ) {
            // The data object is built before InitializeComponent so it exists before the XAML
            // content is loaded; DataContext is set only afterwards.
            mChangeVolumeTypeData = new IAStorUIHelper.ChangeVolumeType.ChangeVolumeTypeData( vt );
            InitializeComponent();
            this.DataContext = mChangeVolumeTypeData;
        }

        #endregion

        #region local private variables
        private IAStorUIHelper.ChangeVolumeType.ChangeVolumeTypeData mChangeVolumeTypeData;
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event Handler
        /// Handle the help button click
        /// </summary>
        private void HelpButton_Click( object sender, RoutedEventArgs e ) {
            IAStorUIControl.LaunchHelp( helpLink );
        }

        /// <summary>
        /// Event Handler
        /// 
        /// Handle a Help Click Event
        /// </summary>
        private void HelpLink_Click( object sender, ExecutedRoutedEventArgs e ) {
            // The page name comes from the Help command's parameter, so it can differ from
            // helpLink; a non-string parameter becomes null.
            IAStorUIControl.LaunchHelp( e.Parameter as string );
        }

        /// <summary>
        /// Event Handler
        /// 
        /// Handle the Ok button click
        /// </summary>
        private void OkButton_Click( object sender, RoutedEventArgs e ) {
            // The change runs synchronously on the UI thread, so the dialog stays open and
            // unresponsive until it returns.
            IAStorUtil.StorageAction.SdiError result = mChangeVolumeTypeData.ChangeType();      // call the change volume type action
            switch ( result ) {
                // An invalid strip size gets its own message text; every other failure code falls to
                // the generic message in default.
                case IAStorUtil.StorageAction.SdiError.StorInvalidStripeSize:
                    Actions.FailedAction.FailedActionMessage( null, IAStorUI.U_10_0_3 );
                    break;

                case IAStorUtil.StorageAction.SdiError.SDI_SUCCESS:
                    //Action was successful
                    break;

                default:
                    Actions.FailedAction.FailedActionMessage( null );    // show error message
                    break;
            }
            // The dialog closes on every result, success or failure, after any error message has
            // been shown.
            Close();
            return;
        }
        #endregion
    }
}
