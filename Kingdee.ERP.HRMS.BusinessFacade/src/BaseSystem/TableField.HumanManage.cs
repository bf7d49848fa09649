namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	using System;
	using System.Data;
	using Kingdee.ERP.HRMS.Data;

	/// <summary>
	/// 台帐表字段：人事管理页面所用的成员。
	/// </summary>
	public partial class TableField
	{
		/// <summary>
		/// 字段所属的类别（HRMS_FieldCategoryMembers），集合中的项为 TableFieldCategory（选择台帐表页面按类别筛选字段）
		/// </summary>
		public TableFieldCollection Categories
		{
			get
			{
				DataTable dt;
				DbUtils.RunSelectCommand("SELECT CategoryID FROM HRMS_FieldCategoryMembers WHERE FieldID = ?", out dt,
					DbUtils.MakeGuidInParam("FieldID", m_id));
				TableFieldCollection categories = new TableFieldCollection();
				foreach (DataRow row in dt.Rows)
				{
					categories.Add(new TableFieldCategory(DbUtils.GetGuidValue(row["CategoryID"])));
				}
				return categories;
			}
		}

		/// <summary>
		/// F7 字段保存显示文本的字段（FF7NameFieldID）；没有时为空串
		/// </summary>
		public static string GetF7NameFieldID(Guid fieldID)
		{
			return DbUtils.GetStringValue(DbUtils.RunScalarCommand("SELECT FF7NameFieldID FROM HRMS_Fields WHERE ID = ?",
				DbUtils.MakeGuidInParam("ID", fieldID)));
		}
	}
}
