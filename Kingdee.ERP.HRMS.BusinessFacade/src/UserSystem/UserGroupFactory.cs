/*
 * Reads user-group records from the HRMS_UserGroups table through a single lazily created factory
 * instance. Each query binds a Guid to a positional "?" parameter and runs through a new
 * Data.DbInfo. One method returns only a group's name; the other builds a UserGroup from the first
 * matching row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Data = Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemManager;
using System.Data.OleDb;

namespace Kingdee.ERP.HRMS.BusinessFacade.UserSystem
{
	public class UserGroupFactory
	{

        public static readonly Guid EveryOneGourpId = new Guid("{B6204CF4-2144-4631-B690-91F883E72B2A}");
		private static UserGroupFactory _instance;
		#region 构造函数
		private UserGroupFactory()
		{
		}
		#endregion
		#region 属性
		/// <summary>
		/// 工厂类实例
		/// </summary>
		public static UserGroupFactory Instance
		{
			get
			{
				{
					if ( _instance == null )
					{
						_instance = new UserGroupFactory();
					}
				}
				return _instance;
			}
		}
		#endregion 属性

        #region 方法

		/// <summary>
		/// 查询用户角色
		/// </summary>
		/// <param name="userId">用户ID</param>
        public string GetUserGroupName(Guid userId)
		{
			// The userId argument is matched against the group table's Id column, so callers pass
			// a group Id here.
			string strSQL = @"
				SELECT Name
					 FROM HRMS_UserGroups
						WHERE (Id = ?)
				";
			object objGroupName = new Data.DbInfo().RunScalarCommand(strSQL, new IDbDataParameter[]{Data.DbUtils.MakeGuidInParam("Id", userId)});
			return Data.DbUtils.GetStringValue(objGroupName);
		}

		/// <summary>
		/// 从数据库中读取指定角色记录
		/// </summary>
		/// <param name="groupId">要读取的ID</param>
        public UserGroup GetUserGroup(Guid groupId)
		{
			// An empty Guid is rejected with ArgumentNullException before any database call is
			// made.
			if (groupId == Guid.Empty)
			{
				throw new ArgumentNullException("groupId");
			}
			string strSQL = @"
					SELECT ID, Name, Description, Built_in
						FROM HRMS_UserGroups
							Where ID = ?
						";
			DataTable dt;
			new Data.DbInfo().RunSelectCommand(strSQL, out dt, new IDbDataParameter[]{Data.DbUtils.MakeGuidInParam("@ID", groupId)});
			// A null table or no matching row returns null instead of throwing; if several rows
			// match, only the first is used.
			if (dt != null && dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
                return new UserGroup(dr);
			}
			return null;
		}
        #endregion 方法
	}
}
