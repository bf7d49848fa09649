/*
 * Page that builds a growing list of employee indue records in a KDSpread grid. On every request
 * Page_Load stores a permission code and calls InitSpread. InitSpread picks a column layout from a
 * system profile flag and fetches rows for the employee IDs posted in hdEmpIds. It folds those
 * rows into the table kept in ViewState through dtIndueInfo. IDs posted in hdDelEmpIds are dropped
 * from that table first, and rows already present are not added twice. Both hidden fields are then
 * cleared so a later postback does not apply them again.
 */
using System;

using System.Data;

using System.Data.SqlClient;





using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;

using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using HrWebUIV92;
using Kingdee.ERP.HRMS.Base.Workflow;

namespace HrWebUIV92.HumanManage
{
    public class HumanIndueWithdraw : Kingdee.HR.Base.KDBasePage 
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        protected System.Web.UI.WebControls.LinkButton lbSelect;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpIds;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDelEmpIds;

        #region VS代码
        private void Page_Load(object sender, EventArgs e)
        {
            //多语言
            this.PrepareResources(typeof(HumanIndueWithdraw));
            //
            string rightCode = "cb98eae8-89a7-44f8-9304-5c57e02769c6";
            // The right ID is turned into a permission code string and kept in RangesCode. It is
            // reassigned on every request because page fields do not survive postbacks.
            this.RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new System.Guid(rightCode));

