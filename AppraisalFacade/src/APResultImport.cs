using System;
using System.Collections;
using System.Data;
using Triplet = System.Web.UI.Triplet;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AppraisalDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.Appraisal
{
    /// <summary>
    /// 考核结果的导入（APResultWizard3）：Excel 的每一行按编码列找到员工（考核类型 1 为组织单元），按映射（mapping 元素：
    /// sourceid 为 Excel 列，destid 为员工评价结果单表 E6B2981C… 的字段）写入该对象在考核周期的考核结果（AP_Gather，没有时新建）。
    /// 字段：目标得分、360度考核得分、绩效等级、周期总分、修订总分（ID 同汇总项目，推断）；没有映射周期总分时按方案的权重计算。
    /// 已审核的结果、超出方案满分或修订范围的分数不导入，记入 NotValidToSave（Triplet：“行号|0”、行、原因）。
    /// </summary>
    public class APResultImport
    {
        #region 字段

        private static readonly Hashtable Columns = new Hashtable();

        private readonly DataTable _source;
        private readonly XmlElement _mapping;
        private readonly string _codeColumn;
        private readonly int _examType;
        private readonly ArrayList _notValidToSave = new ArrayList();
        private int _importDataSum;

        static APResultImport()
        {
            Columns[new Guid("b9b20928-5b0c-4a95-8aa6-3c1edfde6d18")] = "ObjectiveScore";
            Columns[new Guid("02e2bba7-27a5-477c-a7f5-5be5d2e4238d")] = "SurveyScore";
            Columns[new Guid("2e8089b1-5b48-4138-a814-bc701c11079d")] = "AppraiseLevel"; // 推断
            Columns[new Guid("06a9f0a0-d24b-41a8-b0c6-73340d3ee692")] = "TotalScore";
            Columns[new Guid("688f37fb-9cf3-49a7-a06a-b234af0a4701")] = "TotalEditScore";
        }

        #endregion

        #region 构造

        /// <param name="codeColumn">Excel 中对象编码所在的列</param>
        public APResultImport(DataTable source, XmlElement mapping, string codeColumn, string periodId, int examType)
        {
            _source = source;
            _mapping = mapping;
            _codeColumn = codeColumn;
            _examType = examType;
        }

        #endregion

        #region 属性

        public ArrayList NotValidToSave
        {
            get { return _notValidToSave; }
        }

        /// <summary>
        /// 写入的行数。
        /// </summary>
        public int ImportDataSum
        {
            get { return _importDataSum; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 导入 document 的各行到考核周期 periodId；对象须在权限范围 rangeCodes（组织单元编码前缀）内。editScoreInfo 为方案的
        /// 总分修订设置（IsEditTotalScore、EditTotalScoreType、EditMin、EditMax、EditRange），totalValue 为方案的满分。
        /// </summary>
        public void LoadFromSource(string[] rangeCodes, DataTable document, Guid solutionId, Guid periodId, DataTable editScoreInfo, Employee emp, decimal totalValue)
        {
            Solution solution = Solution.GetSolution(solutionId);
            int line = 1;
            foreach (DataRow row in (document ?? _source).Rows)
            {
                line++;
                Guid objectId = ActualDetailDB.GetObjectIdByCode(Convert.ToString(row[_codeColumn]).Trim(), _examType == 1, rangeCodes);
                if (objectId == Guid.Empty)
                {
                    _notValidToSave.Add(new Triplet(line + "|0", row, "编码不存在或不在权限范围内。"));
                    continue;
                }
                Hashtable values = new Hashtable();
                string failed = string.Empty;
                foreach (XmlElement mapping in _mapping.SelectNodes("./mapping"))
                {
                    string column = (string)Columns[new Guid(mapping.GetAttribute("destid"))];
                    object value = row[mapping.GetAttribute("sourceid")];
                    if (column == null || value == DBNull.Value || Convert.ToString(value).Trim().Length == 0)
                    {
                        continue;
                    }
                    if (column == "AppraiseLevel")
                    {
                        values[column] = Convert.ToString(value).Trim();
                        continue;
                    }
                    decimal score;
                    if (!decimal.TryParse(Convert.ToString(value).Trim(), out score) || score < 0 || (totalValue > 0 && score > totalValue))
                    {
                        failed += (failed.Length == 0 ? string.Empty : ",") + column;
                        continue;
                    }
                    values[column] = score;
                }
                if (failed.Length > 0)
                {
                    _notValidToSave.Add(new Triplet(line + "|0", row, failed + " 的值不是分数或超出方案的满分。"));
                    continue;
                }
                Period.AddGather(periodId, objectId, solution);
                DataTable gathers = AppraiseGatherDB.GetGather(periodId, objectId);
                DataRow gather = gathers.Rows[0];
                if (DbUtils.GetInt32Value(gather["IsAuditing"], 0) == 1)
                {
                    _notValidToSave.Add(new Triplet(line + "|0", row, "考核结果已审核。"));
                    continue;
                }
                foreach (DictionaryEntry value in values)
                {
                    gather[(string)value.Key] = value.Value;
                }
                if (!values.ContainsKey("TotalScore"))
                {
                    gather["TotalScore"] = DbUtils.GetDecimalValue(gather["ObjectiveWeight"], 1) * DbUtils.GetDecimalValue(gather["ObjectiveScore"], 0)
                        + DbUtils.GetDecimalValue(gather["SurveyWeight"], 0) * DbUtils.GetDecimalValue(gather["SurveyScore"], 0);
                }
                if (values.ContainsKey("TotalEditScore"))
                {
                    gather["EditorID"] = emp.ID;
                    gather["Editor"] = emp.Name;
                    gather["EditDate"] = DateTime.Now;
                }
                AppraiseGatherDB.Instance.Save(gathers);
                _importDataSum++;
            }
        }

        #endregion
    }
}
