/*
 * Reads and writes a login-info string through an HRSaverClass object, creating a new instance on
 * every get and set.
 */
namespace Kingdee.K3.HR.LoginAccess
{
    public class HRLoginAccess
    {
        #region 属性

        public static string HRLoginInfo
        {
            get
            {
                KDHRSaverAccess.HRSaver c = new KDHRSaverAccess.HRSaverClass();
                return c.loginInfo;
            }
            set
            {
                // The setter creates its own instance; no instance is kept between calls.
                KDHRSaverAccess.HRSaver c = new KDHRSaverAccess.HRSaverClass();
                c.loginInfo = value;
            }
        }
        #endregion

    }
}
