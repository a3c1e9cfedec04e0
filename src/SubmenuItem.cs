/*
 * A menu item whose visibility follows its ShowMenu setting and capability flags on
 * UIHelper.TheHelper. It listens to the helper's PropertyChanged event and re-raises MenuVisible
 * when one of the three flags it reads changes.
 */
using System.ComponentModel;
using IntelVisualDesign;
using IAStorUIHelper;
using System.Windows;
using IAStorUtil.StorageAction;

namespace IAStorHSBSDashboardUI
{
    /// <summary>
    /// Adjust menu visibility to take into account feature support at the OS level
    /// </summary>
    public class SubmenuItem : BaseMenuItem
    {
        public SubmenuItem()
        {
            // A fresh DependencyObject carries the default of the design-mode property, so the
            // designer never subscribes to the live helper.
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                UIHelper.TheHelper.PropertyChanged += this.TheHelper_PropertyChanged;
            }
        }

        public override bool MenuVisible
        {
            get
            {
                bool retValue = false;

                // In design mode, and for any ShowMenu value not matched below, MenuVisible stays
                // false. True always shows the item, and the other cases depend on one helper flag
                // each.
                if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    switch (this.ShowMenu)
                    {
                        case SubmenuVisibilityType.True:
                            retValue = true;
                            break;

                        case SubmenuVisibilityType.Email:
                            if (UIHelper.TheHelper.CanChangeEmailSettings)
                            {
                                retValue = true;
                            }
                            break;

                        case SubmenuVisibilityType.AccelerateMemory:
                            if (UIHelper.TheHelper.CanTuneVolumeCacheSize)
                            {
                                retValue = true;
                            }
                            break;

                        case SubmenuVisibilityType.AccelerateNVCache:
                            if (UIHelper.TheHelper.CanSupportNVCaching)
                            {
                                retValue = true;
                            }
                            break;

                    }

                }

                return retValue;
            }
        }

        public SubmenuVisibilityType ShowMenu
        {
            get; set;
        }

        private void TheHelper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // string.Compare is case-sensitive, so property names must match exactly.
            if ((string.Compare(e.PropertyName, "CanChangeEmailSettings") == 0) ||
                (string.Compare(e.PropertyName, "CanTuneVolumeCacheSize") == 0) ||
                (string.Compare(e.PropertyName, "CanSupportNVCaching") == 0))
            {
                this.OnPropertyChanged("MenuVisible");
            }
        }
    }
}
