/*
 * Holds one shared routed command for rescan clicks; the private constructor keeps the class from
 * being instantiated.
 */
using System.Windows.Input;

namespace IAStorHSBSDashboardUI.Commands
{
    public sealed class RescanCommands
    {

        private RescanCommands()
        {
        }

        static RoutedCommand rescanClickCmd = new RoutedCommand();
        public static RoutedCommand RescanClickCmd
        {
            get
            {
                return rescanClickCmd;
            }
        }

    }
}
