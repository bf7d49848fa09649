/*
 * Static access point for shared workflow settings: the database setting, the adapter and the
 * proxy object. Inside a web request, DbSetting builds a fresh DefaultDbSetting from the session's
 * ConnectionInfo on every read. Outside a request, it reuses one stored instance and creates that
 * instance lazily. MakeKDConnectionInfo and FormatResourceString both read DbSetting, so what they
 * return depends on whether a request is current.
 */
using System;
using System.Globalization;
using System.Threading;
using Kingdee.BOS.SystemFramework;
using System.Web;
using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// WorkflowRuntime 的摘要说明。
	/// </summary>
	public sealed class WorkflowRuntime
	{
		/// <summary>
		/// 私构造函数
		/// </summary>
		private WorkflowRuntime()
		{			
		}

		private static IDbSetting _dbSetting = null;
		private static IAdapter _adapter = null;

		public static IDbSetting DbSetting
		{
			get
			{
				///暂时解决WEB中多线程公用IDbSetting的问题
				HttpContext cx = HttpContext.Current;
				// Outside a web request, the last stored setting is reused.
				if (_dbSetting != null && cx == null)
				{
					return _dbSetting;
				}

				if (cx != null)
				{
					//Session中包含对象的ConnectionInfo，用于获取CultureInfo
					KDConnectionInfo ci = (KDConnectionInfo)HttpContext.Current.Session["ConnectionInfo"];
					// This per-request object is returned without being stored, so _dbSetting and
					// the setter play no part while a request is current.
					return new DefaultDbSetting(ci);
				}
				else 
				{
					// Only this path caches, and it replaces nothing once a value exists.
					_dbSetting = new DefaultDbSetting();
				}
				return _dbSetting;
			}

			set
			{
				_dbSetting = value;
			}
		}

		/// <summary>
		/// 创建工作流使用的KDConnectionInfo
		/// </summary>
		/// <returns></returns>
		[CLSCompliant(false)]
		public static KDConnectionInfo MakeKDConnectionInfo()
		{
			IDbSetting dbSetting=WorkflowRuntime.DbSetting;
			// A connection info already held by a DefaultDbSetting is returned as the same object,
			// and nothing new is built.
			if(dbSetting is DefaultDbSetting && ((DefaultDbSetting)dbSetting).KDConnectionInfo!=null)
			{
				return ((DefaultDbSetting)dbSetting).KDConnectionInfo;
			}
			KDConnectionInfo kdConn= new KDConnectionInfo();
			// Inside a web request, each DbSetting read here creates another DefaultDbSetting.
			kdConn.DataBaseType=SqlUtils.ConvertDBType(WorkflowRuntime.DbSetting.DbServerType);
			kdConn.ConnectionString=dbSetting.ConnectionString;
			
			kdConn.RepositoryConnInfo=new KDConnectionInfo();
			kdConn.RepositoryConnInfo.DataBaseType=SqlUtils.ConvertDBType(WorkflowRuntime.DbSetting.DbServerType);
			kdConn.RepositoryConnInfo.ConnectionString = dbSetting.RepositoryConnString;
			return kdConn;
		}

        public static IAdapter Adapter
        {
            get { return _adapter; }
            set { _adapter = value; }
        }

		/// <summary>
		/// 格式化国际化资源
		/// </summary>
		/// <param name="description"></param>
		/// <param name="resourcename"></param>
		/// <returns></returns>
		public static string FormatResourceString(string description ,string resourcename)
		{
			CultureInfo culture=WorkflowRuntime.DbSetting.CultureInfo;
            if (culture == null)
            {
                // Used when the setting supplies no culture.
                culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
			return KDResource.GetResource(culture, KDHRSourceSysType.Workflow, description, resourcename);
		}

        static IWfProxy proxy = null;
        /// <summary>
        /// 获取/设置 工作流代理信息实例
        /// </summary>
        public static IWfProxy WfProxy
        {
            get { return proxy; }
            set { proxy = value; }
        }
	}
}
