using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace IAStorHSBSDashboardUI.L10N
{
  /// <summary>
  /// Strongly typed resource class for the user interface texts.
  /// </summary>
  [System.Diagnostics.DebuggerNonUserCode]
  [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  internal class IAStorUI
  {
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal IAStorUI()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          ResourceManager temp = new ResourceManager("IAStorHSBSDashboardUI.L10N.IAStorUI", typeof(IAStorUI).Assembly);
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

    internal static string U_1_0_1
    {
      get
      {
        return ResourceManager.GetString("U_1_0_1", resourceCulture);
      }
    }

    internal static string U_1_0_8
    {
      get
      {
        return ResourceManager.GetString("U_1_0_8", resourceCulture);
      }
    }

    internal static string U_1_0_9
    {
      get
      {
        return ResourceManager.GetString("U_1_0_9", resourceCulture);
      }
    }

    internal static string U_1_0_10
    {
      get
      {
        return ResourceManager.GetString("U_1_0_10", resourceCulture);
      }
    }

    internal static string U_1_0_11
    {
      get
      {
        return ResourceManager.GetString("U_1_0_11", resourceCulture);
      }
    }

    internal static string U_1_0_12
    {
      get
      {
        return ResourceManager.GetString("U_1_0_12", resourceCulture);
      }
    }

    internal static string U_1_0_86
    {
      get
      {
        return ResourceManager.GetString("U_1_0_86", resourceCulture);
      }
    }

    internal static string U_1_0_87
    {
      get
      {
        return ResourceManager.GetString("U_1_0_87", resourceCulture);
      }
    }

    internal static string U_1_0_88
    {
      get
      {
        return ResourceManager.GetString("U_1_0_88", resourceCulture);
      }
    }

    internal static string U_1_0_96
    {
      get
      {
        return ResourceManager.GetString("U_1_0_96", resourceCulture);
      }
    }

    internal static string U_1_0_100
    {
      get
      {
        return ResourceManager.GetString("U_1_0_100", resourceCulture);
      }
    }

    internal static string U_1_0_101
    {
      get
      {
        return ResourceManager.GetString("U_1_0_101", resourceCulture);
      }
    }

    internal static string U_1_0_102
    {
      get
      {
        return ResourceManager.GetString("U_1_0_102", resourceCulture);
      }
    }

    internal static string U_1_0_116
    {
      get
      {
        return ResourceManager.GetString("U_1_0_116", resourceCulture);
      }
    }

    internal static string U_1_0_117
    {
      get
      {
        return ResourceManager.GetString("U_1_0_117", resourceCulture);
      }
    }

    internal static string U_1_0_119
    {
      get
      {
        return ResourceManager.GetString("U_1_0_119", resourceCulture);
      }
    }

    internal static string U_1_0_120
    {
      get
      {
        return ResourceManager.GetString("U_1_0_120", resourceCulture);
      }
    }

    internal static string U_1_0_121
    {
      get
      {
        return ResourceManager.GetString("U_1_0_121", resourceCulture);
      }
    }

    internal static string U_1_0_123
    {
      get
      {
        return ResourceManager.GetString("U_1_0_123", resourceCulture);
      }
    }

    internal static string U_1_0_124
    {
      get
      {
        return ResourceManager.GetString("U_1_0_124", resourceCulture);
      }
    }

    internal static string U_1_0_125
    {
      get
      {
        return ResourceManager.GetString("U_1_0_125", resourceCulture);
      }
    }

    internal static string U_1_0_126
    {
      get
      {
        return ResourceManager.GetString("U_1_0_126", resourceCulture);
      }
    }

    internal static string U_1_0_181
    {
      get
      {
        return ResourceManager.GetString("U_1_0_181", resourceCulture);
      }
    }

    internal static string U_1_0_182
    {
      get
      {
        return ResourceManager.GetString("U_1_0_182", resourceCulture);
      }
    }

    internal static string U_1_0_185
    {
      get
      {
        return ResourceManager.GetString("U_1_0_185", resourceCulture);
      }
    }

    internal static string U_1_0_197
    {
      get
      {
        return ResourceManager.GetString("U_1_0_197", resourceCulture);
      }
    }

    internal static string U_1_0_198
    {
      get
      {
        return ResourceManager.GetString("U_1_0_198", resourceCulture);
      }
    }

    internal static string U_1_0_251
    {
      get
      {
        return ResourceManager.GetString("U_1_0_251", resourceCulture);
      }
    }

    internal static string U_1_0_252
    {
      get
      {
        return ResourceManager.GetString("U_1_0_252", resourceCulture);
      }
    }

    internal static string U_1_0_260
    {
      get
      {
        return ResourceManager.GetString("U_1_0_260", resourceCulture);
      }
    }

    internal static string U_1_0_261
    {
      get
      {
        return ResourceManager.GetString("U_1_0_261", resourceCulture);
      }
    }

    internal static string U_1_0_262
    {
      get
      {
        return ResourceManager.GetString("U_1_0_262", resourceCulture);
      }
    }

    internal static string U_1_0_263
    {
      get
      {
        return ResourceManager.GetString("U_1_0_263", resourceCulture);
      }
    }

    internal static string U_1_0_264
    {
      get
      {
        return ResourceManager.GetString("U_1_0_264", resourceCulture);
      }
    }

    internal static string U_1_0_265
    {
      get
      {
        return ResourceManager.GetString("U_1_0_265", resourceCulture);
      }
    }

    internal static string U_1_0_270
    {
      get
      {
        return ResourceManager.GetString("U_1_0_270", resourceCulture);
      }
    }

    internal static string U_1_0_271
    {
      get
      {
        return ResourceManager.GetString("U_1_0_271", resourceCulture);
      }
    }

    internal static string U_1_0_272
    {
      get
      {
        return ResourceManager.GetString("U_1_0_272", resourceCulture);
      }
    }

    internal static string U_1_0_273
    {
      get
      {
        return ResourceManager.GetString("U_1_0_273", resourceCulture);
      }
    }

    internal static string U_1_0_274
    {
      get
      {
        return ResourceManager.GetString("U_1_0_274", resourceCulture);
      }
    }

    internal static string U_1_0_275
    {
      get
      {
        return ResourceManager.GetString("U_1_0_275", resourceCulture);
      }
    }

    internal static string U_1_0_311
    {
      get
      {
        return ResourceManager.GetString("U_1_0_311", resourceCulture);
      }
    }

    internal static string U_1_0_312
    {
      get
      {
        return ResourceManager.GetString("U_1_0_312", resourceCulture);
      }
    }

    internal static string U_1_0_313
    {
      get
      {
        return ResourceManager.GetString("U_1_0_313", resourceCulture);
      }
    }

    internal static string U_1_0_320
    {
      get
      {
        return ResourceManager.GetString("U_1_0_320", resourceCulture);
      }
    }

    internal static string U_1_0_321
    {
      get
      {
        return ResourceManager.GetString("U_1_0_321", resourceCulture);
      }
    }

    internal static string U_1_0_322
    {
      get
      {
        return ResourceManager.GetString("U_1_0_322", resourceCulture);
      }
    }

    internal static string U_1_0_323
    {
      get
      {
        return ResourceManager.GetString("U_1_0_323", resourceCulture);
      }
    }

    internal static string U_1_0_324
    {
      get
      {
        return ResourceManager.GetString("U_1_0_324", resourceCulture);
      }
    }

    internal static string U_1_0_325
    {
      get
      {
        return ResourceManager.GetString("U_1_0_325", resourceCulture);
      }
    }

    internal static string U_1_0_390
    {
      get
      {
        return ResourceManager.GetString("U_1_0_390", resourceCulture);
      }
    }

    internal static string U_1_0_400
    {
      get
      {
        return ResourceManager.GetString("U_1_0_400", resourceCulture);
      }
    }

    internal static string U_1_0_401
    {
      get
      {
        return ResourceManager.GetString("U_1_0_401", resourceCulture);
      }
    }

    internal static string U_9_5_250
    {
      get
      {
        return ResourceManager.GetString("U_9_5_250", resourceCulture);
      }
    }

    internal static string U_9_5_251
    {
      get
      {
        return ResourceManager.GetString("U_9_5_251", resourceCulture);
      }
    }

    internal static string U_9_5_252
    {
      get
      {
        return ResourceManager.GetString("U_9_5_252", resourceCulture);
      }
    }

    internal static string U_9_6_1
    {
      get
      {
        return ResourceManager.GetString("U_9_6_1", resourceCulture);
      }
    }

    internal static string U_10_0_3
    {
      get
      {
        return ResourceManager.GetString("U_10_0_3", resourceCulture);
      }
    }

    internal static string U_10_5_50
    {
      get
      {
        return ResourceManager.GetString("U_10_5_50", resourceCulture);
      }
    }
  }
}
