/*
 * Exposes one shared RoutedCommand through a static property. The private constructor prevents
 * creating instances of the holder class.
 */
using System.Windows;
using System.Windows.Input;

namespace IAStorHSBSDashboardUI.Commands
{
    public sealed class PinningSizeChangeCommand
    {
        private static RoutedCommand sizeChangeClick = new RoutedCommand();

        public static RoutedCommand SizeChangeClick
        {
            get { return sizeChangeClick; }
        }

        private PinningSizeChangeCommand() { }
    }
}
