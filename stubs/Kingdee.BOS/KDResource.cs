// Stand-in for the platform's resource store (Kingdee.BOS), which cannot be had here. The
// product's resource tables are not part of the program, so every lookup answers with the
// description text that the caller passes beside the resource id.
using System;
using System.Globalization;

namespace Kingdee.BOS.SystemFramework
{
    public enum KDHRSourceSysType
    {
        HR,
        Workflow
    }

    public static class KDResource
    {
        public static string GetResource(CultureInfo culture, KDHRSourceSysType sysType, string description, string resourceName)
        {
            return description;
        }

        public static string GetResource(CultureInfo culture, string description, Type owner)
        {
            return description;
        }
    }
}
