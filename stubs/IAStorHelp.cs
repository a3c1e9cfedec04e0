// Stand-in for the IAStorHelp library. The help files cannot be had, so the help window shows
// the name of the topic it is asked for.
using System.Windows;
using System.Windows.Controls;

namespace IAStorHelp
{
    public class HelpWindow : Window
    {
        private readonly TextBlock topicText = new TextBlock { Margin = new Thickness(12), TextWrapping = TextWrapping.Wrap };

        /// <param name="helper">the storage helper, for topics that describe the system</param>
        /// <param name="topic">the topic to show; null for the contents</param>
        public HelpWindow(object helper, string topic)
        {
            Title = "Help";
            Width = 480;
            Height = 360;
            Content = topicText;
            SetContext(topic);
        }

        /// <summary>
        /// Shows another topic.
        /// </summary>
        public void SetContext(string topic)
        {
            topicText.Text = "Help topic: " + (string.IsNullOrEmpty(topic) ? "Contents" : topic);
        }
    }
}
