/*
 * Holds process-wide runtime state in static properties: the database setting, edition, login
 * system and license info, plus resource string lookup. The FormatResourceString overloads resolve
 * keys through GetResourceString, which returns the key itself, so the key serves as the text or
 * the format pattern.
 */
using System.Resources ;
using Kingdee.ERP.HRMS.Data ;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager ;

namespace Kingdee.ERP.HRMS.Common
{
	/// <summary> 
	/// 运行时的全局设置和资源字符串访问
	/// </summary>
	public class HRMSRuntime 
	{
		/// <summary>
		/// 数据库访问的辅助类
		/// </summary>
		private static IDbSetting s_dbSetting;
        private ResourceManager _resourceManager;
        private static Kingdee.ERP.HRMS.Data.K3Version _k3Version;
        private static LoginSystemEnum _loginSystem;
        private static LicenseInfo _licenseInfo;
        public static LicenseInfo LicenseInfo
        {
            get { return _licenseInfo; }
            set { _licenseInfo = value; }
        }
        public static Kingdee.ERP.HRMS.Data.K3Version K3Version
        {
            get { return _k3Version; }
            set { _k3Version = value; }
        }
        public static LoginSystemEnum LoginSystem
        {
            get { return _loginSystem; }
            set { _loginSystem = value; }
        }
		/// <summary> 
		/// 当前处理所采用的数据访问辅助类实例. 默认为WEB环境
		/// </summary> 
		/// 
		public static IDbSetting DbSetting
		{
			get
			{
				// A value assigned through the setter is kept as it is; otherwise the first read
				// creates a WebDbSetting, and every later read returns that same object.
				if(s_dbSetting == null)
				{
					s_dbSetting = new WebDbSetting ();
				}
				return s_dbSetting;
			}
			set
			{
				s_dbSetting = value;
			}
		}

		#region Resources
		//all internal resource strings must be named starting with str_ or ex_ or msg_
		//don't let resource string be camelcased
		public static string FormatResourceString(string key)
		{
			return GetResourceString (key);
		}
		public static string FormatResourceString(string key, string arg0)
		{
			string resource = GetResourceString (key);
			if(resource == null)
				return null;
			// With the key as the pattern, FormatResourceString("msg_saved {0}", "A") yields
			// "msg_saved A", and a null key returns null.
			return string.Format (resource, arg0);
		}
        private static string GetResourceString(string key)
        {
            return key ;
        }

        private string GetResourceStringFromResourceManager(string key)
        {
            // Double-checked creation under a lock on this instance builds the ResourceManager for
            // base name Sniffer.Data only once per instance. GetString with a null culture uses
            // the current UI culture.
            if(_resourceManager == null)   
            {      
                lock(this)      
                {         
                    if(_resourceManager == null)
                        _resourceManager = new ResourceManager ("Sniffer.Data",typeof(HRMSRuntime).Module.Assembly);    
                }   
            }            
            return _resourceManager.GetString(key, null);
        }

		#endregion

	}
}
