using System;
using System.Drawing;
using System.Windows;
using Microsoft.WindowsServerSolutions.Administration.ObjectModel;
using IAStorHSBSDashboardUI.Actions;
using System.Diagnostics;

namespace IAStorHSBSDashboardUI
{
    /// <summary>
    /// Class to serve the Top Level Intel(R) Rapid Storage Technology tab and page. The images
    /// and app Icons are in this class.  This class may be used for information that applies to all Intel(R) Rapid Storage Technology
    /// timeline sub-pages.
    /// </summary>
    [ContainsCustomControl]
  public class TopLevelTabPageProvider : PageProvider
  {
    /// <summary>
    /// The GUID identifies this tab to the Dashboard, so changing it makes the console treat this
    /// as a different tab.
    /// </summary>
    public TopLevelTabPageProvider()

      // Launch GUID https://msdn.microsoft.com/library/dd238128.aspx
    : base(new Guid("bfc0a98f-13c2-4aef-add3-0841d3885132"),
           "Intel(R) Rapid Storage Technology",   // tab name
           "Intel(R) Rapid Storage Technology")    // page name
    {
        // The event source is set before the first log call so that every message from this add-in
        // is logged under the dashboard source.
        Intel.RST.HSBS.Common.EventLogger.Instance.SetCurrentEventSource(Intel.RST.HSBS.Common.EventLogger.EventSource.IaStorDashboardApp);
        Intel.RST.HSBS.Common.EventLogger.Instance.LogEventMessage("TopLevelTabPageProvider Constructor Called", EventLogEntryType.Information, 100);
        
    }

    protected override Icon CreateImage()
    {
      return TopLevelTabResources.app;
    }

    /// <summary>
    /// Create a new page when the top level page is launch.
    /// </summary>
    /// <returns>Array of objects or null if exception occurs</returns>
    protected override Object CreatePages()
    {
      // Stays null unless the page is built. A failure is logged and null is returned, so the
      // console gets no pages instead of an exception.
      Object[] pages = null;

      try
      {
          Intel.RST.HSBS.Common.EventLogger.Instance.LogEventMessage("TopLevelTabPageProvider CreatePages() Called", EventLogEntryType.Information, 200);
          pages = new Object[] { new SubTabPage() };

          return pages;
       }
      catch (Exception ex)
      {
          Intel.RST.HSBS.Common.EventLogger.Instance.LogException(ex, 300);
          return pages;
      }
    }
  }
}
