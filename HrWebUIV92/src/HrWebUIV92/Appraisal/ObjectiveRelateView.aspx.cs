/*
 * Shows the chain of objectives above a chosen objective, one row per ancestor, in a KDSpread
 * sheet. On the first request, Page_Load sets the list title and stores permission range codes for
 * the menu picked by examtype. Init_Spread then configures the sheet on every request and sets its
 * data from GetDataSources. GetDataSources starts from the objectiveid request value and loads the
 * objective it refers to. getAllRefRow then follows RefObjID upward, appending one row per level
 * to the same table, so the requested objective itself is not listed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 根据选取的目标，显示目标关联关系
    /// </summary>
    public class ObjectiveRelateView : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.Label lblPerformerName;
        protected System.Web.UI.WebControls.Label lblListTitle;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;

        /// <summary>
        /// Permission range codes kept in ViewState. The value is "" until the first request sets
        /// it.
        /// </summary>
        protected string RangeCodes
        {
            get
            {
                if (this.ViewState["RangeCodes"] != null)
                {
                    return this.ViewState["RangeCodes"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["RangeCodes"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveRelateView));
            if (!IsPostBack)
            {
                lblListTitle.Text = HRResource.GetResource("相关联的目标列表：", "009036042825");

                // The menu Guid chosen from examtype decides which permission codes are stored.
                System.Guid formmenginame = this.GetMenuName();
                RangeCodes = WebUtils.GetPermissionCodeString(formmenginame);
            }
            // Runs on postbacks too, so the sheet settings and data, including the objective
            // queries, are rebuilt on every request.
            this.Init_Spread();
        }

        private void Init_Spread()
        {
            this.KDSpread1.ExtentX = 10;  //表共10列
            this.KDSpread1.ExtentY = 36;  //表共36行
            this.KDSpread1.Width = "98%";
            this.KDSpread1.Height = "98%";
            this.KDSpread1.ShowSerialColumn = true; //显示行标题列
            this.KDSpread1.AllowSort = true; //支持排序

            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.AllowRowMove = false;//是否能拖动行
            this.KDSpread1.CtrlID = "KDSpread1";

            // HeaderText, FieldText, CellTypes and ColsWidth are "|" lists matched by position, so
            // all four must keep 18 entries in the same order, including the translated header.
            // For example, entry 10 is the 得分 header, the Point field, typed Float, with width 10.
            this.KDSpread1.HeaderText = HRResource.GetResource(" |组织单元|职位|职员|目标编号|目标类型|目标内容|指标说明|权重|得分|是否下达|是否考核|考核周期|考核方案|PeriodID|PerformerID|ExamType|ID", "009036042826");
            this.KDSpread1.FieldText = "noExpandChar|UnitName|PositionName|EmpName|Code|FullName|Content|Comment|ObjectiveWeight|Point|IsSendDownString|IsAppraisalString|GatherPeriodName|SolutionName|PeriodID|PerformerID|ExamType|ID";
            // Repeats the field names and marks only Point as Float.
            this.KDSpread1.CellTypes = "noExpandChar|UnitName|PositionName|EmpName|Code|FullName|Content|Comment|ObjectiveWeight|Point=Float|IsSendDownString|IsAppraisalString|GatherPeriodName|SolutionName|PeriodID|PerformerID|ExamType|ID";
            this.KDSpread1.ColsWidth = "2|15|15|10|10|10|20|20|10|10|10|10|10|10|5|5|5|5";
            this.KDSpread1.DataSource = GetDataSources();
        }

        public DataTable GetDataSources()
        {
            DataTable dt = new DataTable();
            string sFilter2 = "";
            // Without objectiveid, or when the chosen objective refers to nothing, the method
            // returns an empty table with no columns.
            if (Request["objectiveid"] != null && Request["objectiveid"].Length > 0)
            {
                Guid objId = new Guid(Request["objectiveid"]);
                Objective objc = Objective.GetObjective(objId);
                // The first row is the objective the chosen one refers to, not the chosen one
                // itself.
                Guid rObjId = objc.RefObjID;
                if (rObjId != Guid.Empty)
                {
                    string sFliter = "";
                    string is_view = "1";
                    sFilter2 = " and A.ID='" + rObjId.ToString() + "' ";                                      

                    // Selects that objective with an A.ID filter clause, passing an empty second
                    // filter and is_view "1".
                    dt = Objective.GetObjectiveList_ObjectiveSearch(sFilter2, sFliter, is_view);
                    // Appends the parent's own parent and so on. For example, if C refers to B and
                    // B refers to A, choosing C gives rows B, then A.
                    getAllRefRow(dt, rObjId);
                }
            }
            return dt;
        }

        /// <summary>
        ///获取DataTable的当前记录关联的上级记录到一个DataTable中去 
        /// </summary>
        private void getAllRefRow(DataTable dt, Guid objId)
        {
            // An empty table ends the walk at once, so a first lookup that found nothing returns
            // no rows.
            if (dt.Rows.Count > 0)
            {
                // Each level loads the current objective again to read its RefObjID. The recursion
                // ends when that is Guid.Empty.
                Guid s_objId = Objective.GetObjective(objId).RefObjID;
                if (s_objId != Guid.Empty)
                {
                    string sFliter = "";
                    string is_view = "1";
                    string sFilter2 = " and A.ID='" + s_objId.ToString() + "' ";

                    DataTable s_dt = Objective.GetObjectiveList_ObjectiveSearch(sFilter2, sFliter, is_view);

                    // Only the first matching row is imported. When the query finds nothing, the
                    // walk still continues upward from s_objId.
                    if (s_dt.Rows.Count > 0)
                    {
                        dt.ImportRow(s_dt.Rows[0]);
                    }
                    getAllRefRow(dt, s_objId);
                }
            }

        }

        /// <summary>
        /// 获取当前菜单ID
        /// </summary>
        private Guid GetMenuName()
        {
            Guid formmenuinfo = Guid.Empty;
            // Only the exact value "1" picks the first menu ID. A missing or other value picks the
            // second.
            if (Request["examtype"] != null && Request["examtype"] == "1")
            {
                //组织
                formmenuinfo = new System.Guid("7ddac64b-c671-4d5e-b024-bc438724f305");
            }
            else
            {
                //个人
                formmenuinfo = new System.Guid("CA4E8920-7C72-4219-92E9-AB3FE288B622");
            }
            return formmenuinfo;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
        }
        #endregion

    }
}
