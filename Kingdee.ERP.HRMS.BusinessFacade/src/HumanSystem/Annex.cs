/*
 * Wraps one row of HM_EM_Annex as a read-only attachment whose properties read straight from that
 * row. The GetAnnex overloads select every column except Content for one ID and wrap the first
 * matching row, or return null. One overload uses the default connection and the other an explicit
 * connection string. The binary Content is loaded by a separate scalar query, either through the
 * property or through GetContent. GetAccessories returns the HM_EM_Accessories rows of one
 * employee's attachments.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// Annex的摘要说明。
	/// </summary>
	public class Annex
	{
		#region Private Fields
		/// <summary>
		/// DataRow
		/// </summary>
		private DataRow _dataRow;
		#endregion
		#region Constructors
		/// <summary>
		/// 无参的构造函数
		/// </summary>
		public Annex()
		{}
		/// <summary>
		/// 附件的构造函数
		/// </summary>
		public Annex(DataRow dataRow)
		{
			// The row is kept as given and every property reads from it, so instances built with
			// the parameterless constructor have no row behind their properties.
			_dataRow = dataRow;
		}
		#endregion
		#region Property
		public Guid ID
		{
			// Direct casts like this one need the column to hold a value of that exact type; a
			// DBNull would not cast.
			get { return (Guid) _dataRow["ID"]; }
		}

		public string Name
		{
			get{return (string) _dataRow["Name"];}
		}
		public Employee employee
		{
			get
			{
				// The employee is looked up again on every read of this property, from the EM_ID
				// column; nothing is cached.
				Guid employeeID=(Guid)_dataRow["EM_ID"];
				return Employee.GetEmployee(employeeID);
			}
		}
		public string ContentType
		{
			get{return (string) _dataRow["ContentType"];}
		}
		public byte[] Content
		{
			get
			{
			// Content is left out of the row that GetAnnex selects, so each read of this property
			// runs its own query keyed by the ID property.
			string strSql="SELECT Content\r\n\t\t\t\t\t\tFROM HM_EM_Annex where Id= ? ";
                object content = (new DbInfo()).RunScalarCommand(strSql, DbUtils.MakeGuidInParam("ID", ID));
				// The raw scalar result is turned into the byte array by DbUtils.GetBinaryValue.
				return DbUtils.GetBinaryValue(content);
			}
		}
		#endregion

		#region 取单独的一个附件
		public static Annex GetAnnex(Guid id)
		{
			// The ID is written into the statement as text, and only metadata columns are selected
			// so the row stays small.
			string strSql="Select ID,EM_ID, CategoryID, Name, CreateDate ,ContentType From HM_EM_Annex\r\n\t\t\t\t\t\t\tWhere ID='"+id.ToString()+"'";
			DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
			// Only the first row is wrapped; null is returned when no row has this ID.
			if(dt.Rows.Count > 0)
			{
				return new Annex(dt.Rows[0]);
			}
			return null;
		}

        public static Annex GetAnnex(Guid id,string connectString)
        {
            string strSql = "Select ID,EM_ID, CategoryID, Name, CreateDate ,ContentType From HM_EM_Annex\r\n\t\t\t\t\t\t\tWhere ID='" + id.ToString() + "'";
            DataTable dt;
            // Same query as the overload above, run against the caller's connection string.
            DbUtils.RunSelectCommand(strSql,connectString, out dt);
            if (dt.Rows.Count > 0)
            {
                return new Annex(dt.Rows[0]);
            }
            return null;
        }

		#endregion

		#region 获取附件Content信息
        /// <summary>
        /// 用于工作流获取附件内容
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connectString"></param>
        /// <returns></returns>
        public static byte[] GetContent(Guid id, string connectString)
        {
            string strSql = "SELECT Content\r\n\t\t\t\t\t\tFROM HM_EM_Annex where Id= ? ";
            // The ID is bound to the single ? placeholder.
            object content = DbUtils.RunScalarCommand(strSql, connectString, DbUtils.MakeGuidInParam("ID", id));
            return DbUtils.GetBinaryValue(content);
        }

		#endregion
        /// <summary>
        /// 获取员工的附件数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAccessories(Guid EmmployeeID)
        {
            // Accessory rows share their ID with an annex row, and the join filters them by that
            // annex's EM_ID; all accessory columns are returned.
            string strSql = "Select a.* From HM_EM_Accessories a\r\n                            join HM_EM_Annex b on a.id = b.id\r\n\t\t\t\t\t\t\tWhere b.EM_ID='"+EmmployeeID.ToString()+"'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSql, out dt);
            return dt;
        }
	}
}
