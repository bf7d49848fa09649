using System;
using System.Data;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    // The part of the page AppraiseLevelBatchEdit that its other part calls and no file holds
    // (Init_Spread), written from that part: the grid shows the columns of the query, the level
    // column as a combo box of the solution's level group when levels are chosen from a list.
    public partial class AppraiseLevelBatchEdit
    {
        /// <summary>
        /// 初始化绩效等级录入表格：查询结果须实施同一评价标准，否则提示并不列出。
        /// </summary>
        private void Init_Spread()
        {
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 30;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";

            DataTable dt = GetDataSource();
            string outMsg, outAdvance;
            if (!IsSameEvaluateStandard(dt, out outMsg, out outAdvance))
            {
                ClientScript.RegisterStartupScript(GetType(), "AppraiseLevelBatchEdit", "alert('" + (outMsg + "[" + outAdvance + "]").Replace("\\", "\\\\").Replace("'", "\\'") + "');", true);
                dt = dt.Clone();
            }
            SetSession(dt);

            string fields = "";
            string cellTypes = "";
            string widths = "";
            foreach (DataColumn column in dt.Columns)
            {
                string name = column.ColumnName;
                bool hidden = name == "Id" || name == "PerformerId" || name == "PeriodID" || name == "SolutionID" || name == "IsAuditing" || name == "AppraiseLevelId";
                string cellType = name;
                if (name == SelectedColumnName)
                {
                    cellType += "=CheckBox";
                }
                else if (name == AppraiseLevelColumnName && InputMode == AppraiseLevelInputModeEnum.Script)
                {
                    cellType += "=ComboBox";
                }
                fields += (fields.Length == 0 ? "" : "|") + name;
                cellTypes += (cellTypes.Length == 0 ? "" : "|") + cellType;
                widths += (widths.Length == 0 ? "" : "|") + (hidden ? "0" : "15");
            }
            if (InputMode == AppraiseLevelInputModeEnum.Script)
            {
                KDSpread1.ComboBoxDataSource_Str = AppraiseLevelColumnName + "=" + KDSpread.GetXMLByComboxData(LevelScore.List(_appraiseLevelGroupId), "Name", "ID");
            }
            HeadText = fields;
            KDSpread1.HeaderText = fields;
            KDSpread1.FieldText = fields;
            KDSpread1.CellTypes = cellTypes;
            KDSpread1.ColsWidth = widths;
            KDSpread1.DataSource = dt;
        }
    }
}
