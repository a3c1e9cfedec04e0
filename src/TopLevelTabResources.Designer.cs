using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace IAStorHSBSDashboardUI
{
  /// <summary>
  /// Strongly typed resource class for the top level tab images.
  /// </summary>
  [System.Diagnostics.DebuggerNonUserCode]
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  internal class TopLevelTabResources
  {
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal TopLevelTabResources()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          ResourceManager temp = new ResourceManager("IAStorHSBSDashboardUI.TopLevelTabResources", typeof(TopLevelTabResources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    internal static Icon app
    {
      get
      {
        object obj = ResourceManager.GetObject("app", resourceCulture);
        return (Icon)obj;
      }
    }

    internal static Icon GenericIcon
    {
      get
      {
        object obj = ResourceManager.GetObject("GenericIcon", resourceCulture);
        return (Icon)obj;
      }
    }
  }
}
