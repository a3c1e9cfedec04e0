#define CODE_ANALYSIS

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using IAStorUIHelper;
using IAStorUtil.StorageAction;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : BasePopup, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Created only when the window loads, so it stays null if the dialog never displays.
        /// </summary>
        private BackgroundWorker mWorker = null;
        private BaseAction mAction;
        private bool mDisposed = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the ProgressDialog class.
        /// </summary>
        private ProgressDialog()
            : base()
        {
            // The constructor is private; callers must use the static ShowDialog so the action is
            // set before loading.
            this.InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This will display a progress dialog with a given message and perform some action.
        /// </summary>
        /// <param name="userMessage">The message to show the user when the dialog is displayed.</param>
        /// <param name="action">The action to perform once the dialog is displayed.</param>
        public static bool ShowDialog(string userMessage, BaseAction action)
        {
            // The message and action are assigned before ShowDialog, because loading starts the
            // work at once.
            ProgressDialog dialog = new ProgressDialog();
            dialog.init(userMessage);
            dialog.mAction = action;
            // Returns the worker's result: true or false from the action, or null if the dialog
            // closes otherwise.
            return dialog.ShowDialog();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implements the dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The private worker method for showing the dialog.
        /// </summary>
        /// <param name="userMessage">The message to show the user when the dialog is displayed.</param>
        private void init(string userMessage)
        {
            // A null or empty message keeps the text defined in XAML.
            if (!(String.IsNullOrEmpty(userMessage)))
            {
                UserMessage.Text = userMessage;
            }
        }

        /// <summary>
        /// Called when this window is loaded; automatically starts the work
        /// </summary>
        /// <param name="sender">The object that raised this event</param>
        /// <param name="e">Any arguments passed on to this function</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //start the background worker
            mWorker = new BackgroundWorker();
            // Handlers are attached before RunWorkerAsync so completion cannot be missed.
            mWorker.DoWork += new DoWorkEventHandler(mWorker_DoWork);
            mWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(mWorker_RunWorkerCompleted);
            // The action runs off the UI thread so the dialog stays responsive while the modal
            // loop waits.
            mWorker.RunWorkerAsync();
        }

        /// <summary>
        /// When this event is fired it means the work is complete, so close shop.
        /// </summary>
        /// <param name="sender">The object that raised this event</param>
        /// <param name="e">Any arguments passed on to this function</param>
        private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread; setting DialogResult closes the modal dialog. If DoWork
            // threw, reading Result throws instead.
            DialogResult = (bool?)e.Result;
        }

        /// <summary>
        /// This is the worker thread; it does the actual work.
        /// </summary>
        /// <param name="sender">The object that raised this event</param>
        /// <param name="e">Any arguments passed on to this function</param>
        private void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The result is boxed as an object and unboxed to bool? on completion.
            e.Result = UIHelper.TheHelper.ApplyRescanAction(ref mAction); 
        }

        /// <summary>
        /// This will allow items to be draggable.
        /// </summary>
        /// <param name="sender">The object calling this method.</param>
        /// <param name="e">Any arguments passed in.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void BasePopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is valid only while the left button is down, which this event guarantees.
            DragMove();
        }

        /// <summary>
        /// This will implement the dispose pattern to clean up for garbage collection.
        /// </summary>
        /// <param name="disposing">Indicates whether to 'really' dispose or simply destroy.</param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless.
            if (!mDisposed)
            {
                // The worker is a managed object, so it is touched only on an explicit Dispose,
                // not from the finalizer.
                if (disposing)
                {
                    if (mWorker != null)
                    {
                        mWorker.Dispose();
                    }
                }
            }

            mDisposed = true;
        }

        /// <summary>
        /// This will free the unmanaged code from tying up uncoolected memory and will clean up the resources.
        /// </summary>
        ~ProgressDialog()
        {
            // Passing false keeps the finalizer from touching other managed objects that may
            // already be finalized.
            Dispose(false);
        }
        #endregion
    }
}
