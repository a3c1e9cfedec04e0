using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace IAStorHSBSDashboardUI
{
    /// <summary>
    /// This is a UserControl designed for hosting in the AdminConsole "My Computers" page pane.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability",
                     "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "Just enough functionality to control the UI pages.")]
    [SuppressMessage("Microsoft.Design",
                     "CA1020:AvoidNamespacesWithFewTypes",
                     Justification = "Actually it is the main object for the UI.")]
    public partial class IAStorUIControl : IntelVisualDesign.BaseUserControl
    {
        private static IAStorHelp.HelpWindow helpWindow = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public IAStorUIControl()
        {
            IAStorUtil.L10NUtil.SetCulture();

            // A stopped service is started before the helper is initialised, because the helper
            // needs a working connection.
            if (!IAStorUtil.Remoting.ServiceConnection.Ping())
            {
                System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController("IAStorDataMgrSvc");
                try
                {
                    if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        // Start only asks for the service; the helper needs it running.
                        sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, serviceStartTimeout));
                    }
                }
                catch (InvalidOperationException)
                {
                    // If the service cannot be queried or started, the user is asked to wait for
                    // it; when that is abandoned, InitializeComponent never runs and Helper stays null.
                    if (waitForService())
                    {
                        return;
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    if (waitForService())
                    {
                        return;
                    }
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    // A service still starting after the timeout is waited for in the same way.
                    if (waitForService())
                    {
                        return;
                    }
                }
                finally
                {
                    sc.Dispose();
                }
            }

            // When helper initialisation fails, the control is left without its visual tree and
            // without a Helper.
            if (!IAStorUIHelper.UIHelper.Init(Dispatcher))
            {
                return;
            }

            this.Helper = IAStorUIHelper.UIHelper.TheHelper;
            InitializeComponent();
        }


        /// <summary>
        /// What to do if the service is not accessible at all at startup.
        /// </summary>
        private bool waitForService()
        {
            bool cancelForm = false;
            // Outside normal boot, for example in safe mode, waiting for the service would not
            // help, so only a failure message is shown.
            if (SystemInformation
                    .BootMode != BootMode.Normal)
            {
                IAStorHSBSDashboardUI.Actions.FailedAction.FailedActionMessage(
                    "TroubleshootSoftwareErrors.xaml",
                    L10N.IAStorUI.U_9_6_1);
                cancelForm = true;
            }
            else
            {
                IAStorHSBSDashboardUI.Pages.Dialogs.ServiceError serviceDialog =
                    new IAStorHSBSDashboardUI.Pages.Dialogs.ServiceError();
                // ShowDialog returns true only when the service answered a Ping, and false when
                // the user closed the dialog.
                if (!serviceDialog.ShowDialog().Value)
                {
                    cancelForm = true;
                }
            }

            // True means the caller should abandon loading.
            return cancelForm;
        }


        /// <summary>
        /// Callback for when the object is destroyed.
        /// </summary>
        /// <param name="sender">object sourcing the event</param>
        /// <param name="e">event arguments</param>
        private void BaseUserControl_Unloaded(object sender,
                                              RoutedEventArgs e)
        {
            // The service connection is closed on unload, so each reload of the control has to
            // reconnect through Ping.
            base.RemoveHighContractCheck();
            IAStorUtil.Remoting.ServiceConnection.Close();
        }


        /// <summary>
        /// Callback for when the object is loaded.
        /// </summary>
        /// <param name="sender">object sourcing the event</param>
        /// <param name="e">event arguments</param>
        private void BaseUserControl_Loaded(object sender,
                                            RoutedEventArgs e)
        {
            if (!IAStorUtil.Remoting.ServiceConnection.Ping())
            {
                System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController("IAStorDataMgrSvc");
                try
                {
                    // Only a stopped service is started here; a service that exists but does not
                    // answer gets the waiting dialog instead.
                    if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, serviceStartTimeout));
                    }
                    else
                    {
                        if (waitForService())
                        {
                            return;
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    if (waitForService())
                    {
                        return;
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    if (waitForService())
                    {
                        return;
                    }
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    if (waitForService())
                    {
                        return;
                    }
                }
                finally
                {
                    sc.Dispose();
                }
            }
        }



        /// <summary>
        /// Everything that must be done when the main menu is loaded.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void MainMenu_Loaded(object sender,
                                     RoutedEventArgs e)
        {
            // With no items yet, selecting the default page is skipped.
            if (MainMenu.HasItems)
            {
                IntelVisualDesign.MainMenuHelpers.
                    SelectMenuItem(MainMenu,
                                   SelectedPageContent,
                                   null);
            }

            /**
             * The application remembers the last arrays that it has wanted to
             * know about, so with the normal refresh mechanism, it should never
             * be one cycle out of sync with the native services.
             */
            IAStorUtil.StorageAction.BaseAction action =
                new IAStorUtil.StorageAction.SystemRefreshPartitionInfo();
            // The refresh runs on every menu load, even when no page was selected.
            IAStorUIHelper.UIHelper.TheHelper.ApplyAction(ref action);
        }


        /// <summary>
        /// Callback for when the user moves to another page.
        /// </summary>
        /// <param name="sender">object sourcing the event</param>
        /// <param name="e">event arguments</param>
        private void SelectedPageContent_Navigating(object sender,
                                                    NavigatingCancelEventArgs e)
        {
            if (e != null)
            {
                if (e.Uri != null)
                {
                    string uri = e.Uri.ToString();
                    if (uri != null)
                    {
                        foreach (MainMenuItem item in MainMenu.Items)
                        {
                            // The match is a substring test against each item's PageSource, so one
                            // URI can match, and select, more than one menu item.
                            if (item.PageSource.Contains(uri))
                            {
                                // The Create page opens only after the Create menu command has set
                                // CreatePageOk; any other navigation to it is cancelled.
                                if (e.Uri.ToString() == "Pages/Create.xaml")
                                {
                                    if (!CreatePageOk)
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                                // If the current page refuses to be left, canChangePage cancels
                                // the navigation and the menu selection stays as it was.
                                if (canChangePage(e))
                                {
                                    // get rid of any others
                                    IntelVisualDesign.MainMenuHelpers.
                                        UnselectAllMenuItems(MainMenu);
                                    item.IsCurrent = true; // select this one
                                    SelectedPageContent.Focus();
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Many pages, e.g. Indicate lights, configuration, and alerts, are
        /// in a state where it is better not to let the user wander away,
        /// especially without making some final essential moves.
        /// </summary>
        /// <param name="e">cancellable event arguments</param>
        /// <returns>whether moving is allowed</returns>
        private bool canChangePage(System.ComponentModel.CancelEventArgs e)
        {
            IAStorHSBSDashboardUI.Pages.BasePage basePage =
                SelectedPageContent.Content as
                    IAStorHSBSDashboardUI.Pages.BasePage;
            if (basePage != null)
            {
                if (!basePage.CanChangePage())
                {
                    // Cancelling here stops the frame from navigating, not just the menu update.
                    e.Cancel = true;
                    return false;
                }
            }
            return true;
        }


        private void MenuItem_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command stays enabled by default when the parameter names no menu item.
            e.CanExecute = true;
            IntelVisualDesign.BaseMenuItem bmi = IntelVisualDesign.MainMenuHelpers.GetMenuItemFromName(MainMenu, e.Parameter as string);
            if (bmi != null)
            {
                System.Windows.Controls.MenuItem mi = MainMenu.ItemContainerGenerator.ContainerFromItem(bmi) as System.Windows.Controls.MenuItem;
                // A menu item whose container has not been generated yet counts as invisible, so
                // its command is disabled.
                if (mi != null && mi.IsVisible)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
        }


        /// <summary>
        /// Invokes when a menu item is clicked
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void MenuItem_Click(object sender,
                                    ExecutedRoutedEventArgs e)
        {
            // Every menu command clears any pending submenu target.
            this.SubmenuItem = null;

            string selectedTag = e.Parameter as string;
            if (!string.IsNullOrEmpty(selectedTag))
            {
                // Help opens the help window rather than a page, so the menu selection is left
                // unchanged.
                if (selectedTag == "Help")
                {
                    LaunchHelp(null);
                    return;
                }
                else if (selectedTag == "Create")
                {
                    // This flag is never reset here, so after one Create click, later navigations
                    // to the Create page are also allowed.
                    CreatePageOk = true;
                }
                IntelVisualDesign.MainMenuHelpers.
                    SelectMenuItem(MainMenu,
                                   SelectedPageContent,
                                   selectedTag);
            }
        }


        [SuppressMessage("Microsoft.Security",
                         "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
                         Justification = "Reviewed.")]
        public static void LaunchHelp(string location)
        {
            // Only one help window exists at a time; later calls reuse it instead of opening
            // another.
            if (helpWindow == null)
            {
                helpWindow = new IAStorHelp.HelpWindow(
                    IAStorUIHelper.UIHelper.TheHelper, location);
                helpWindow.Closed += new EventHandler(helpWindow_Closed);
                helpWindow.Show();
            }
            else
            {
                // A null or empty location keeps the current help topic and only brings the window
                // to the front.
                if (!string.IsNullOrEmpty(location))
                {
                    helpWindow.SetContext(location);
                }
                helpWindow.Activate();
            }
        }


        static void helpWindow_Closed(object sender, EventArgs e)
        {
            if (helpWindow != null)
            {
                // Clearing the static field lets the next LaunchHelp call create a new window once
                // the old one has closed.
                helpWindow.Closed -= new EventHandler(helpWindow_Closed);
                helpWindow = null;
            }
        }


        /// <summary>
        /// Allow the dashboard UI to access selectively the functionality of
        /// SetForegroundWindow from the user32.dll.
        /// </summary>
        /// <param name="hWnd">Handle to the window</param>
        /// <returns>Whether the window has switched existing foreground</returns>
        [SuppressMessage("Microsoft.Design",
                         "CA1060:MovePInvokesToNativeMethodsClass")]
        [SuppressMessage("Microsoft.Interoperability",
                         "CA1401:PInvokesShouldNotBeVisible")]
        [DllImport("User32.dll")]
        public static extern int SetForegroundWindow(int hWnd);


        /// <summary>
        /// Allow the dashboard UI to access selectively the functionality of
        /// FindWindow from the user32.dll.
        /// </summary>
        /// <param name="lpClassName">window class name</param>
        /// <param name="lpWindowName">window name string</param>
        /// <returns>Handle to the matching window, or zero if none is found</returns>
        [SuppressMessage("Microsoft.Design",
                         "CA1060:MovePInvokesToNativeMethodsClass")]
        [SuppressMessage("Microsoft.Interoperability",
                         "CA1401:PInvokesShouldNotBeVisible")]
        [SuppressMessage("Microsoft.Portability",
                         "CA1901:PInvokeDeclarationsShouldBePortable",
                         MessageId = "return")]
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int FindWindow(string lpClassName, string lpWindowName);


        public string SubmenuItem { get; set; }

        public IAStorUIHelper.UIHelper Helper { get; private set; }

        public bool CreatePageOk
        {
            get { return createPageOk; }
            set { createPageOk = value; }
        }

        private const int serviceStartTimeout = 30;
        private string preferenceFile = "MainWindowSettings.xml";
        private bool createPageOk = false;
    }
}
