// Stand-in for the IntelVisualDesign library: the base controls and windows, and the menu helpers
// that the add-in's main menu and submenus use.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IntelVisualDesign
{
    /// <summary>
    /// A user control that redraws itself when the system's high contrast setting changes.
    /// </summary>
    public class BaseUserControl : UserControl
    {
        public BaseUserControl()
        {
            SystemParameters.StaticPropertyChanged += SystemParameters_StaticPropertyChanged;
        }

        /// <summary>
        /// Stops watching the high contrast setting, so an unloaded control is not kept alive by it.
        /// </summary>
        protected void RemoveHighContractCheck()
        {
            SystemParameters.StaticPropertyChanged -= SystemParameters_StaticPropertyChanged;
        }

        private void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HighContrast")
            {
                InvalidateVisual();
            }
        }
    }

    public class BaseWindow : Window
    {
    }

    /// <summary>
    /// An item of a menu: its name, its display text and the page it opens.
    /// </summary>
    public class BaseMenuItem : INotifyPropertyChanged
    {
        private bool isCurrent;

        public string Name { get; set; }
        public string Text { get; set; }
        public string PageSource { get; set; }

        public bool IsCurrent
        {
            get { return isCurrent; }
            set
            {
                isCurrent = value;
                OnPropertyChanged("IsCurrent");
            }
        }

        public virtual bool MenuVisible
        {
            get { return true; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override string ToString()
        {
            return Text ?? Name;
        }
    }

    public static class MainMenuHelpers
    {
        /// <summary>
        /// Navigates the frame to the named item's page, or to the first visible item's page when
        /// name is null, and marks the item current when the navigation goes ahead.
        /// </summary>
        public static void SelectMenuItem(ItemsControl menu, Frame frame, string name)
        {
            BaseMenuItem item = name == null
                ? menu.Items.OfType<BaseMenuItem>().FirstOrDefault(i => i.MenuVisible)
                : GetMenuItemFromName(menu, name);
            if (item != null && frame.Navigate(new Uri(item.PageSource, UriKind.RelativeOrAbsolute)))
            {
                UnselectAllMenuItems(menu);
                item.IsCurrent = true;
            }
        }

        public static void UnselectAllMenuItems(ItemsControl menu)
        {
            foreach (BaseMenuItem item in menu.Items.OfType<BaseMenuItem>())
            {
                item.IsCurrent = false;
            }
        }

        /// <summary>
        /// The item with the given name, or null.
        /// </summary>
        public static BaseMenuItem GetMenuItemFromName(ItemsControl menu, string name)
        {
            return menu.Items.OfType<BaseMenuItem>().FirstOrDefault(i => name != null && i.Name == name);
        }
    }

    public static class ItemsControlHelpers
    {
        /// <summary>
        /// The first element below the visual, in depth-first order, with the given name, or null.
        /// </summary>
        public static FrameworkElement FindChildByName(Visual visual, string name)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
                FrameworkElement element = child as FrameworkElement;
                if (element != null && element.Name == name)
                {
                    return element;
                }
                FrameworkElement found = child == null ? null : FindChildByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
