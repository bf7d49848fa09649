namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using System.Text;
	using Kingdee.ERP.HRMS.Data;

	/// <summary>
	/// 台帐表记录的排序（HRMS_TableRecordSequence：TableID、FieldID、Order_ 1 升序、Index_ 先后），人事合同列表（HumanSystem.Contract）用。
	/// </summary>
	public partial class TableFactory
	{
		/// <summary>
		/// 表的记录排序子句，如 " Order By HM_EM_Contracts.BeginDate DESC"；列名前加 tableSysName。表没有设置排序时为空串。
		/// </summary>
		public string GetSequenceField(Guid tableID, string tableSysName)
		{
			DataTable data;
			DbUtils.RunSelectCommand(@"SELECT F.sys_field_name_, S.Order_ FROM HRMS_TableRecordSequence S
					INNER JOIN HRMS_Fields F ON S.FieldID = F.ID WHERE S.TableID = ? ORDER BY S.Index_",
				out data, DbUtils.MakeGuidInParam("TableID", tableID));
			StringBuilder filter = new StringBuilder();
			foreach (DataRow row in data.Rows)
			{
				filter.Append(filter.Length == 0 ? " Order By " : ",");
				if (tableSysName != null && tableSysName.Length > 0)
				{
					filter.Append(tableSysName).Append('.');
				}
				filter.Append(row["sys_field_name_"].ToString());
				filter.Append(row["Order_"].ToString().Trim() == "1" ? " ASC" : " DESC");
			}
			return filter.ToString();
		}
	}
}
