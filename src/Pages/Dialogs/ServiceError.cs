using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

using IAStorUtil.Remoting;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// A message dialog informing the user of service connection errors.
    /// </summary>
    [SuppressMessage("Microsoft.Design",
                     "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class ServiceError : IntelVisualDesign.BaseWindow
    {
        /// <summary>
        /// Constructor.
        /// Initialize the GUI.
        /// </summary>
        public ServiceError()
        {
            InitializeComponent();

            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            this.timer = new DispatcherTimer();
            // The interval is whole seconds, so the service is pinged every 2 seconds while the
            // dialog is open.
            this.timer.Interval = new TimeSpan(0, 0, timerInterval);
            // Polling stays off until the window has loaded, so no tick can set DialogResult
            // before ShowDialog is running.
            this.timer.IsEnabled = false;
            this.timer.Tick += new EventHandler(this.timer_Tick);
        }


        /// <summary>
        /// Callback for when the window is loaded.
        /// </summary>
        /// <param name="sender">object sourcing the event</param>
        /// <param name="e">event arguments</param>
        private void Window_Loaded(object sender,
                                   RoutedEventArgs e)
        {
            this.timer.IsEnabled = true;
        }


        /// <summary>
        /// Callback for when the window is closed, by a button or by the system close command.
        /// </summary>
        /// <param name="sender">object sourcing the event</param>
        /// <param name="e">event arguments</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // A closed window must not be pinged for, nor have its DialogResult set by a tick.
            this.timer.IsEnabled = false;
        }


        /// <summary>
        /// Callback for when the timer ticks.
        /// </summary>
        /// <param name="sender">object sourcing the event</param>
        /// <param name="e">event arguments</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Setting DialogResult to true closes the modal dialog and makes ShowDialog return
            // true, which the caller reads as the service being back.
            if (ServiceConnection.Ping())
            {
                // The timer is stopped first so a later tick cannot set DialogResult on a window
                // that has already closed.
                this.timer.IsEnabled = false;
                this.DialogResult = true;
            }
        }


        /// <summary>
        /// Callback for the Close Button Click.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // False tells the caller the user gave up waiting, and the caller then cancels its own
            // work.
            this.DialogResult = false;
            // The timer is stopped so no Ping runs after the dialog is dismissed.
            this.timer.IsEnabled = false;
            this.Close();
        }


        /// <summary>
        /// Callback for HelpButton.Click event.
        /// </summary>
        /// <param name="sender">Button that sourced the event</param>
        /// <param name="e">event data</param>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpLink);
        }


        private const int timerInterval = 2;
        private const string helpLink = "TroubleshootSoftwareErrors";
        private DispatcherTimer timer = null;
    }
}