            // Runs on every request, postbacks included. Grid settings are applied again each
            // time, and any IDs the client put into the hidden fields before posting back are
            // consumed here.
            InitSpread();
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);           
            this.lbSelect.Click+=new EventHandler(lbSelect_Click);
        }
        #endregion
        /// <summary>
        /// Backed by ViewState so the accumulated list survives postbacks. It is null until the
        /// first InitSpread call stores a table.
        /// </summary>
        protected System.Data.DataTable dtIndueInfo
        {
            get
            {
                if (this.ViewState["dtIndueInfo"] == null)
                    return null;
                else
                    return (System.Data.DataTable)(this.ViewState["dtIndueInfo"]);
            }
            set
            {
                this.ViewState["dtIndueInfo"] = value;
            }
        }

        //是否有职级信息
        protected bool IsHasJobLevelChange =false;

        protected string RangesCode;
        private void InitSpread()
        {
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.ExtentX = 10;
            KDSpread1.ExtentY = 60;
            KDSpread1.RowHeight = 12;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.CtrlID = "KDSpread1";

            // The profile flag chooses between two column layouts. The flagged one adds the
            // FJobLevelNameAfterIndue and FJobLevelChangeCategoryName columns, giving 15 columns
            // instead of 13.
            IsHasJobLevelChange = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.IsSystemProfileSetTrue("IsHasPositonLevelChange");

            string ss, RowHeaders, cellType, colsWidth;
            if (IsHasJobLevelChange)
            {
                // The four pipe-separated lists are matched by position and must have the same
                // count. Widths of 0 hide ID, EM_ID and Type_NUM while keeping them in the data,
                // and "=Date" in cellType marks date cells.
                ss = Kingdee.ERP.HRMS.Common.HRResource.GetResource("ID|EM_ID|Type_NUM|状态|职员代码|姓名|组织单元|职位|转正前职级|入集团日期|试用期|转正日期|转正后职级|职级变动类型|撤消原因", "009019054368");
                RowHeaders = "ID|EM_ID|Type_NUM|Type_|Code|Name|unitName|positionName|JobLevelName|EnterGroupDate|ProbationTerm|IndueDate|FJobLevelNameAfterIndue|FJobLevelChangeCategoryName|UndoReason";
                cellType = "ID|EM_ID|Type_NUM|Type_|Code|Name|unitName|positionName|JobLevelName|EnterGroupDate=Date|ProbationTerm|IndueDate=Date|FJobLevelNameAfterIndue|FJobLevelChangeCategoryName|UndoReason";
                colsWidth = "0|0|0|6|9|9|10|9|9|9|6|9|9|13|30";
            }
            else
            {
                ss = ss = Kingdee.ERP.HRMS.Common.HRResource.GetResource("ID|EM_ID|Type_NUM|状态|职员代码|姓名|组织单元|职位|转正前职级|入集团日期|试用期|转正日期|撤消原因", "009019054369");
                RowHeaders = "ID|EM_ID|Type_NUM|Type_|Code|Name|unitName|positionName|JobLevelName|EnterGroupDate|ProbationTerm|IndueDate|UndoReason";
                cellType = "ID|EM_ID|Type_NUM|Type_|Code|Name|unitName|positionName|JobLevelName|EnterGroupDate=Date|ProbationTerm|IndueDate=Date|UndoReason";
                colsWidth = "0|0|0|6|9|9|10|9|9|9|6|9|30";
            }

            KDSpread1.HeaderText = ss;
            KDSpread1.FieldText = RowHeaders;
            KDSpread1.CellTypes = cellType;
            KDSpread1.ColsWidth = colsWidth;

            

            System.Data.DataTable dt = new DataTable();
            // An empty hidden field splits into one empty string, so GetIndueInfo is still called
            // with a one-element array.
            string[] strIds = this.hdEmpIds.Value.Split(',');
            dt = EmployInDueHandler.GetIndueInfo(strIds); //入职数据
            // On the first call the fetched table becomes the stored list as it is.
            if (this.dtIndueInfo == null)
            {
                this.dtIndueInfo = dt;
            }

            else
            {
                // Removal runs before the new rows are merged. Each ID to delete joins a filter
                // such as EM_ID <> 'a' AND EM_ID <> 'b' only when it is not among the freshly
                // fetched rows. So an employee removed and re-selected in the same round stays
                // listed.
                if (this.hdDelEmpIds.Value.Length > 0)
                {
                    System.Text.StringBuilder notInEmpIds = new System.Text.StringBuilder();
                    string[] delEmpIds = this.hdDelEmpIds.Value.Split(',');
                    for (int i = 0; i < delEmpIds.Length; i++)
                    {
                        // Doubling single quotes keeps the ID inside the quoted literal of the
                        // DataTable filter expression.
                        string delEmpId = delEmpIds[i].Replace("'", "''");
                        DataRow[] dr = dt.Select("EM_ID = '" + delEmpId + "'");
                        if (dr.Length <= 0)
                        {
                            if (notInEmpIds.Length > 0)
                                notInEmpIds.Append(" AND ");
                            notInEmpIds.Append("EM_ID <> '");
                            notInEmpIds.Append(delEmpId);
                            notInEmpIds.Append("'");
                        }
                    }
                    // An empty filter selects every row, and the rows come back sorted by unit
                    // name, position name and code.
                    DataRow[] drows = this.dtIndueInfo.Select(notInEmpIds.ToString(), "unitName,positionName,Code");
                    DataSet ds = new DataSet();
                    ds.Merge(drows);
                    // Merging an empty row array adds no table. So when every row was removed, a
                    // schema-only clone keeps the columns for the grid.
                    if (ds.Tables.Count == 0)
                    {
                        this.dtIndueInfo = this.dtIndueInfo.Clone();
                    }
                    else
                    {
                        this.dtIndueInfo = ds.Tables[0];
                    }
                    this.hdDelEmpIds.Value = "";
                }

                // Drops fetched rows whose EM_ID is already in the stored list, so the merge below
                // does not append them a second time. The i-- re-checks the row that shifted into
                // the removed slot.
                if (this.dtIndueInfo.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow[] dr = this.dtIndueInfo.Select("EM_ID = '" + dt.Rows[i]["EM_ID"].ToString() + "'", "unitName,positionName,Code");
                        if (dr.Length > 0)
                        {
                            dt.Rows.RemoveAt(i);
                            i--;
                        }
                    }
                }
                    // The merge goes through the owning DataSet, and a table read back from
                    // ViewState or produced by Clone may have none. In that case a new DataSet is
                    // created to hold it.
                    if (this.dtIndueInfo.DataSet == null)
                    {
                        DataSet ds = new DataSet();
                        ds.Tables.Add(this.dtIndueInfo);
                    }
                    this.dtIndueInfo.DataSet.Merge(dt);
            }
            // Cleared so the same IDs are not fetched and merged again on the next postback.
            this.hdEmpIds.Value = "";
            this.KDSpread1.DataSource = dtIndueInfo;
        }

        /// <summary>
        /// Does nothing itself. The postback it triggers runs Page_Load and thus InitSpread, which
        /// reads the IDs placed in hdEmpIds.
        /// </summary>
        private void lbSelect_Click(object sender, EventArgs e)
        {
        }

    }
}
