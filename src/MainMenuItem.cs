/*
 * A menu item whose visibility comes from its ShowMenu setting combined with the shared UI
 * helper's volume-creation and NV-caching capabilities. It listens to the helper's property
 * changes and raises MenuVisible again, so bindings read the new value.
 */
using IAStorUtil;
using IAStorUIHelper;
using System.ComponentModel;
using IntelVisualDesign;

namespace IAStorHSBSDashboardUI
{
    public class MainMenuItem : BaseMenuItem
    {
        public MainMenuItem()
        {
            // The subscription is made only at runtime, so the designer never attaches to the
            // shared helper.
            if (!DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
            {
                UIHelper.TheHelper.PropertyChanged += new PropertyChangedEventHandler(TheHelper_PropertyChanged);
            }
        }

        public override bool MenuVisible
        {
            get
            {
                bool visible = false;
                // In design mode, or for any ShowMenu value other than the three handled cases,
                // the item stays hidden.
                if (!DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                {
                    switch (ShowMenu)
                    {
                        case (MenuVisibilityType.True):
                            {
                                visible = true;
                                break;
                            }
                        // Create shows the item only while the helper reports that a volume can be
                        // created. Accelerate does the same for NV caching support.
                        case (MenuVisibilityType.Create):
                            {
                                if (UIHelper.TheHelper.CanCreateVolume)
                                {
                                    visible = true;
                                }
                                break;
                            }
                        case (MenuVisibilityType.Accelerate):
                            {
                                if (UIHelper.TheHelper.CanSupportNVCaching)
                                {
                                    visible = true;
                                }
                                break;
                            }
                    }

                }

                return visible;
            }
        }

        public MenuVisibilityType ShowMenu
        {
            get;
            set;
        }

        #region EventHandlers
        private void TheHelper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the two capabilities read by MenuVisible cause a new notification; other helper
            // changes are ignored.
            if (e.PropertyName == "CanCreateVolume" ||
                e.PropertyName == "CanSupportNVCaching")
            {
                OnPropertyChanged("MenuVisible");
            }
        }
        #endregion
    }
}
