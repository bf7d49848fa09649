/*
 * Builds the spreadsheet used to batch-revise appraisal results. The result ids come from the
 * posted comma-separated hdParam field, and the matching rows are loaded into a grid. Each row
 * whose level input mode is a combo box gets an index into a shared list of level choices; that
 * list is built once per level group and exposed to the page through ComboBoxNameSource and
 * ComboBoxIDSource. When the service returns fewer rows than were selected, a script warns the
 * user. When it returns none, the script warns and closes the window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Utility;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessLogic.Appraisal;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow;
using Kingdee.BOS.SystemFramework;

namespace HR_APPWeb.Appraisal
{
    public class AppraisalReport_BatchPatchInput : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlForm BatchModifyAppraisalResult;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        #region 属性
        /// <summary>
        /// Each call to MakeComboBoxSource adds one line per level group, with every entry prefixed
        /// by a tab and the line ended by "\n". The two builders are always appended together, so a
        /// name and its ID sit at the same position.
        /// </summary>
        private StringBuilder comboBoxNameSource = new StringBuilder();
        private StringBuilder comboBoxIDSource = new StringBuilder();
        protected string ComboBoxNameSource
        {
            get
            {
                if (comboBoxNameSource == null || comboBoxNameSource.Length == 0)
                {
                    return string.Empty;
                }
                // Drops the last character, which is the final "\n". For example "\tA\tB\n\tC\n"
                // becomes "\tA\tB\n\tC", so the client sees two lines and no trailing empty line.
                return comboBoxNameSource.ToString(0, comboBoxNameSource.Length - 1);
            }

        }
        protected string ComboBoxIDSource
        {
            get
            {
                if (comboBoxIDSource == null || comboBoxIDSource.Length == 0)
                {
                    return string.Empty;
                }
                return comboBoxIDSource.ToString(0, comboBoxIDSource.Length - 1);
            }

        }
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                Init_Spread();
            }
        }

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void Init_Spread()
        {
            this.KDSpread1.ExtentX = 0;
            this.KDSpread1.ExtentY = 50;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "96%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = false;
            this.KDSpread1.AllowSort = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            //表头
            this.KDSpread1.HeaderText = HRResource.GetResource("ID|ComboSourceIndex|职员姓名|所任职位|考核方案|考核周期|分制|考核周期总分|修订方式|修订范围|修订后周期总分|绩效等级|修订人|修订日期|修订原因", "009036054085");

            //行标识，要与后台考核结果库表字段一致
            this.KDSpread1.FieldText = "ID|ComboSourceIndex|EmpName|PositionName|SolutionName|PeriodName|MaxScore|TotalScore|EditTotalScoreType|EditRange|TotalEditScore|ConvertResult|Editor|EditDate|EditReason";

            //行类型
            this.KDSpread1.CellTypes = "ID|ComboSourceIndex|EmpName|PositionName|SolutionName|PeriodName|MaxScore=Number|TotalScore=Number|EditTotalScoreType|EditRange|TotalEditScore=Number|ConvertResult|Editor|EditDate=Date|EditReason";

            //列宽
            this.KDSpread1.ColsWidth = "0|0|8|40|35|15|10|11|11|12|14|12|10|10|40";

            //得到考核结果表中选择要修改考核结果的记录的结果表ID
            string[] AppraisalResultIds = Request.Form["hdParam"].Split(',');
            // A row count lower than the number of requested ids is checked further down, to tell
            // the user that some records were left out.
            DataTable dt = AppraisalResultManage.GetAppraisalResult(AppraisalResultIds);

            // Fills the ComboSourceIndex field that FieldText declares as the second, zero-width
            // column, so the client can pick the right choice line for each row.
            dt.Columns.Add("ComboSourceIndex", typeof(int));
            // Maps a level group id to its line number in the combo sources, so each group's
            // levels are fetched and written only once however many rows share it.
            Dictionary<Guid, int> dicComboBoxSource = new Dictionary<Guid, int>();
            Guid fappraiseLevelGroupId = Guid.Empty;
            int index = 0;
            foreach (DataRow row in dt.Rows)
            {
                AppraiseLevelInputModeEnum inputMode = (AppraiseLevelInputModeEnum)DbUtils.GetInt32Value(row["FAppraiseLevelInputMode"], 0);
                if (inputMode == AppraiseLevelInputModeEnum.ComboBox)
                {
                    fappraiseLevelGroupId = DbUtils.GetGuidValue(row["FAppraiseLevelGroupId"]);
                    if (dicComboBoxSource.ContainsKey(fappraiseLevelGroupId))
                    {
                        row["ComboSourceIndex"] = dicComboBoxSource[fappraiseLevelGroupId];
                    }
                    else
                    {
                        // Exactly one line is appended per new group, so index stays equal to that
                        // group's line number. Rows with groups G1, G2, G1 get indexes 0, 1, 0,
                        // and the sources hold two lines.
                        MakeComboBoxSource(LevelScore.List(fappraiseLevelGroupId));
                        row["ComboSourceIndex"] = index;
                        dicComboBoxSource.Add(fappraiseLevelGroupId, index);
                        index++;
                    }
                }
                else
                {
                    // -1 marks a row with no combo list, because its input mode is not ComboBox.
                    row["ComboSourceIndex"] = -1;
                }
            }

            this.KDSpread1.DataSource = dt;
            // With no rows left the page alerts and closes. With only some rows missing it alerts
            // but keeps the grid open for the rest.
            if (dt.Rows.Count == 0)
            {
                ltScript.Text = "alert('" + HRResource.GetResource("所选记录均为已审核状态或者是考核方案不允许修订周期总分，不能进行结果修订！", "009036054086") + "');window.close();";
            }
            else if (dt.Rows.Count < AppraisalResultIds.Length)
            {
                ltScript.Text = "alert('" + HRResource.GetResource("部分记录为已审核状态或者是考核方案不允许修订周期总分，将不能对这些记录进行结果修订！", "009036054087") + "');";
            }
        }

        /// <summary>
        /// Writes a line even when the group has no levels; that line is just "\n", which keeps the
        /// line numbers aligned with the indexes handed out in Init_Spread.
        /// </summary>
        private void MakeComboBoxSource(DataTable dt)
        {
            foreach (DataRow row in dt.Rows)
            {
                comboBoxNameSource.AppendFormat("\t{0}", row["Name"]);
                comboBoxIDSource.AppendFormat("\t{0}", row["ID"]);
            }
            comboBoxNameSource.Append("\n");
            comboBoxIDSource.Append("\n");
        }

    }
}
