using System;
using System.Data;

namespace Kingdee.ERP.HRMS.Base.Workflow
{
    /// <summary>
    /// 休假类型名称列表（请假、销假页面的下拉框）：取自请假类型（VocationTypeFactory，HRMS_VocationTypes）。
    /// 请假记录按类型名称保存。
    /// </summary>
    public class VacationTypeList
    {
        /// <summary>
        /// 所有请假类型的名称
        /// </summary>
        public static string[] VacationType
        {
            get
            {
                DataTable dt = VocationTypeFactory.List();
                string[] names = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    names[i] = dt.Rows[i]["Name"].ToString();
                }
                return names;
            }
        }
    }
}
