using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace IAStorHSBSDashboardUI.Pages.Dialogs
{
    /// <summary>
    /// A message popup: a title, an optional subtitle, lines of text with an icon each, a Help
    /// button and one of the predefined sets of answer buttons.
    /// </summary>
    public partial class SimplePopup : BasePopup
    {
        #region Data members

        private readonly string helpTopic;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a popup showing the buttons of the given set.
        /// </summary>
        /// <param name="title">The window title</param>
        /// <param name="subtitle">The question or summary above the content; null hides it</param>
        /// <param name="helpTopic">The help topic the Help button opens</param>
        /// <param name="buttons">The set of answer buttons to show</param>
        public SimplePopup(string title, string subtitle, string helpTopic, SimplePopupButton buttons)
        {
            InitializeComponent();
            this.helpTopic = helpTopic;
            Title = title;
            SubtitleText.Text = subtitle;
            if (string.IsNullOrEmpty(subtitle))
            {
                SubtitleText.Visibility = Visibility.Collapsed;
            }

            // Result starts as the answer that does not confirm anything, so closing the window
            // by its title bar never counts as Yes or OK where there is another choice.
            switch (buttons)
            {
                case SimplePopupButton.OkCancel:
                    OkButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    Result = SimplePopupResult.Cancel;
                    break;
                case SimplePopupButton.YesNo:
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    Result = SimplePopupResult.No;
                    break;
                case SimplePopupButton.YesNoCancel:
                    YesButton.Visibility = Visibility.Visible;
                    NoButton.Visibility = Visibility.Visible;
                    CancelButton.Visibility = Visibility.Visible;
                    Result = SimplePopupResult.Cancel;
                    break;
                case SimplePopupButton.Close:
                    CloseButton.Visibility = Visibility.Visible;
                    Result = SimplePopupResult.Close;
                    break;
                default:
                    OkButton.Visibility = Visibility.Visible;
                    Result = SimplePopupResult.Ok;
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The button the user pressed.
        /// </summary>
        public SimplePopupResult Result { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a line of text below the subtitle, preceded by the system icon of its kind.
        /// </summary>
        public void AddContentItem(SimplePopupIcon icon, string text)
        {
            System.Drawing.Icon systemIcon = null;
            switch (icon)
            {
                case SimplePopupIcon.Info:
                    systemIcon = System.Drawing.SystemIcons.Information;
                    break;
                case SimplePopupIcon.Warning:
                    systemIcon = System.Drawing.SystemIcons.Warning;
                    break;
                case SimplePopupIcon.Error:
                    systemIcon = System.Drawing.SystemIcons.Error;
                    break;
            }

            DockPanel item = new DockPanel();
            item.Margin = new Thickness(0, 0, 0, 5);
            if (systemIcon != null)
            {
                Image image = new Image();
                image.Width = 16;
                image.Height = 16;
                image.Margin = new Thickness(0, 0, 5, 0);
                image.VerticalAlignment = VerticalAlignment.Top;
                image.Source = Imaging.CreateBitmapSourceFromHIcon(systemIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                item.Children.Add(image);
            }

            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.TextWrapping = TextWrapping.Wrap;
            item.Children.Add(textBlock);
            ContentItems.Children.Add(item);
        }

        #endregion

        #region Event Handlers

        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            IAStorUIControl.LaunchHelp(helpTopic);
        }

        /// <summary>
        /// Each answer button carries its result in its Tag.
        /// </summary>
        private void ResultButton_Click(object sender, RoutedEventArgs e)
        {
            Result = (SimplePopupResult)((Button)sender).Tag;
            Close();
        }

        #endregion
    }
}
