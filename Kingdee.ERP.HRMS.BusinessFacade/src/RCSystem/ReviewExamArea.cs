using System;
using System.Collections;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	/// <summary>
	/// 录用审批意见的各环节是否启用：录用设置（EmploySetting，录用设置页按各环节的 FID 保存 FIsShow）
	/// 按录用意见页所用的键（hrinit, userdept, relatedept, hr, officedrt, ceoapprove, register）取值 "1"/"0"。
	/// </summary>
	public class ReviewExamArea
	{
		/// <summary>
		/// 录用设置各环节的 FID 与键，次序同录用设置页。
		/// </summary>
		private static readonly string[,] AreaKeys = new string[,]
		{
			{ "CDBBF96C-CFCF-4773-9C11-915240C1C1B8", "hrinit" },
			{ "A4CFFC41-1F4E-4AF7-9884-0373577A33BA", "userdept" },
			{ "878900EE-62BF-4DC7-BF6A-1A3979B565D4", "relatedept" },
			{ "F6F70887-24E6-4D86-8A81-A4D156B728F8", "hr" },
			{ "3EA934E4-71B9-4FE4-B011-81A2F0A19D8A", "officedrt" },
			{ "6E99C96B-93FB-4531-A5EE-01AB335FB43D", "ceoapprove" },
			{ "911EA2F5-FBBB-48FA-A539-D3B1DA6DDAB3", "register" }
		};

		/// <summary>
		/// 各环节是否启用（"1" 启用，"0" 不启用；录用设置中没有的环节为 "0"）。
		/// </summary>
		public static Hashtable GetAreaSetting()
		{
			Hashtable ht = new Hashtable();
			Hashtable keyById = new Hashtable();
			for (int i = 0; i < AreaKeys.GetLength(0); i++)
			{
				ht[AreaKeys[i, 1]] = "0";
				keyById[AreaKeys[i, 0]] = AreaKeys[i, 1];
			}
			DataTable dt = EmploySetting.GetEmploySettingInfo();
			foreach (DataRow row in dt.Rows)
			{
				string key = (string)keyById[row["FID"].ToString().ToUpper()];
				if (key != null)
					ht[key] = row["FIsShow"].ToString();
			}
			return ht;
		}
	}
}
