/*
 * Lists recruitment positions in a grid and lets the signed-in user apply for one of them. The
 * grid asks for rows through its GetDataSource event. That handler sets localized column headers
 * and calls GetDatasource, which filters with the value in the hdCondition hidden field. Query and
 * submit clicks both rebind the grid. Submitting first records an application by the current
 * user's employee for the position ID held in hdSelectIds, then writes a browser alert with the
 * result.
 */
namespace HrWebUIV92.RCManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using System;
    using System.Collections;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class RecruitInfo : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Set from the "condition" query value on the first request only; on postbacks it stays
        /// null, so the "initial" shortcut in GetDatasource affects only the first render.
        /// </summary>
        protected string Condition;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected HtmlInputHidden hdCondition;
        protected HtmlInputHidden hdSelectIds;
        protected LinkButton lbQuery;
        protected LinkButton lbSubmit;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// Returns an empty string when the position has no job or the job has no category, so the
        /// grid cell stays blank.
        /// </summary>
        public string GetCategory(RecruitPosition unit)
        {
            Position position = new Position(unit.PositionID);
            if ((position == null) || (position.Job == null) || (position.Job.Category == null))
            {
                return "";
            }
            return position.Job.Category.Name;
        }

        /// <summary>
        /// Formats the two head counts as "ReqNumber/ReqTempNumber", for example 3 and 1 give
        /// "3/1".
        /// </summary>
        public string GetPosNumber(RecruitPosition unit)
        {
            int reqNumber = unit.ReqNumber;
            return (reqNumber.ToString() + "/" + unit.ReqTempNumber.ToString());
        }

        /// <summary>
        /// The announce date is shown only once AnnouceStatus reaches 2 or higher; lower statuses
        /// show "--".
        /// </summary>
        public string GetStatusDate(RecruitPosition unit)
        {
            string statusDate = "--";
            if (unit.AnnouceStatus >= 2)
            {
                statusDate = unit.AnnouceDate.ToString();
            }
            return statusDate;
        }

        /// <summary>
        /// Handlers are wired before base.OnInit so the Load handler is attached before the page
        /// raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        protected ICollection GetDatasource()
        {
            if (this.Condition == "initial")
            {
                return new ArrayList();
            }
            string conditionValue = this.hdCondition.Value;
            // An empty field becomes "|", which splits into two empty strings so both indexes
            // below exist.
            if (conditionValue == "")
            {
                conditionValue = "|";
            }
            string[] conditionParts = conditionValue.Split(new char[] { '|' });
            string[] userPermissionRanges = new string[] { "KD01" };
            return RecruitPosition.GetList(userPermissionRanges, conditionParts[0], conditionParts[1]);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.lbQuery.Click += new EventHandler(this.lbQuery_Click);
            this.lbSubmit.Click += new EventHandler(this.lbSubmit_Click);
            this.kdGrid.GetDataSource += new EventHandler(this.kdGrid_GetDataSource);
        }

        /// <summary>
        /// Runs on every bind, so headers are rebuilt in the current culture before the data source
        /// is assigned.
        /// </summary>
        private void kdGrid_GetDataSource(object sender, EventArgs e)
        {
            this.kdGrid.Columns[1].HeaderText = HRResource.GetResource("招聘职位", "009039047223");
            this.kdGrid.Columns[2].HeaderText = HRResource.GetResource("招聘部门", "009039047138");
            this.kdGrid.Columns[3].HeaderText = HRResource.GetResource("人数", "009039046915") + "(" + HRResource.GetResource("编制", "009039047307") + "/" + HRResource.GetResource("非编制", "009039047308") + ")";
            this.kdGrid.Columns[4].HeaderText = HRResource.GetResource("招聘活动", "009039047136");
            this.kdGrid.Columns[5].HeaderText = HRResource.GetResource("发布时间", "009039047309");
            this.kdGrid.Columns[6].HeaderText = HRResource.GetResource("职务类型", "009039047258");
            this.kdGrid.DataSource = this.GetDatasource();
            this.kdGrid.DataKeyField = "ID";
        }

        private void lbQuery_Click(object sender, EventArgs e)
        {
            this.kdGrid.DataBind();
        }

        private void lbSubmit_Click(object sender, EventArgs e)
        {
            string selectedId = this.hdSelectIds.Value;
            try
            {
                // The application is recorded for the employee who owns the current login user.
                User currentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                Employee owner = currentUser.Owner;
                RecruitPosition unit = new RecruitPosition(new Guid(selectedId));
                if (unit != null)
                {
                    unit.AppPosition(owner.ID, owner.Name, owner.Sex, owner.EMail, owner.Birthday);
                }
                else
                {
                    base.Response.Write("<script language='javascript'>alert('" + HRResource.GetResource("该职位不存在，可能刚刚被删除！", "009039047311") + "');</script>");
                }
                // English text gets spaces around the position name; other cultures join the
                // pieces directly.
                if (base.CultureName.ToLower() == "en")
                {
                    base.Response.Write(string.Concat(new object[] { "<script language='javascript'>alert('", HRResource.GetResource("应聘职位", "009039047312"), " ", EncodeScriptString(unit.PositionName), " ", HRResource.GetResource("成功！", "009033039282"), "');</script>" }));
                }
                else
                {
                    base.Response.Write(string.Concat(new object[] { "<script language='javascript'>alert('", HRResource.GetResource("应聘职位", "009039047312"), EncodeScriptString(unit.PositionName), HRResource.GetResource("成功！", "009033039282"), "');</script>" }));
                }
            }
            catch (Exception exception)
            {
                // A fresh GUID key keeps this script block from clashing with any other registered
                // block.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", exception.Message, exception.StackTrace));
            }
            this.kdGrid.DataBind();
        }

        /// <summary>
        /// Escapes text for a single-quoted JavaScript literal, handling backslashes first so the
        /// backslashes added later are not doubled again. For example O'Neil becomes O\'Neil, and
        /// angle brackets become \x3c and \x3e so the text cannot close the script element. Null
        /// yields an empty string.
        /// </summary>
        private static string EncodeScriptString(string s)
        {
            if (s == null)
            {
                return "";
            }
            return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(RecruitInfo), true);
            this.MyBanner1.text = HRResource.GetResource("内部招聘信息", "009039047306");
            if (!base.IsPostBack)
            {
                this.Condition = base.Request["condition"];
                // Exposes each row's PositionID to the client as the itemPositionId attribute.
                this.kdGrid.RequireGenerateAttributes.Add("itemPositionId", "PositionID");
                this.kdGrid.DataBind();
            }
        }
    }
}
