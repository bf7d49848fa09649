/*
 * Holds the workflow module's database settings: connection string, metadata connection string,
 * database type and culture. Each constructor with arguments stores its values in fields, while
 * the parameterless one leaves them unset so the getters read the application's AppSettings on
 * every access instead. The culture falls back to the current thread's UI culture whenever none
 * was stored, in either mode.
 */
using System;
using System.Globalization;
using System.Configuration;
using System.Threading;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>

	/// 流程模块的数据库配置相关信息
	/// </summary>
	public class DefaultDbSetting: IDbSetting
	{
		/// <summary>
		/// Set to true by every constructor that takes arguments; when false, ConnectionString,
		/// RepositoryConnString and DbServerType come from AppSettings rather than the fields.
		/// </summary>
		private bool _bFlag;
		private string _dsn;
		private string _repositoryDsn;
		private System.Globalization.CultureInfo _cultureInfo;
		private DbServerType _dbServerType;
        private Kingdee.BOS.SystemFramework.KDConnectionInfo _kdConnectionInfo;
		/// <summary>
		/// With this constructor KDConnectionInfo stays null and all settings are resolved from the
		/// config file at read time.
		/// </summary>
		public DefaultDbSetting()
		{
			this._bFlag = false;
		}

        /// <param name="dsn">dsn</param>
        /// <param name="serverType">数据库类型</param>
        public DefaultDbSetting(string dsn, DbServerType serverType)
        {
            this._bFlag = true;
            this._dsn = dsn;
            this._dbServerType = serverType;
        }

        [CLSCompliant(false)]
        public DefaultDbSetting(BOS.SystemFramework.KDConnectionInfo connectionInfo)
        {
            this._bFlag = true;
            this._dsn = connectionInfo.ConnectionString;
            this._repositoryDsn = connectionInfo.RepositoryConnInfo.ConnectionString;
            this._dbServerType = SqlUtils.ConvertDBType(connectionInfo.DataBaseType);
            this._cultureInfo = connectionInfo.CurrentCultureInfo;
            this._kdConnectionInfo = connectionInfo;
        }

		/// <param name="dsn">dsn</param>
		/// <param name="serverType">数据库类型</param>
		/// <param name="cultureInfoName">语系</param>
		/// <param name="repositoryDsn">元数据存储的dsn</param>
		public DefaultDbSetting(string dsn, DbServerType serverType, string cultureInfoName, string repositoryDsn)
		{
			this._bFlag = true;
			this._dsn = dsn;
			this._repositoryDsn = repositoryDsn;
			this._dbServerType = serverType;
            // CreateSpecificCulture turns a neutral name into a specific culture, so "en" gives
            // "en-US".
            this._cultureInfo = CultureInfo.CreateSpecificCulture(cultureInfoName);
		}

        /// <summary>
        /// A null cultureInfo here is kept, so the CultureInfo getter later returns the thread's UI
        /// culture.
        /// </summary>
        public DefaultDbSetting(string dsn, DbServerType serverType, CultureInfo cultureInfo, string repositoryDsn)
        {
            this._bFlag = true;
            this._dsn = dsn;
            this._repositoryDsn = repositoryDsn;
            this._dbServerType = serverType;
            this._cultureInfo = cultureInfo;
        }

		#region IDbSetting Members

		public string ConnectionString
		{
			get
			{
				if (this._bFlag)
				{
					return this._dsn;
				}
				else
				{
					// "WorkflowDSN" takes priority; a missing or empty value falls through to
					// "dsn", and only when both are missing or empty is a WfException thrown.
					string s = ConfigurationSettings.AppSettings["WorkflowDSN"];
					if (s == null || s.Length == 0)
					{
						s = ConfigurationSettings.AppSettings["dsn"];
					}
					if (s == null || s.Length == 0)
					{
						throw new WfException("cannot get dsn from AppSettings Section in the config file.");
					}
					return s;
				}
			}
		}

		public string RepositoryConnString
		{
			get
			{
				if (this._bFlag)
				{
					// Returns null after the (dsn, serverType) constructor, because that mode
					// never consults the config file.
					return this._repositoryDsn;
				}
				else
				{
					// Config mode reads only the "dsnocm" key, with no fallback key.
					string s = ConfigurationSettings.AppSettings["dsnocm"];
					if (s == null || s.Length == 0)
					{
						throw new WfException("cannot get dsn from AppSettings Section in the config file.");
					}
					return s;
				}
			}
		}

		public CultureInfo CultureInfo
		{
			get
			{
				// Checked regardless of _bFlag, so even config mode uses a stored culture if one
				// exists.
				if (this._cultureInfo != null)
				{
					return this._cultureInfo;
				}
				else
				{
					return Thread.CurrentThread.CurrentUICulture;
				}
			}
		}

		public DbServerType DbServerType
		{
			get
			{
				if (this._bFlag)
				{
					return this._dbServerType;
				}
				else
				{
					string s = ConfigurationSettings.AppSettings["dsn_server_type"];
					if (s == null || s.Length == 0)
					{
						// A missing or empty key defaults to SqlServer.
						return DbServerType.SqlServer;
					}
					// Parsing ignores case, so "oracle" gives Oracle and "mssql" gives SqlServer
					// (0); an unrecognised name makes Enum.Parse throw.
					return (DbServerType)Enum.Parse(typeof(DbServerType), s, true);
				}
			}
		}
        public BOS.SystemFramework.KDConnectionInfo KDConnectionInfo
        {
            // Set only by the KDConnectionInfo constructor; null otherwise.
            get { return _kdConnectionInfo; }
        }
		#endregion

	}

    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DbServerType
    {
        SqlServer = 0,
        Oracle = 1,
        Sybase = 2,
        DB2 = 3,
        // 客户端(WfClient)与适配器(BOSAdapter)所用的名称
        MSSQL2000 = SqlServer,
        /// <summary>
        /// Aliases share SqlServer's value 0, so comparisons cannot tell them apart.
        /// </summary>
        MsSql = SqlServer,
        MSSQL2005 = 4,
        MySQL5 = 5,
        MySql = MySQL5,
        Postgresql = 6
    }
}
