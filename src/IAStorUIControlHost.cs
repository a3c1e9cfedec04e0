using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace IAStorHSBSDashboardUI
{
    /// <summary>
    /// The Windows Forms control that the Dashboard shows: it hosts the WPF IAStorUIControl.
    /// </summary>
    public class IAStorUIControlHost : ElementHost
    {
        public IAStorUIControlHost()
        {
            Dock = DockStyle.Fill;
            Child = new IAStorUIControl();
        }
    }
}
