using System;
using System.Windows;
using System.Windows.Controls;
using IAStorUtil;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Pages
{
    /// <summary>
    /// The preferences page displays a sub menu of preference pages beside the selected page.
    /// </summary> 
    public partial class Preferences : BasePage
  {
    /// <summary>
    /// Set when a navigation was cancelled. It tells SubMenu_SelectionChanged that the list
    /// selection must be moved back to match the page still shown in the frame.
    /// </summary>
    bool waitForSubMenu;

    /// <summary>
    /// Initialize the Preferences Page.  Hide the email notifications submenu if email
    /// is not currently supported.
    /// </summary> 
    public Preferences()
    {
      InitializeComponent();

      if (UIHelper.TheHelper.SysData.EmailNotificationSupport == false)
      {
        // Hides the item named "Email". Stops after the first match, so only one such item is
        // expected.
        foreach (SubmenuItem item in this.SubMenu.Items)
        {
          if (item.Name == "Email")
          {
            item.ShowMenu = SubmenuVisibilityType.False;
            break;
          }
        }
      }
    }

    /// <summary>
    /// Determine if can navigate to a different page.
    /// </summary>
    /// <returns>True ok to close this page, False can't close this page</returns>
    public override bool CanChangePage()
    {
      // A frame holding something that is not a BasePage never blocks navigation.
      BasePage staticContent = SelectedItemContent.Content as BasePage;
      return ((staticContent == null) || staticContent.CanChangePage());
    }

    /// <summary>
    /// Check if can navigate to another page and abort navigation if not
    /// </summary>
    /// <param name="sender">Not Used</param>
    /// <param name="e">Navigate abort argument</param>
    /// <remarks> when awaiting change page then set "waitForSubMenu" boolean</remarks> 
    private void SelectedItemContent_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
    {
      if (!CanChangePage())
      {
        //Abort the navigation
        e.Cancel = true;
        waitForSubMenu = true;
      }
    }

    /// <summary>
    /// Presents the listed user interface to the user.  Sync the left column interface with this interface.
    /// </summary>
    private void SyncListAndFrame()
    {
      SubmenuItem item = this.SubMenu.SelectedItem as SubmenuItem;
      if ((item != null) && (this.SelectedItemContent != null))
      {
        // Source is read without a null check. The item's PageSource is matched as a substring of
        // the frame's URI rather than compared for equality.
        string source = this.SelectedItemContent.Source.ToString();
        // Cleared before the selection is changed here, so the SelectionChanged this causes does
        // not sync again.
        waitForSubMenu = false;
        if (!source.Contains(item.PageSource))
        {
          foreach (SubmenuItem item2 in (this.SubMenu).Items)
          {
            if (source.Contains(item2.PageSource))
            {
              this.SubMenu.SelectedItem = item2;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Once loaded.  Select the first valid page to present.  If there is at most one interface hide the navigation.
    /// </summary>
    /// <param name="sender">Not Used</param>
    /// <param name="e">Not Used</param>
    private void SubMenu_Loaded(object sender, RoutedEventArgs e)
    {
      int count = 0;
      foreach (SubmenuItem item in (this.SubMenu).Items)
      {
        // Containers exist only once generated. Items without a container, or not Visible, are not
        // counted and cannot be selected.
        ListViewItem lvi = (this.SubMenu).ItemContainerGenerator.ContainerFromItem(item) as ListViewItem;

        if ((lvi != null) && (lvi.Visibility == Visibility.Visible))
        {
          count++;
          if (count == 1)  // select the first item in the list
          {
            lvi.IsSelected = true;
          }
        }
      }

      // If there is at most one valid item, Hide the submenu and set the selected item to the left most column
      if (count <= 1)
      {
        // With zero or one visible item the menu, splitter and border are collapsed. The content
        // border then spans all three columns starting at column 0.
        this.Splitter.Visibility = Visibility.Collapsed;
        this.SubMenu.Visibility = Visibility.Collapsed;
        this.SubMenuBorder.Visibility = Visibility.Collapsed;
        Grid.SetColumn(this.SelectedItemBorder, 0);
        Grid.SetColumnSpan(this.SelectedItemBorder, 3);
      }
    }

    /// <summary>
    /// Once user interface changed verify can changed the current user interface.
    /// </summary>
    /// <param name="sender">Not Used</param>
    /// <param name="e">Not Used</param>
    private void SubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (waitForSubMenu)
      {
        // The Navigating handler is detached while the list is resynced, so moving the selection
        // back does not re-run CanChangePage and cancel again. It is always reattached afterwards.
        SelectedItemContent.Navigating -= new System.Windows.Navigation.NavigatingCancelEventHandler(SelectedItemContent_Navigating);
        SyncListAndFrame();
        SelectedItemContent.Navigating += new System.Windows.Navigation.NavigatingCancelEventHandler(SelectedItemContent_Navigating);
      }
    }
  }
}
