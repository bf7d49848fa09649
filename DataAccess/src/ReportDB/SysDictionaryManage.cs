using System;
using System.Collections;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.DataAccess.ReportDB
{
	/// <summary>
	/// 数据字典（HRMS_Tables、HRMS_Fields）的查询。
	/// </summary>
	public class SysDictionaryManage
	{
		private SysDictionaryManage()
		{
		}

		/// <summary>
		/// 表中列在 fieldList 里的字段。fieldList 是以逗号分隔、各自加单引号的字段名（如 'Name','Code'，引号内的单引号写两次）。
		/// </summary>
		public static DataTable GetTableFields(string sysTableName, string fieldList)
		{
			ArrayList prams = new ArrayList();
			prams.Add(DbUtils.MakeNVarCharInParam("sys_table_name", sysTableName, 255));
			StringBuilder marks = new StringBuilder();
			foreach (string item in SplitQuoted(fieldList))
			{
				marks.Append(marks.Length == 0 ? "?" : ", ?");
				prams.Add(DbUtils.MakeNVarCharInParam("sys_field_name_", item, 255));
			}
			if (marks.Length == 0)
				marks.Append("NULL");
			DataTable dt;
			DbUtils.RunSelectCommand(@"SELECT F.* FROM HRMS_Fields F INNER JOIN HRMS_Tables T ON F.TableID = T.ID
					WHERE T.sys_table_name = ? AND F.sys_field_name_ IN (" + marks + ")", out dt,
				(IDbDataParameter[])prams.ToArray(typeof(IDbDataParameter)));
			return dt;
		}

		private static ArrayList SplitQuoted(string fieldList)
		{
			ArrayList items = new ArrayList();
			if (fieldList == null)
				return items;
			int i = 0;
			while (i < fieldList.Length)
			{
				while (i < fieldList.Length && (fieldList[i] == ',' || char.IsWhiteSpace(fieldList[i])))
					i++;
				if (i >= fieldList.Length)
					break;
				StringBuilder item = new StringBuilder();
				if (fieldList[i] == '\'')
				{
					i++;
					while (i < fieldList.Length)
					{
						if (fieldList[i] == '\'')
						{
							if (i + 1 < fieldList.Length && fieldList[i + 1] == '\'')
							{
								item.Append('\'');
								i += 2;
								continue;
							}
							i++;
							break;
						}
						item.Append(fieldList[i++]);
					}
				}
				else
				{
					while (i < fieldList.Length && fieldList[i] != ',')
						item.Append(fieldList[i++]);
				}
				items.Add(item.ToString().Trim());
			}
			return items;
		}
	}
}
