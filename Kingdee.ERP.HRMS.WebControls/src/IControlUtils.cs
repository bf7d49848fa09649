/*
 * Declares one check, IsValidValue, that judges an ArrayList of field values against an emId Guid.
 */
using System;
using System.Web;
using System.Collections;
using System.Timers;
using Kingdee.ERP.HRMS.Common;
using System.Security.Cryptography;

namespace Kingdee.ERP.HRMS.WebControls
{
    public interface IControlUtils
    {
         Boolean IsValidValue(ArrayList fieldValueList, Guid emId);
    }

}
