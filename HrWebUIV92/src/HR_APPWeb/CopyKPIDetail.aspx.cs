/*
 * Shows, read-only, the KPI category types and KPI items of one appraisal period for the group
 * picked in a dropdown. Page_Load resolves the period from the periodId query string and derives
 * the form mode and weight type that drive column visibility, headers and row styling. On first
 * load it sets the grid headers, fills the dropdown and binds both grids. The grids fetch their
 * rows in GetDataSource handlers keyed by the dropdown's value, so a group change only has to
 * rebind them. Protected helpers format category names and weight or score values for display.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.Data;

namespace HR_APPWeb
{

    public partial class CopyKPIDetail : KDBasePage
    {   protected  global::System.Web.UI.WebControls.LinkButton lknSave;

        protected global::System.Web.UI.WebControls.TextBox periodName;
        protected global::System.Web.UI.WebControls.TextBox SolutionName;
        protected global::System.Web.UI.WebControls.Literal ltscript;
        protected global::System.Web.UI.WebControls.DropDownList ddlGroupList;
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgKPI;
        /// <summary>
        /// Holds an empty string when the dropdown has no selected item, and both data-source
        /// handlers treat that as "no rows".
        /// </summary>
        protected string GroupId
        {
            get { return ddlGroupList.SelectedValue; }	
        }
        /// <summary>
        /// These three fields are recomputed in Page_Load on every request rather than kept in view
        /// state, so every handler depends on Page_Load having run first.
        /// </summary>
        Guid _periodId;
        private ObjectiveWeightEnum  _weightType ;
        int _iObjectiveFormMode;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CopyKPIDetail));
            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
            {
                // Throws a FormatException when the query value is not a valid GUID.
                _periodId = new Guid(Request.QueryString["periodId"]);
            }
            else
            {
                _periodId = Guid.Empty;
            }

            Period period = Period.GetPeriod(_periodId);
            this._iObjectiveFormMode = period.ObjectiveFormMode;
            Solution sol = period.Solution;

            //获取权重计算方式
            _weightType = sol.ObjectiveWeightType;

            // Once the period has reached feedback status, the weight type saved with its history
            // period replaces the solution's current setting.
            if (period.Status == PeriodStatus.BeenFeedBack)
            {
                HistoryPeriod hisPeriod = HistoryPeriod.GetHistoryPeriod(_periodId);
                _weightType = hisPeriod.ObjectiveWeightType;
            }

            // Headers, the dropdown and the first grid binding happen only once; after that, the
            // grids are rebound only by the dropdown change handler.
            if (!IsPostBack)
            {
                periodName.Text = period.Name;
                SolutionName.Text = sol.Name;
                InitialGrid();
                InitialKPIGrid();
                // The dropdown must be filled before the grids bind, because their data-source
                // handlers read GroupId from it; while it is unbound GroupId is empty and both
                // grids would show nothing.
                Ini_GroupDdl();

                // A page size of 100000 puts every row on a single page, so the footer is hidden.
                dgItemList.MaxReturn = 100000;
                dgItemList.PageSize = 100000;
                dgItemList.ShowKDGridFooter = false;
                dgItemList.DataBind();

                dgKPI.MaxReturn = 100000;
                dgKPI.PageSize = 100000;
                dgKPI.ShowKDGridFooter = false;
                dgKPI.DataBind();
            }
        }
        private void Ini_GroupDdl()
        {
            // The returned table must contain "Name" and "ID" columns; ID values are later parsed
            // as GUIDs.
            DataTable dt = PeriodKPICategoryGroup.GetGroupListInPeriod(_periodId);
            ddlGroupList.DataSource = dt;
            ddlGroupList.DataTextField = "Name";
            ddlGroupList.DataValueField = "ID";
            ddlGroupList.DataBind();
        }
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型名称", "009036041998");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("权重", "009036039574");
        }
        private void InitialKPIGrid()
        {
            dgKPI.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008");
            dgKPI.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999");
            dgKPI.Columns[3].HeaderText = HRResource.GetResource("考核目标类型", "009036042000");
            dgKPI.Columns[4].HeaderText = HRResource.GetResource("指标内容", "009036042001");
            dgKPI.Columns[5].HeaderText = HRResource.GetResource("评价标准", "009036041671");
            dgKPI.Columns[6].HeaderText = HRResource.GetResource("计算公式", "009036042002");
            dgKPI.Columns[7].HeaderText = HRResource.GetResource("重要性", "009036042003");
            dgKPI.Columns[8].HeaderText = HRResource.GetResource("权重", "009036039574");
            dgKPI.Columns[9].Visible = false;

            //当考核表单模式为“无表头模式”时，则“分解”与“重要性”不显示。
            if (this._iObjectiveFormMode == 0)
            {
                dgKPI.Columns[1].Visible = false;    //分解
                dgKPI.Columns[7].Visible = false;    //重要性
            }

            //当权重为“按分数计算”时，设置“重要性”不显示，设置“权重”显示为“分值”
            if (this._weightType == ObjectiveWeightEnum.Scores)
            {
                dgKPI.Columns[7].Visible = false;    //重要性
                dgKPI.Columns[8].HeaderText = HRResource.GetResource("目标分值", "009036042007");    //权重
            }
        }
        #region Grid

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            if (GroupId != "")
            {
                dgItemList.DataSource = PeriodKPICategory.ListInGroup(new Guid(GroupId));
            }
            else
            {
                dgItemList.DataSource = new DataTable();
            }
            dgItemList.DataKeyField = "ID";
        }
        private void dgKPI_OnGetDataSource(object sender, System.EventArgs e)
        {
            // The periodId check only gates the query, because the rows are looked up by group
            // alone.
            if(Request.QueryString["periodId"]!=null && Request.QueryString["periodId"] != "" && GroupId != "")
            {
                dgKPI.DataSource = PeriodKPICategoryGroup.GetObjectListInGroup(
                    new Guid(GroupId));
            }
            else
            {
                dgKPI.DataSource = new DataTable();			
            }
            dgKPI.DataKeyField = "ID";
        }
        private void dgKPI_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only form mode 1 marks rows: a row whose level link reads "1" gets the dot image and
            // a light blue background, while every other level hides the image.
            if (this._iObjectiveFormMode == 1)
            {
                System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
                HyperLink level = (HyperLink)e.Item.FindControl("hplLevel");
                //通过对数据库读出来的数据进行处理显示
                if (img != null && level != null)
                {
                    if (level.Text == "1")       
                    {
                        img.ImageUrl = "../images/dot.gif";
                        e.Item.BackColor = Color.FromName("#DBFBFF");
                    }
                    else
                    {
                        img.Visible = false;
                    }
                }
            }
        }
        protected string GetKPICategoryName(Guid id)
        {
            KPICategory p = KPICategory.GetKPICategory(id);
            return p.FullName;
        }
        protected string Transfer(decimal weight)
        {
            string result;
            // -1 marks a missing weight and shows as blank; any other value gets a percent sign,
            // for example 30 becomes "30%".
            if (weight == -1)
            {
                result = "";
            }
            else
            {
                result = Convert.ToString(weight) + "%";
            }
            return result;
        }
        /// <summary>
        /// In Scores mode the last character is removed, which turns a value such as "30%" into
        /// "30"; other modes and empty strings pass through unchanged.
        /// </summary>
        protected string GetWeightOrScore(object obj)
        {
            string strWeightOrScore = obj.ToString();
            if (_weightType == ObjectiveWeightEnum.Scores && strWeightOrScore.Length > 0)
            {
                strWeightOrScore = strWeightOrScore.Substring(0, strWeightOrScore.Length - 1);
            }

            return strWeightOrScore;
        }
        #endregion
        #region 事件处理
        /// <summary>
        /// DataBind raises each grid's GetDataSource handler, which reads the newly selected
        /// GroupId.
        /// </summary>
        private void ddlGroupList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
            dgKPI.DataBind();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Event handlers, including Load, are wired up before the base class initialisation runs.
        /// </summary>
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgKPI.GetDataSource += new System.EventHandler(this.dgKPI_OnGetDataSource);
            this.dgKPI.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgKPI_ItemDataBound);
            this.ddlGroupList.SelectedIndexChanged += new System.EventHandler(this.ddlGroupList_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
