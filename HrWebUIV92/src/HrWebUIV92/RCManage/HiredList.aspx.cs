/*
 * Lists applicants who are waiting to join, for picking in a dialog. The grid gets its rows
 * through the GetDataSource event, which splits the hidden hdCondition value into a condition and
 * a sort. It passes these, with a unit range code, to InterView.GetToBeHireApplicant. The first
 * load registers the row attributes the grid emits and binds; the query link binds again with the
 * current hidden value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.RCManage
{
    /// <summary>
    /// 选择待入职人员页面
    /// </summary>
    public class HiredList : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected System.Web.UI.WebControls.LinkButton lbQuery;

        #region WebForm 设计器生成的代码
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
            kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            lbQuery.Click += new EventHandler(lbQuery_Click);
            btn_sure.Text = HRResource.GetResource("确定", "009039044261");
            btn_cancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion
        /// <summary>
        /// 页面传入的查询条件
        /// </summary>
        protected string con;
        /// <summary>
        /// The column headers are localized on every fetch, not only the first, so they are set
        /// whatever starts the binding.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            // The hidden value has the form "condition|sort". An empty value becomes "|", which
            // gives two empty parts. A non-empty value without '|' leaves cons with one entry, and
            // cons[1] throws.
            string conditionSort = hdCondition.Value;
            if (conditionSort == "")
                conditionSort = "|";
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("姓名", "009039044436");
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("性别", "009039046356");
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("年龄", "009039046240");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("应聘公司", "009039046742");
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("应聘部门", "009039046243");
            kdGrid.Columns[6].HeaderText = HRResource.GetResource("应聘职位", "009039046626");
            string[] cons = conditionSort.Split('|');
            kdGrid.DataSource = GetDatasource(cons[0], cons[1]);
            // Rows are keyed by their ID column.
            kdGrid.DataKeyField = "ID";

        }

        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HiredList));
            MyBanner1.text = HRResource.GetResource("待入职人员列表", "009039046741");
            if (!IsPostBack)
            {
                // Each pair maps an attribute name on the rendered row to a data column; for
                // example, itemApplicantID carries the row's ApplicantID.
                kdGrid.RequireGenerateAttributes.Add("itemApplicantID", "ApplicantID");
                kdGrid.RequireGenerateAttributes.Add("itemPositionID", "PositionID");
                kdGrid.RequireGenerateAttributes.Add("itemApplicantName", "ApplicantName");
                kdGrid.RequireGenerateAttributes.Add("itemPositionName", "PositionName");
                kdGrid.RequireGenerateAttributes.Add("itemjobName", "jobName");
                kdGrid.RequireGenerateAttributes.Add("itemOrgName", "OrgName");
                kdGrid.RequireGenerateAttributes.Add("itempassportID", "passportID");
                // con gets the raw condition query value on the first load only; on postbacks it
                // stays null.
                this.con = Request["condition"];
                kdGrid.DataBind();
            }
        }

        /// <summary>
        ///单击查询
        /// </summary>
        private void lbQuery_Click(object sender, EventArgs e)
        {
            this.kdGrid.DataBind();
        }

        #region 数据源
        /// <summary>
        /// 获取待入职人员数据
        /// </summary>
        protected DataTable GetDatasource(string condition, string sort)
        {
            // Defaults to "KD01" when the rangeCodes query value is missing or empty; otherwise
            // the supplied value is passed on unchanged.
            string rangeCodes = "KD01";
            if (Request["rangeCodes"] != null && Request["rangeCodes"] != "")
            {
                rangeCodes = Request["rangeCodes"];
            }
            return InterView.GetToBeHireApplicant(condition, sort, rangeCodes);
        }

        #endregion

        /// <summary>
        /// 从关联的岗位和应聘者找到其归属的最终公司
        /// </summary>
        protected string GetCompanyName(InterView view)
        {
            string cpname = "";
            // For a department, the name of its company is returned; any other unit category
            // returns the unit's own name. The result of GetOrganizationalUnit is used without a
            // null check.
            OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(view.UnitId);
            if (ou.Category == Kingdee.ERP.HRMS.SystemFrameworks.OrganizationalUnitCategory.Department)
            {
                Department dept = (Department)ou;
                cpname = dept.Company.Name;
            }
            else
            {
                cpname = ou.Name;
            }
            return cpname;
        }
        /// <summary>
        /// 从应聘者实体获取应聘者来源
        /// </summary>
        protected string GetComeFromName(InterView view)
        {
            return CodeConvert.GetComeFrom(view);
        }

    }
}
