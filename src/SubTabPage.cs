/*
 * A dashboard sub-tab page registered under a fixed GUID with title and description text. Its
 * content is an IAStorUIControlHost created through ControlRendererPageContent.Create.
 */
using System;
using Microsoft.WindowsServerSolutions.Administration.ObjectModel;
using IAStorHSBSDashboardUI.L10N;

namespace IAStorHSBSDashboardUI
{
    public class SubTabPage : ControlRendererPage
    {
        public SubTabPage()
            : base(new Guid("628e0884-4375-4520-aa5c-a3c463006857"), "Intel® Rapid Storage Technology", "Intel® Rapid Storage Technology Description")
        {

        }

        protected override ControlRendererPageContent CreateContent()
        {
            return ControlRendererPageContent.Create(new IAStorUIControlHost());
        }
    }
}
