/*
 * Chooses the data template for a volume item. Recovery volumes get RecoveryVolumeTemplate;
 * everything else, including null, gets VolumeTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using IAStorUIHelper;

namespace IAStorHSBSDashboardUI.Templates
{
    public class StatusVolumeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string strResource = "VolumeTemplate";//key for the volume template resources
            if (item != null)
            {
                if (item is UIRecoveryVolumeTable)
                {
                    strResource = "RecoveryVolumeTemplate";
                }
            }

            // The container is cast to FrameworkElement, and the key is looked up through its
            // resource chain.
            return (DataTemplate)((System.Windows.FrameworkElement)(container)).FindResource(strResource);
        }
    }
}
