using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IAStorHSBSDashboardUI.Commands
{
    /// <summary>
    /// Holds only static routed commands, so it is sealed with a private constructor.
    /// </summary>
    public sealed class HelpCommands
    {
        private HelpCommands()
        {
        }

        /// <summary>
        /// A single shared instance lets every help link and button route to the same bindings.
        /// </summary>
        private static RoutedCommand helpClickCmd = new RoutedCommand();

        /// <summary>
        /// Called when someone clicks the help button to launch the help file
        /// </summary>
        public static RoutedCommand HelpClickCmd
        {
            get
            {
                return helpClickCmd;
            }
        }
    }
}
