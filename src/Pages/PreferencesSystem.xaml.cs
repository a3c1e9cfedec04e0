/*
 * A preferences page for the notification-area icon, bound to a TrayIconView. While the page is
 * loaded it listens for user settings changes from the service connection. Changes for the current
 * Windows user are posted to the Dispatcher, which reloads the persisted settings into the view.
 * When the user turns the icon off, a yes/no reminder asks for confirmation, and the icon is
 * switched back on unless Yes is chosen.
 */
#pragma warning disable 1591

using System;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using IAStorHSBSDashboardUI.Actions;
using IAStorHSBSDashboardUI.L10N;
using IAStorHSBSDashboardUI.Pages.Dialogs;
using IAStorUIHelper;
using IAStorUtil;
using IAStorUtil.Events;
using IAStorUtil.StorageAction;
using Microsoft.WindowsServerSolutions.Administration.ObjectModel;

namespace IAStorHSBSDashboardUI.Pages
{
    /// <summary>
    /// Interaction logic for PreferencesSystem.xaml
    /// </summary>
    public partial class PreferencesSystem : BasePage
    {
        #region Variables
        /// <summary>
        /// A parameterless delegate used to post naiSettingChange through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void naiSettingCallback();

        private static string HelpLinkPreferencesSingleTopic
        {
            get
            {
                return "PreferencesSingleTopic";
            }
        }

        private static string HelpLinkPreferencesCustomizeNotifications
        {
            get
            {
                return "PreferencesCustomizeNotifications";
            }
        }

        /// <summary>
        /// The view model that serves as the page's DataContext; it is watched for ShowIcon
        /// changes.
        /// </summary>
        private TrayIconView mTrayView = new TrayIconView();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PreferencesSystem()
        {
            InitializeComponent();

            DataContext = mTrayView;

            // Settings changes arrive from the service connection while the page is shown, and the
            // handler below marshals the work back through the Dispatcher.
            Loaded += delegate { IAStorUtil.Remoting.ServiceConnection.EventSink.UserSettingsChanged += new EventHandler<UserSettingsEventArgs>(EventSink_UserSettingsChanged); };
            // The removal uses a new delegate for the same method and target, which delegate
            // equality matches, so the handler added on Loaded is detached. Each Loaded/Unloaded
            // pair stays balanced.
            Unloaded += delegate { IAStorUtil.Remoting.ServiceConnection.EventSink.UserSettingsChanged -= new EventHandler<UserSettingsEventArgs>(EventSink_UserSettingsChanged); };
            mTrayView.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(mTrayView_PropertyChanged);

        }

        private void mTrayView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (String.Equals(e.PropertyName, "ShowIcon"))
            {
                // Only a change to false reaches the dialog, so restoring ShowIcon to true cannot
                // open it again.
                if (!mTrayView.ShowIcon)
                {
                    if (reminderDialog() == false)
                    {
                        mTrayView.ShowIcon = true;
                    }
                }
            }
        }

        ///  <summary>
        /// Called to determine if it's error to leave this page.
        /// Pages can override so that the user can modify things before leaving the page
        ///  </summary>
        /// <returns></returns>
        public override bool CanChangePage()
        {
            // Nothing on this page blocks navigation, so leaving it is always allowed.
            return true;
        }


        void EventSink_UserSettingsChanged(object sender, UserSettingsEventArgs e)
        {

            // Events for other users are ignored. BeginInvoke queues the reload on the UI thread
            // without blocking the event sender.
            if (e.User.Equals(WindowsIdentity.GetCurrent().Name))
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new naiSettingCallback(naiSettingChange));
            }

        }

        private void naiSettingChange()
        {
            mTrayView.LoadPersistedSettings();
        }

        /// <summary>
        /// Returns true only when the user answers Yes; closing the dialog any other way leaves
        /// false, and the caller then restores the icon.
        /// </summary>
        static bool reminderDialog()
        {
            bool bRet = false;

            var reminder = new Pages.Dialogs.SimplePopup(IAStorUI.U_1_0_197,
                                                         IAStorUI.U_1_0_198,
                                                         DialogTags.NotificationArea,
                                                         SimplePopupButton.YesNo);

            // Yes is made the default button, so pressing Enter confirms hiding the icon.
            reminder.YesButton.IsDefault = true;
            reminder.ShowDialog();
            if( reminder.Result == SimplePopupResult.Yes)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Opens the help topic matching the notification features of the system
        /// </summary>
        private void HelpClickCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Systems with email notification support get the customize-notifications topic; all
            // others get the single topic.
            string topic = UIHelper.TheHelper.SysData.EmailNotificationSupport
                               ? HelpLinkPreferencesCustomizeNotifications
                               : HelpLinkPreferencesSingleTopic;

            IAStorUIControl.LaunchHelp(topic);
        }
    }
}
