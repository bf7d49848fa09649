using System;
using System.Data;
using System.Text;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    public partial class SurveyGroup
    {
        /// <summary>
        /// 启动周期前检查周期所属方案的评价方案：customSequence 为 0（不用自定义评价者类别）时，列出有由被评人指定评价者的调查
        /// 却没有指定评价人的；为 1 时，列出没有设置评价人（SurveyGroupChecker）的。列：ID、NAME。
        /// </summary>
        public static DataTable CheckGroupRule(Guid periodId, int customSequence)
        {
            return customSequence == 0 ? SurveyGroupRuleDB.GetGroupsWithoutAssigner(periodId) : SurveyGroupRuleDB.GetGroupsWithoutChecker(periodId);
        }

        /// <summary>
        /// 评价者（权重）：各项调查按序号，评价者类别名称（指定人取序号对应的类别；没有对应类别时为问卷名称）及权重百分数，
        /// 如“指定人1(30%), 问卷A(70%)”。
        /// </summary>
        public string SurveyDetail
        {
            get
            {
                StringBuilder detail = new StringBuilder();
                foreach (DataRow row in SurveyGroupRuleDB.GetSurveyNames(Id).Rows)
                {
                    if (detail.Length > 0)
                    {
                        detail.Append(", ");
                    }
                    decimal weight = DbUtils.GetDecimalValue(row["Weight"], 0) * 100;
                    detail.Append(DbUtils.GetStringValue(row["Name"])).Append("(").Append(weight.ToString("0.##")).Append("%)");
                }
                return detail.ToString();
            }
        }
    }

    public partial class SurveyType
    {
        /// <summary>
        /// 评价者类别的 ID（AP_SurveyType.ID）。
        /// </summary>
        public int FID { get; set; }

        /// <summary>
        /// 页面所给的周期 ID（保存当前类别时为固定值，当前类别本身不带周期）。
        /// </summary>
        public Guid FPeriodID { get; set; }

        public string FDescription { get; set; }

        public string FDescription_Cht { get; set; }

        public string FDescription_EN { get; set; }

        /// <summary>
        /// 改当前评价者类别 FID 的名称（简体、繁体、英文）。
        /// </summary>
        public void UpdateCurrentSurveyType()
        {
            SurveyGroupRuleDB.UpdateCurrentSurveyType(FID, FDescription, FDescription_Cht, FDescription_EN);
        }
    }
}
