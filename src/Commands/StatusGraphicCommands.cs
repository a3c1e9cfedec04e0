/*
 * Holds a single shared RoutedCommand for item clicks. The private constructor prevents instances,
 * so bindings reach it through the static ItemClickCmd property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IAStorHSBSDashboardUI.Commands
{
  public sealed class StatusGraphicCommands
  {
    private StatusGraphicCommands() { }

    // Create the item click command.
    static RoutedCommand itemClickCmd = new RoutedCommand();
    public static RoutedCommand ItemClickCmd
    {
      get { return itemClickCmd; }
    }
  }
}
