/*
 * Supplies database settings for the web application from the current thread and HTTP session. The
 * connection string comes first from the thread's named data slot "ConnectionString", and
 * otherwise from the session entry of the same name. The server type is always SQL Server and the
 * language always zh-CHS, and the Language setter ignores its value.
 */
using System;
using Kingdee.ERP.HRMS.Common ;
using System.Web ;


namespace Kingdee.ERP.HRMS.Data
{
	/// <summary> 
	/// Summary description for WEBDbSetting.
	/// </summary> 
	public class WebDbSetting : IDbSetting
	{
		string IDbSetting.ConnectionString
		{
			get
			{             
				LocalDataStoreSlot slot = System.Threading.Thread.GetNamedDataSlot("ConnectionString");
				if(slot!=null)
				{
					string connection = (string)System.Threading.Thread.GetData(slot);
					if(connection!=null)
						return connection;
					else
						return (string)System.Web.HttpContext.Current.Session["ConnectionString"];
				}else
				{
					return (string)System.Web.HttpContext.Current.Session["ConnectionString"];
				}
				
			}
		}
		string IDbSetting.MachineName
		{
			get
			{
				string scheme = HttpContext.Current.Request.Url.Scheme;
				string host = HttpContext.Current.Request.Url.Host;
				string port = HttpContext.Current.Request.Url.Port.ToString();
				string app = HttpContext.Current.Request.ApplicationPath;
				return scheme+"://"+host+":"+port+app;
			}
		}
		public DbServerType DbServerType
		{
			get
			{
				return DbServerType.SqlServer;
			}
		}
		#region IDbSetting 成员

		public string Language
		{
			get
			{
				return "zh-CHS";
			}
			set
			{
			}
		}

		public K3Version K3Version
		{
			get
			{
				// The sign-in writes no "K3Version" entry: the process's edition (HRMSRuntime.K3Version) stands in
				// for it, as it does outside a request.
				object version = HttpContext.Current == null ? null : HttpContext.Current.Session["K3Version"];
				return version == null ? HRMSRuntime.K3Version : (K3Version)version;
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}
		#endregion
		public WebDbSetting()
		{
		}
	}
}
