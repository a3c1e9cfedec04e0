#define CODE_ANALYSIS

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using IAStorUtil.StorageAction;
using System.Diagnostics.CodeAnalysis;


namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Interaction logic for UnlockDisk.xaml
    /// </summary>
    public partial class UnlockDisk : BasePopup
    {
        private const string helpLink = "ManageDiskUnlockDisk";

        private IAStorUIHelper.UIDiskTable disk;

        /// <summary>
        /// The "unlock disk" dialog constructor
        /// </summary>
        /// <param name="dt">The disk to unlock</param>
        public UnlockDisk(IAStorUIHelper.UIDiskTable dt)
        {
            disk = dt;
            InitializeComponent();
            // This call must come after InitializeComponent because it uses the named controls. A
            // disk already at its password limit opens with password entry disabled.
            CheckMaxAttempts(false);
        }

        #region Events
        /// <summary>
        /// Help button click event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void HelpButton_Click(Object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }

 
        /// <summary>
        /// Unlock button click event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void UnlockButton_Click(Object sender, RoutedEventArgs e)
        {
            // ApplyAction takes a BaseAction by ref; the failure code is read back from it.
            BaseAction action = new DiskUnlock(disk.Disk.Id, Password.Password);
            // Apply the action resolve action error
            if (!IAStorUIHelper.UIHelper.TheHelper.ApplyAction(ref action))
            {
                // After any failure, Unlock stays disabled until the password is edited, and Enter
                // triggers Cancel instead.
                UnlockButton.IsEnabled = false;
                UnlockButton.IsDefault = false;
                CancelButton.IsDefault = true;
                //Response if Max Attempts
                if (action.Error == IAStorUtil.StorageAction.SdiError.LockoutRejection)
                {
                    // On lockout the bad-password message stays hidden, and the password box is
                    // disabled for the rest of the dialog.
                    CheckMaxAttempts(true);
                    return;
                }                

                //Show informational bad password warning
                BadPasswordError.Visibility = Visibility.Visible;
             
                //Clear and select the password
                Password.PasswordChanged -= Password_PasswordChanged;
                // The box is cleared with the handler detached. Otherwise the clear would hide the
                // error just shown and re-enable Unlock at once.
                Password.Password = null;
                Password.PasswordChanged += Password_PasswordChanged;
                Password.Focus();
            }
            else //Successfully Unlocked
            {
                Close();
            }
            
        }
        #endregion //Events


        #region Helpers

        /// <summary>
        /// Check for max attempts and show an error message if it has been reached
        /// </summary>
        /// <param name="maxError">Flag to indicate that a max error happened</param>
        private void CheckMaxAttempts(bool maxError)
        {
            // Entry is disabled if either the disk's own limit flag is set or a lockout has just
            // been reported.
            if (disk.Disk.PasswordLimitReached | maxError)
            {
                MaxTrysError.Visibility = Visibility.Visible;
                Password.IsEnabled = false;
                CancelButton.Focus();
            }
            else
            {
                Password.Focus();
            }
        }

        #endregion //Helpers



        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Any edit, including one that leaves the box empty, re-enables Unlock and makes it
            // the default button again.
            BadPasswordError.Visibility = Visibility.Hidden;
            UnlockButton.IsEnabled = true;

            CancelButton.IsDefault = false;
            UnlockButton.IsDefault = true;
        }


    }
}
