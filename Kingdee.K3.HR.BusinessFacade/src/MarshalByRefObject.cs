/*
 * Base class for remotable facades. Its constructor clones the current culture, sets the
 * yyyy-MM-dd date and HH:mm:ss time patterns, and installs the result on the constructing thread.
 */
using System;
using System.Globalization;
using System.Threading;

namespace Kingdee.K3.HR.BusinessFacade
{
    public class MarshalByRefObject : System.MarshalByRefObject
    {
        protected MarshalByRefObject()
        {
            CultureInfo newCulture = CultureInfo.CurrentCulture.Clone() as CultureInfo;

            newCulture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
            newCulture.DateTimeFormat.LongDatePattern = "yyyy-MM-dd";
            newCulture.DateTimeFormat.LongTimePattern = "HH:mm:ss";
            Thread.CurrentThread.CurrentCulture = newCulture; 
        }
    }
}
