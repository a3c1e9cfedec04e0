using System;
using System.Collections;
using System.Windows.Forms;
using IAStorHSBSDashboardUI;
using Microsoft.WindowsServerSolutions.Administration.ObjectModel;

namespace DashboardHost
{
    /// <summary>
    /// Does the Dashboard's part for the add-in, and no more: it loads the add-in's tab and shows
    /// its page in a window titled with the tab's name.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            PageProvider provider = new TopLevelTabPageProvider();
            Form form = new Form();
            form.Text = provider.Name;
            form.Icon = provider.Image;
            form.Width = 1024;
            form.Height = 768;
            foreach (object page in (IEnumerable)provider.Pages)
            {
                Control content = ((ControlRendererPage)page).GetContent().Control;
                content.Dock = DockStyle.Fill;
                form.Controls.Add(content);
            }
            Application.Run(form);
        }
    }
}
