/*
 * Lists the collect solutions for either employees or organisation units and lets the user drop
 * the selected ones. On first load Page_Load stores the exam type in view state, sets the grid
 * headers, runs a check whose failure redirects to the error page, validates the permission for
 * that exam type and binds the grid. The grid's data-source handler uses the same exam type to
 * choose the function GUID whose permission codes filter the list, optionally narrowed to one
 * solution named in the query string. lbDrop_Click drops the ids posted in a hidden
 * comma-separated field and then rebinds the list.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public partial class CollectSolutionList : KDBasePage
    {
        protected global::HRMSUIV92.UserControls.framebase MyBanner1;
        #region controls
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedIds;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_ok;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel;
        #endregion

        protected global::System.Web.UI.WebControls.LinkButton lbDrop;
        protected global::System.Web.UI.WebControls.Literal ltscript;

        #region Properties
        /// <summary>
        /// Stored in ViewState so it survives postbacks; it is set only by setExamType on first
        /// load, and the getter's cast throws if the key was never set.
        /// </summary>
        protected bool IsEmpExamType
        {
            get { return (bool)ViewState["IsEmpExamType"]; }
            set { ViewState["IsEmpExamType"] = value; }
        }

        #endregion

        /// <summary>
        /// 设置考核类型
        /// </summary>
        private void setExamType()
        {
            ExamTypeEnum ExamType;
            if (Request["ExamType"] != null && Request["ExamType"].Length > 0)
            {
                ExamType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], 1);
            }
            else
            {
                // A missing or empty ExamType is treated as Employee.
                ExamType = ExamTypeEnum.Employee;
            }
            if (ExamType == ExamTypeEnum.Employee)
            {
                IsEmpExamType = true;
            }
            else
            {
                IsEmpExamType = false;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CollectSolutionList));
            ltscript.Text = "";

            // The banner title is picked on every request from the raw query value "0",
            // independently of the enum-based IsEmpExamType.
            if ((Request["ExamType"] != null) && (Request["ExamType"].Trim() == "0"))
            {
                MyBanner1.text = HRResource.GetResource("个人汇总方案列表", "009036041951");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("组织单元汇总方案列表", "009036041959");
            }

            if (!IsPostBack)
            {
                setExamType();
                //获取界面资源
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("汇总方案名称", "009036041952");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("编码", "009036041953");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("方案开始日期", "009036041954");
                dgItemList.Columns[4].HeaderText = HRResource.GetResource("方案截止日期", "009036041955");
                dgItemList.Columns[5].HeaderText = HRResource.GetResource("方案状态", "009036041956");
                dgItemList.Columns[6].HeaderText = HRResource.GetResource("方案归属", "009036041957");
                // If the check throws, the user is redirected and the method returns, so the
                // permission check and the grid binding are skipped.
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("jx");
                }
                catch (Exception err)
                {
                    RedirectErrorPage(this, err);
                    return;
                }
                if (IsEmpExamType == false)
                {
                    // These GUIDs match the ones in GetDatasource; the first is written there in
                    // upper case, which parses to the same Guid.
                    ValidatePermission(new Guid("2a1bc8ab-d25a-4586-8361-225b0aa18682"));
                }
                else
                {
                    ValidatePermission(new Guid("49ca2eac-d92e-4c34-8612-79ee192d1723"));
                }

                dgItemList.RegisteRequireGenerateAttribute("name", "name");
                dgItemList.RegisteRequireGenerateAttribute("status", "StatusString");
                dgItemList.DataBind();
            }
        }


        protected ArrayList GetDatasource()
        {
            Guid functionguide = new Guid("2A1BC8AB-D25A-4586-8361-225B0AA18682");
            if (IsEmpExamType == true) //员工
            {
                functionguide = new Guid("49ca2eac-d92e-4c34-8612-79ee192d1723");
            }
            string[] ctrlids = WebUtils.GetPermissionCode(functionguide);
            // A user with no permission codes gets an empty list without any query being run.
            if (ctrlids.Length == 0)
            {
                return new ArrayList();
            }
            // A collectsolutionid in the query string limits the list to that one solution, still
            // filtered by the permission codes.
            if ((Request["collectsolutionid"] != null) && ("" != Request["collectsolutionid"]))//指定返回方案
            {
                Guid collectSolutionId = new Guid(Request["collectsolutionid"]);
                return CollectSolution.List(ctrlids, IsEmpExamType, collectSolutionId);
            }
            else
            {
                return CollectSolution.List(ctrlids, IsEmpExamType);
            }
        }


        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The local variable shadows the field and is taken from sender, so the handler works
            // on whichever grid raised the event.
            Kingdee.Web.UI.WebControls.KDGrid dgItemList = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dgItemList.DataSource = GetDatasource();
            dgItemList.DataKeyField = "Id";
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
            this.lbDrop.Click += new System.EventHandler(this.lbDrop_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_ok.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.btn_cancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");

        }
        #endregion
        #region Button_Event
        private void lbDrop_Click(object sender, System.EventArgs e)
        {
            // With nothing selected the method returns without rebinding the list.
            if (hdSelectedIds.Value == null || hdSelectedIds.Value == string.Empty)
            {
                return;
            }
            string hdIdsStr = hdSelectedIds.Value;
            // Blank entries, such as the empty one after a trailing comma in "a,b,", are skipped;
            // every other entry must parse as a GUID.
            String[] selectedItem = hdIdsStr.Split(',');
            for (int i = 0; i < selectedItem.Length; i++)
            {
                if (!selectedItem[i].Trim().Equals(""))
                {
                    CollectSolution singleData = CollectSolution.GetCollectSolution(new Guid(selectedItem[i]));
                    // Solutions are dropped one at a time, so an exception part way through leaves
                    // the earlier ones already dropped and skips the rebind.
                    singleData.Drop();
                }
            }
            //刷新列表
            dgItemList.DataBind();
        }

        #endregion
    }
}
