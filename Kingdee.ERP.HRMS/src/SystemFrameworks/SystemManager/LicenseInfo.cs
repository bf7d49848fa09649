/*
 * Parses license details from a key/value string into settable string properties, and builds that
 * string from a COM system component and the local machine registry. The parameterless constructor
 * calls GetLicenseCompany, which reads HttpContext.Current and its cache, so it only works inside
 * a web request. The first call builds the string and stores it in the ASP.NET cache, and later
 * calls return the cached copy. GetServerUrl and CheckLicenseFile forward to the same COM
 * component and release it straight after.
 */
using System;
using System.Web;
using Microsoft.Win32;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager
{
	/// <summary>
	/// 获取用户许可证信息的类
	/// </summary>
	public class LicenseInfo
	{
		
		private string m_company;
		private string m_serialNumber;
		private string m_serialNO;
		/// <summary>产品版本</summary>
		private string m_productVersion;
		/// <summary>软件校验码</summary>
		private string m_validCode;
		/// <summary>软件识别号</summary>
		private string m_softwareCode;

		private string m_expireDate;
		private string m_fullLicenseInfo;
		private string m_licHttp;
		private string m_regDate;
	
		/// <summary>
		/// 构造器
		/// </summary>
		public LicenseInfo() : this(LicenseInfo.GetLicenseCompany())
		{
            
		}
		
		/// <summary>
		/// 构造器
		/// 传入许可证文件信息
		/// </summary>
		/// <param name="licenseInfo"></param>
		public LicenseInfo(string licenseInfo)
		{
			this.m_fullLicenseInfo = licenseInfo;
			// key2 separates entries and key1 separates a key from its value, and both are regex
			// patterns with special characters escaped, so "licensetype~$^A~|^serialno~$^B" yields
			// Company "A" and SerialNO "B"; a null licenseInfo makes Regex.Split throw.
			string key1 = @"~\$\^";
			string key2 = @"~\|\^";
			string [] arrLicenseKeys = System.Text.RegularExpressions.Regex.Split(licenseInfo, key2);
			foreach( string s in arrLicenseKeys)
			{
				string [] info = System.Text.RegularExpressions.Regex.Split(s, key1);
				// Entries without a key separator are skipped, and if a value itself contains the
				// separator, only the text before it is kept.
				if (info.Length >= 2)
				{
					// Keys match case-insensitively and unknown keys are ignored; licensetype
					// fills Company and username fills SerialNumber. When a key repeats, the later
					// value wins, so the serialno and productversion entries appended in
					// GetLicenseCompany override any from the component.
					switch (info[0].ToLower())
					{
						case "licensetype" :
							m_company = info[1];
							break;
						case "productversion" :
							m_productVersion = info[1];
							break;
						case "serialno" :
							m_serialNO = info[1];
							break;
						case "username" :
							m_serialNumber = info[1];
							break;
						case "checksoftwarecode" :
							m_validCode = info[1];
							break;
						case "softwarecode" :
							m_softwareCode = info[1];
							break;
						case "expiredate" :
							m_expireDate = info[1];
							break;
						case "lichttp" :
							this.m_licHttp = info[1];
							break;
						case "regdate" :
							this.m_regDate = info[1];
							break;
					}				
				}
			}
		}
		
		/// <summary>
		/// 许可证全部信息
		/// </summary>
		public string FullLicenseInfo
		{
			get
			{
				return this.m_fullLicenseInfo;
			}
			set
			{
				this.m_fullLicenseInfo = value;
			}
		}
		
		/// <summary>
		/// 公司
		/// </summary>
		public string Company
		{
			get
			{
				return m_company;
			}
			
			set
			{
				m_company = value;
			}
		}
		
		/// <summary>
		/// 产品版本
		/// </summary>
		private string ProductVersion
		{
			get
			{
				return m_productVersion;
			}
			
			set
			{
				m_productVersion = value;
			}
		}
		
		/// <summary>
		/// 用户名
		/// </summary>
		public string SerialNumber
		{
			get
			{
				return m_serialNumber;
			}
			
			set
			{
				m_serialNumber = value;
			}
		}
		
		/// <summary>
		/// 用户许可证号
		/// </summary>
		public string SerialNO
		{
			get
			{
				return m_serialNO;
			}
			
			set
			{
				m_serialNO = value;
			}
		}
		
		/// <summary>
		/// 软件校验码
		/// </summary>
		public string ValidCode
		{
			get
			{
				return m_validCode;
			}
			
			set
			{
				m_validCode = value;
			}
		}
		
		/// <summary>
		/// 软件识别号
		/// </summary>
		public string SoftwareCode
		{
			get
			{
				return m_softwareCode;
			}
			
			set
			{
				m_softwareCode = value;
			}
		}
		
		/// <summary>
		/// 过期日期
		/// </summary>
		public string ExpireDate
		{
			get
			{
				return m_expireDate;
			}
			
			set
			{
				m_expireDate = value;
			}
		}
		
		/// <summary>
		/// 授权服务器的路径
		/// </summary>
		public string LicHttp
		{
			get
			{
				return m_licHttp;
			}
			
			set
			{
				m_licHttp = value;
			}
		}
		
		/// <summary>
		/// 注册日期
		/// </summary>
		public string RegDate
		{
			get {return m_regDate;}
			set {m_regDate = value;}
		}
	
		/// <summary>
		/// 通过System Manager Core AP获取许可证信息
		/// </summary>
		/// <returns></returns>
		public static string GetLicenseCompany()
		{
			string c_cacheKey = "HRLogin_LicenseCompany";
			// The cache indexer stores the entry with no expiry, so later registry or license
			// changes show only after the cache drops it.
			if (HttpContext.Current.Cache[c_cacheKey] == null)
			{
				string strComapny = "";
				HrmsSystem.SystemFuncs sf = new HrmsSystem.SystemFuncsClass();
				strComapny = sf.GetLicenseInfo();
				// OpenSubKey returns null for a missing key, so these keys must be present for the
				// GetValue calls below to succeed.
				RegistryKey regesitKey =  GetRegsiterKey(@"SOFTWARE\KINGDEE\Registered");
				string srlno = (string)regesitKey.GetValue("SerialNO");
				string productVersion = (string)regesitKey.GetValue("PRODUCTVERSION");
				
				regesitKey = GetRegsiterKey(@"SOFTWARE\KINGDEE\KDPRODUCT");
				string sp = (string)regesitKey.GetValue("SPVERSION");
				regesitKey.Close();
				// A missing or empty SPVERSION adds nothing; otherwise version "V" with SP value
				// "1" becomes "VSP1".
				if (sp != null && sp.Length > 0)
				{
					sp = "SP" + sp;
				}
				else
				{
					sp = "";
				}
				productVersion = productVersion + sp;
                
				// Appended in the same entry format the constructor parses, so these registry
				// values reach SerialNO and ProductVersion.
				strComapny += "~|^serialno~$^" + srlno + "~|^productversion~$^" + productVersion;
                
				// Releases the COM object now instead of waiting for garbage collection.
				System.Runtime.InteropServices.Marshal.ReleaseComObject (sf);
				sf = null;
				if (strComapny != null)
					HttpContext.Current.Cache[c_cacheKey] = strComapny;
				return strComapny;
			}
			else
			{
				
				return HttpContext.Current.Cache[c_cacheKey].ToString();
			}
		}

		public static string GetServerUrl(string strClientID,string strLanguage)
		{
			string returnValue = "";
			HrmsSystem.SystemFuncs sf = new HrmsSystem.SystemFuncsClass();
			returnValue = sf.GetServerUrl(strClientID,strLanguage);
			System.Runtime.InteropServices.Marshal.ReleaseComObject (sf);
			sf = null;
			return returnValue;
		}
		
		
		/// <summary>
		/// 检查license文件是否过期
		/// </summary>
		/// <returns></returns>
		public static string CheckLicenseFile(string sLanguage)
		{
			string returnValue = "";
			HrmsSystem.SystemFuncs sf = new HrmsSystem.SystemFuncsClass();
			returnValue = sf.CheckLicFile(sLanguage);
			System.Runtime.InteropServices.Marshal.ReleaseComObject (sf);
			sf = null;
			return returnValue;
		}
		
		private static RegistryKey GetRegsiterKey(string strKey)
		{
			RegistryKey regesitKey;
			// MapPath("") resolves the physical folder of the current request, so the chosen key
			// depends on where the calling page lives; a path containing "standard" in any case
			// selects the KSE subkey.
			string portalPath = HttpContext.Current.Server.MapPath("");
			//判断是否为标准版
			if (portalPath.ToLower().IndexOf("standard") > -1)
			{
				regesitKey = Registry.LocalMachine.OpenSubKey(strKey + @"\KSE");
			}
			else
			{
				regesitKey = Registry.LocalMachine.OpenSubKey(strKey);
			}
			return regesitKey;
		}
		
	}
}
