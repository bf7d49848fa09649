/*
 * Manages publishing of recruitment positions. A drop-down picks which publish status to list.
 * GetDatasource passes that choice, the two parts of hdCondition and the user's permission ranges
 * to RecruitPosition.GetList. Submit walks the comma-separated IDs in hdSelectIds, publishes or
 * closes each position according to hdStatus, then rebinds the grid. On the first request
 * Page_Load runs a check; if it throws, the user is sent to the error page before anything is
 * bound.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using System;
    using System.Collections;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class RecruitInfoList : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Read from the "Condition" query value on the first request only; the value "initial"
        /// makes the grid show no rows.
        /// </summary>
        protected string Condition;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected DropDownList drdApplicantType;
        protected HtmlInputHidden hdCondition;
        protected HtmlInputHidden hdSelectIds;
        protected HtmlInputHidden hdStatus;
        protected LinkButton lbQuery;
        protected LinkButton lbSubmit;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        public string GetPosNumber(RecruitPosition unit)
        {
            int reqNumber = unit.ReqNumber;
            return (reqNumber.ToString() + "/" + unit.ReqTempNumber.ToString());
        }

        /// <summary>
        /// The status rule matches RecruitInfo, but here only the short date is shown.
        /// </summary>
        public string GetStatusDate(RecruitPosition unit)
        {
            string statusDate = "--";
            if (unit.AnnouceStatus >= 2)
            {
                statusDate = unit.AnnouceDate.ToShortDateString();
            }
            return statusDate;
        }

        /// <summary>
        /// Display text for the stored AnnouceStatus comes from CodeConvert.
        /// </summary>
        public string GetStatusName(RecruitPosition unit)
        {
            return CodeConvert.GetRecruitUnitStatus(unit.AnnouceStatus);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Changing the status filter rebinds at once, so GetDatasource runs with the new
        /// selection.
        /// </summary>
        private void drdApplicantType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.kdGrid.DataBind();
        }

        protected ICollection GetDatasource()
        {
            if (this.Condition == "initial")
            {
                return new ArrayList();
            }
            // As in RecruitInfo, an empty condition becomes "|" so the split always yields the two
            // parts used below.
            string conditionText = this.hdCondition.Value;
            if (conditionText == "")
            {
                conditionText = "|";
            }
            string[] conditionParts = conditionText.Split(new char[] { '|' });
            Guid groupID = new Guid("71d84a20-7a73-4907-9b9f-6241775c75d7");
            string[] userPermissionRanges = WebUtils.GetUserPermissionRanges(groupID);
            // SelectedIndex + 1 turns the drop-down position into the status number of the items
            // added in Page_Load: index 0 gives 1, index 2 gives 3.
            return RecruitPosition.GetList(userPermissionRanges, this.drdApplicantType.SelectedIndex + 1, conditionParts[0], conditionParts[1]);
        }

        protected string GetAnnouceType(object ty)
        {
            return CodeConvert.GetAnnouceType(ty);
        }

        private void InitializeComponent()
        {
            this.kdGrid.GetDataSource += new EventHandler(this.kdGrid_GetDataSource);
            this.lbQuery.Click += new EventHandler(this.lbQuery_Click);
            this.lbSubmit.Click += new EventHandler(this.lbSubmit_Click);
            this.drdApplicantType.SelectedIndexChanged += new EventHandler(this.drdApplicantType_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Headers are reset on every bind so they follow the current culture, and the eighth
        /// column gets the publish type header.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            this.kdGrid.Columns[1].HeaderText = HRResource.GetResource("招聘职位", "009039047326");
            this.kdGrid.Columns[2].HeaderText = HRResource.GetResource("招聘部门", "009039047327");
            this.kdGrid.Columns[3].HeaderText = HRResource.GetResource("人数", "009039046915") + "(" + HRResource.GetResource("编制", "009039047328") + "/" + HRResource.GetResource("非编制", "009039047329") + ")";
            this.kdGrid.Columns[4].HeaderText = HRResource.GetResource("招聘活动", "009039047136");
            this.kdGrid.Columns[5].HeaderText = HRResource.GetResource("发布状态", "009039047330");
            this.kdGrid.Columns[6].HeaderText = HRResource.GetResource("发布时间", "009039047331");
            this.kdGrid.Columns[7].HeaderText = HRResource.GetResource("发布类型", "009039047332");
            this.kdGrid.DataSource = this.GetDatasource();
            this.kdGrid.DataKeyField = "ID";
        }

        private void lbQuery_Click(object sender, EventArgs e)
        {
            this.kdGrid.DataBind();
        }

        private void lbSubmit_Click(object sender, EventArgs e)
        {
            string selectedIds = this.hdSelectIds.Value;
            try
            {
                // Empty entries are skipped, such as the one after the trailing comma in "a,b,".
                foreach (string positionId in selectedIds.Split(new char[] { ',' }))
                {
                    if (positionId != "")
                    {
                        RecruitPosition position = new RecruitPosition(new Guid(positionId));
                        if (position != null)
                        {
                            // A value of 3 closes the position and leaves its announce type and
                            // date as they were. Any other value marks it published (status 2),
                            // stores the value as the announce type and stamps the current time.
                            int selectedStatus = int.Parse(this.hdStatus.Value);
                            if (selectedStatus != 3)
                            {
                                position.AnnouceStatus = 2;
                                position.AnnouceType = selectedStatus;
                                position.AnnouceDate = DateTime.Now;
                            }
                            else
                            {
                                position.AnnouceStatus = 3;
                            }
                            // Each position is saved on its own, so an exception part-way leaves
                            // earlier positions saved and later ones unchanged.
                            position.Save();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The error is shown as a warning, and the grid is still rebound below.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", exception.Message, exception.StackTrace));
            }
            this.kdGrid.DataBind();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(RecruitInfoList));
            this.MyBanner1.text = HRResource.GetResource("招聘信息管理", "009039047321");
            if (!base.IsPostBack)
            {
                try
                {
                    // A failure here goes to the error page and skips filling the drop-down and
                    // binding the grid.
                    SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception exception)
                {
                    KDBasePage.RedirectErrorPage(this, exception);
                    return;
                }
                // Item values 1 to 3 must stay in this order because GetDatasource uses
                // SelectedIndex + 1, not the value.
                this.drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("未发布", "009039047323"), "1"));
                this.drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("已发布", "009039047324"), "2"));
                this.drdApplicantType.Items.Add(new ListItem(HRResource.GetResource("已关闭", "009039047325"), "3"));
                this.drdApplicantType.SelectedIndex = 0;
                this.Condition = base.Request["Condition"];
                // An optional "selectindex" query value preselects a status and has to match one
                // of the item values "1", "2" or "3".
                string selectIndex = base.Request["selectindex"];
                if (selectIndex != null)
                {
                    this.drdApplicantType.SelectedValue = selectIndex;
                }
                // Exposes each row's AnnouceType to the client as the itemAnnouceType attribute.
                this.kdGrid.RequireGenerateAttributes.Add("itemAnnouceType", "AnnouceType");
                this.kdGrid.DataBind();
            }
        }
    }
}
