/*
 * Shows the department screening list of applicants and lets the department pass or reject them.
 * It works either on one interview given by the viewid query value or on a batch chosen on the
 * client. Page_Load fills _id and MessageID from the query on every request, so the grid callback
 * and the click handlers that run later can read them. The first load also calls CheckDog, sets
 * the workflow flag for the client, fills the type filter and binds the grid, which pulls its rows
 * through kdGrid_GetDataSource and GetDatasource. lbHandle_Click reads the decision from hdResult
 * and the selected IDs from hdSelectIds, writes new statuses through InterView.UpdateStatus, marks
 * the related messages as dealt and rebinds.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.WebUI;




namespace HrWebUIV92.RCManage
{
    using System.Web.UI.WebControls;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.KDHRWebControls;

    /// <summary>
    /// 部门负责人审批界面
    /// </summary>
    public class DepartmentConfirm : KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected System.Web.UI.WebControls.LinkButton lbHandle;
        protected System.Web.UI.WebControls.LinkButton lbAssignPosition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdResult;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectPositionID;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.DropDownList drdApplicantType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUseWorkFlow;

        protected string MessageID = "";

        /// <summary>
        /// Kept in ViewState so the value read from the query on the first load survives postbacks;
        /// it is an empty string when no fromAction was passed.
        /// </summary>
        private string fromAction
        {
            get
            {
                return (string)this.ViewState["fromAction"];
            }
            set
            {
                this.ViewState["fromAction"] = value;
            }
        }

        /// <summary>
        /// "1" when the message named by msgid was already dealt on the first load, "0" when it was
        /// not; stays null when there is no msgid.
        /// </summary>
        protected string TaskStatus
        {
            get
            {
                return (string)this.ViewState["TaskStatus"];
            }
            set
            {
                this.ViewState["TaskStatus"] = value;
            }
        }


        /// <summary>
        /// Answers the grid's data request, and rows are keyed by their ID field.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            this.kdGrid.DataSource = this.GetDatasource();
            kdGrid.DataKeyField = "ID";
        }

        /// <summary>
        /// Sets localized headers on columns 1 to 5 only, so the grid markup must define at least
        /// six columns; column 0 keeps the header from its markup.
        /// </summary>
        private void InitialGrid()
        {
            // 姓名
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("姓名", "009039044436");

            // 性别
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("性别", "009039046356");

            // 年龄
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("年龄", "009039046240");

            // 应聘部门
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("应聘部门", "009039046707");

            // 应聘职位
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("应聘职位", "009039046626");

        }
        /// <summary>
        /// Set from the viewid query value on every request and not persisted; null means list
        /// mode, where the batch path is used.
        /// </summary>
        private string _id = null;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(DepartmentConfirm), true);
            MyBanner1.text = HRResource.GetResource("用人部门筛选", "009039046611");
            _id = this.Request["viewid"];
            MessageID = this.Request["msgid"];

            // Single-interview mode: if the interview is not in status 1 and its message is still
            // pending, the message is marked dealt, the user is told the applicant is no longer at
            // department screening, and the window closes without rendering the grid. A message
            // that was already dealt falls through to the normal page.
            if (_id != null)
            {
                try
                {
                    InterView interView = new InterView(new Guid(_id));
                    if (interView.Status != 1)
                    {
                        if (this.Request["msgid"] != null)
                        {
                            Guid MsgGuid = new Guid(this.Request["msgid"]);
                            Message msg = new Message(MsgGuid);
                            if (!msg.IsDeal)
                            {
                                Message.UpdateDealStatus(MsgGuid);
                                Response.Write("<script language=javascript>alert('" + HRResource.GetResource("当前应聘人不处于部门筛选状态，点击确认后该条任务会标记为已经处理！", "009039046715") + "');window.close();</script>");
                                return;
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    string msg = exp.Message;
                }
            }
            if (!IsPostBack)
            {
                // Defaults to "jlr" when the session holds no group type, then CheckDog is called
                // with it; any exception sends the user to the error page and ends the load.
                string useGroupType = "jlr";
                if (Session["UserGroupType"] != null)
                {
                    useGroupType = Session["UserGroupType"].ToString();
                }
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(useGroupType);
                }
                catch (Exception exp)
                {
                    KDBasePage.RedirectErrorPage(this, exp);
                    return;
                }
                #region 判断是否使用工作流进行转换状态
                Guid dogStartGuid = new Guid("D08A65FE-E8D0-4FC9-940D-8B6ABC1255AA");

                Kingdee.ERP.HRMS.Human.Service service = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(dogStartGuid);
                // IsUseWorkflow values 1 and 2 both set the hidden flag to "1" for client script;
                // any other value gives "0".
                if (service.IsUseWorkflow == 1 || service.IsUseWorkflow == 2)
                { hdUseWorkFlow.Value = "1"; }
                else
                { hdUseWorkFlow.Value = "0"; }
                #endregion
                if (this.Request["fromAction"] != null)
                {
                    this.fromAction = this.Request["fromAction"].ToString();
                }
                else
                {
                    this.fromAction = "";
                }
                // Must run after fromAction is set, because IniApplicantListDroplist hides the
                // filter when fromAction is DeptConfirmTask.
                this.InitialGrid();
                //初始化下拉框
                IniApplicantListDroplist();
                if (this.Request["msgid"] != null)
                {
                    Message message = new Message(new Guid(this.Request["msgid"]));
                    if (message != null)
                    {
                        TaskStatus = message.IsDeal ? "1" : "0";
                    }

                }
                // Attribute names and their data fields are registered before DataBind, which
                // triggers kdGrid_GetDataSource.
                this.kdGrid.RequireGenerateAttributes.Add("itemApplicantID", "ApplicantID");
                this.kdGrid.RequireGenerateAttributes.Add("itemIdentityTypeCode", "IdentityTypeCode");
                this.kdGrid.RequireGenerateAttributes.Add("PositionName", "PositionName");
                this.kdGrid.RequireGenerateAttributes.Add("OrgUnitID", "OrgUnitID");
                this.kdGrid.RequireGenerateAttributes.Add("HRID", "HRID");
                this.kdGrid.DataBind();




            }
        }

        protected System.Collections.ICollection GetDatasource()
        {
            // With no viewid, rows come from the user's permission ranges for this tag and from
            // the applicant type chosen in the drop-down, with b.ApplicantName as the last
            // argument. SelectedValue must parse as an int, and every item added in
            // IniApplicantListDroplist has an integer value.
            if (_id == null)  //任务内部视图
            {
                Guid Tag_UpdateInterView = new Guid("6dfa1a8f-a642-4f7f-a0b5-6cab6847ea76");
                string[] ranges = WebUtils.GetUserPermissionRanges(Tag_UpdateInterView);
                return InterView.GetList(ranges, int.Parse(this.drdApplicantType.SelectedValue),   "","b.ApplicantName");                
            }
            else
                return InterView.GetList(_id);
        }

        private void IniApplicantListDroplist()
        {
            // Item values are the applicant type codes passed to InterView.GetList: 1, 13, 2, 4
            // and 6.
            drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("HR推荐人员", "009039046716"), "1"));
            drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("其他部门转推荐人员", "009039046717"), "13"));
            drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("候选面试人员", "009039046613"), "2"));
            drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("待面试人员", "009039046718"), "4"));
            drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("正在面试人员", "009039046719"), "6"));
            //当前HR推荐人员
            drdApplicantType.SelectedIndex = 0;
            // Inside a task view the filter is hidden, so the list stays on the first item, value
            // 1.
            if (fromAction == "DeptConfirmTask")
            {
                drdApplicantType.Visible = false;
            }
        }



        private void lbAssignPosition_Click(object sender, System.EventArgs e)
        {
        }

        private void lbHandle_Click(object sender, System.EventArgs e)
        {
            //通过
            string Msgid = this.Request["msgid"];
            // hdResult "1" passes with status 2, and "0" rejects with status 3. "3" and "13"
            // change nothing. Any other value is taken as time text without seconds, so "14:30"
            // becomes "14:30:00" and is passed with status 2. In each case a non-null _id selects
            // single-interview mode; otherwise the batch in hdSelectIds is used.
            if (hdResult.Value == "1")
            {
                if (_id != null)
                {
                    InterView.UpdateStatus(_id, 2);

                }
                else
                {
                    this.UpdateStatus(2);
                }

            }
            //不通过
            else if (hdResult.Value == "0")
            {
                // Rejection uses status 3 for both the single interview and the batch.
                if (_id != null)
                {
                    InterView.UpdateStatus(_id, 3);

                }
                else
                {
                    this.UpdateStatus(3);
                }
            }
            else if (hdResult.Value != "3" && hdResult.Value != "13")
            {
                if (_id != null)
                {
                    // Same pass status 2 as above, but with the time parsed from hdResult.
                    InterView.UpdateStatus(_id, 2, DateTime.Parse(hdResult.Value + ":00"));

                }
                else
                {
                    this.UpdateStatus(2);
                }
            }

            // The task message is marked dealt only when the page was opened from one; the script
            // then closes the top window, while the grid is still rebound below.
            if (Msgid != null)
            {
                Message.UpdateDealStatus(new Guid(Msgid));
                Response.Write("<script language=javascript>alert('" + HRResource.GetResource("任务处理完毕！", "009039046709") + "');top.opener = null;top.close();</script>");
            }
            this.kdGrid.DataBind();


        }

        /// <summary>
        /// 批量更新待审核人的状态。通过 或者 不通过
        /// </summary>
        /// <param name="status"></param>
        private void UpdateStatus(int status)
        {
            // IDs are comma-separated and empty entries are skipped, so "a,b," updates two rows.
            // Each ID must be GUID text, because it also marks the messages whose source is that
            // ID as dealt.
            string idlist = this.hdSelectIds.Value; //人员ID列表
            if (idlist != "")
            {
                string[] reqids = idlist.Split(',');
                foreach (string id in reqids)
                {
                    if (id != "")
                    {
                        // A pass that came with a time value forwards that time; a plain pass
                        // ("1") and any rejection use the overload without a time.
                        if (status == 2 && hdResult.Value != "1")
                        {
                            InterView.UpdateStatus(id, status, DateTime.Parse(hdResult.Value + ":00"));
                        }
                        else
                        {
                            InterView.UpdateStatus(id, status);
                        }
                        Message.UpdateDealStatusBySourceID(new Guid(id));
                    }
                }

            }
        }

        /// <summary>
        /// Rebinding makes the grid call GetDatasource again, which reads the new SelectedValue.
        /// </summary>
        private void drdApplicantType_SelectedIndexChanged(object sender, EventArgs e)
        {

            this.kdGrid.DataBind();
        }




        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are wired before base.OnInit so the Load and click events reach this page.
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
            this.lbHandle.Click += new System.EventHandler(this.lbHandle_Click);
            this.lbAssignPosition.Click += new System.EventHandler(this.lbAssignPosition_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.drdApplicantType.SelectedIndexChanged += new System.EventHandler(this.drdApplicantType_SelectedIndexChanged);
        }
        #endregion
    }
}
