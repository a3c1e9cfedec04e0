// Stand-in for the IAStorUtil library: culture setup and data helpers.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace IAStorUtil
{
    public static class L10NUtil
    {
        /// <summary>
        /// Makes the UI culture follow the user's regional settings, so the localized texts match them.
        /// </summary>
        public static void SetCulture()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
        }
    }

    public static class DataHelper
    {
        public static bool AllDisksSolidState(IEnumerable<DiskTable> disks)
        {
            return disks.Any() && disks.All(d => d.SolidState);
        }
    }
}
