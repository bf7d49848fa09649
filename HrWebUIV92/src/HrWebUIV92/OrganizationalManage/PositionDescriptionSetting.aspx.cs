/*
 * Shows one position's description for editing and saves it back. On the first request, Page_Load
 * takes the position ID from the pdid query value and keeps it in view state. It then fills the
 * name and unit labels and binds three grids: competency rows from PositionCompetency.List, the
 * description's duties and its extra requirements. It also copies purpose, description and
 * validity dates into the page's fields. A postback on the save button runs on_save, which reads
 * those fields back, checks the dates and calls the description's Update, with or without an end
 * date. The position ID in view state is the only state carried from the first load to the save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// PositionDescriptionSetting 的摘要说明。
    /// </summary>
    public class PositionDescriptionSetting : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal txtPurpose;
        protected System.Web.UI.WebControls.TextBox txtResp;
        /// <summary>
        /// Both hidden inputs carry dates as short date strings between server and browser, and
        /// on_save parses them back with DateTime.Parse.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
        protected System.Web.UI.WebControls.DataGrid dgItemList;
        protected System.Web.UI.WebControls.DataGrid dgDutyList;
        protected System.Web.UI.WebControls.DataGrid dgExtraReqList;
        protected System.Web.UI.WebControls.Literal txtDesc;
        protected System.Web.UI.WebControls.LinkButton btDelSkill;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.WebControls.LinkButton lbaddskill;
        protected System.Web.UI.WebControls.Literal PositionName;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal OrgUnitName;
        /// <summary>
        /// When checked, the position has no end date: hdEndDate is ignored on save and the shorter
        /// Update overload is used.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox PassByEndDate;

        /// <summary>
        /// Kept in view state because it is set only on the first request and on_save needs it on a
        /// postback; reading it before it is set unboxes null and throws.
        /// </summary>
        private Guid m_PositionID
        {
            get { return (Guid)this.ViewState["PositionID"]; }
            set { this.ViewState["PositionID"] = value; }
        }
        /// <summary>
        /// Assigned only during the first load and not stored in view state, so on postbacks it
        /// holds Guid.Empty.
        /// </summary>
        protected Guid m_PositionDescID;

        public PositionDescriptionSetting()
        {
            // Hooks Init so that Page_Init can run InitializeComponent, which attaches Page_Load
            // and the button click handlers before Load fires.
            Page.Init += new EventHandler(Page_Init);
        }
        #region IntializeGrid
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PositionDescriptionSetting));

            // The checkbox label and grid headers are set on every request, before the IsPostBack
            // branch.
            PassByEndDate.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("暂无截止日期", "009019029500");
            IniGrid();
            if (!IsPostBack)
            {
                // Throws if pdid is missing or is not a valid GUID string.
                m_PositionID = new Guid(Request.QueryString["pdid"]);
                Position position   = new Position(m_PositionID);
                PositionDescription description = position.Description;

                m_PositionDescID    = description.ID;
                PositionName.Text   = position.Name;
                OrgUnitName.Text    = position.OrganizationalUnit.Name;

                InitDataGrid(dgItemList);
                InitDataGrid(dgDutyList);
                InitDataGrid(dgExtraReqList);

                dgItemList_DataBind(position);
                dgDutyList_DataBind(position);
                dgExtraReqList_DataBind(position);

                txtPurpose.Text = TextToHtml(description.Purpose);
                txtDesc.Text    = TextToHtml(description.Description);
                DateTime date   = description.CreateTime;
                this.hdBeginDate.Value = date.ToShortDateString();
                // Both MinValue and the 1901-01-01 value mean no end date, so the hidden end date
                // is blanked and the checkbox is ticked.
                if(description.EndTime == System.DateTime.MinValue || description.EndTime == System.DateTime.Parse("1901-01-01"))
                {
                    this.hdEndDate.Value = "";
                    this.PassByEndDate.Checked = true;
                }
                else
                {
                    this.hdEndDate.Value = description.EndTime.ToShortDateString();
                }
            }
        }

        #region 给各控件赋text值
        private void IniGrid()
        {
            // Sets headers by position, so the grid's markup must declare at least five columns in
            // this order.
            dgItemList.Columns[0].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("素质指标内容", "009019030509");
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("要求级别", "009019030108");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("级别说明", "009019030510");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("级别备注", "009019030511");
            dgItemList.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("重要性", "009019030104");
        }
        #endregion

        #region InitGrid
        private void InitDataGrid(DataGrid grid)
        {
        }
        #endregion
        private void dgExtraReqList_DataBind(Position position)
        {
            PositionDescExtraReqCollection reqs = position.Description.ExtraReqs;

            // With DataKeyField set to ID, DataKeys[row.ItemIndex] yields each row's ID, which the
            // loop writes onto the rendered row as an itemid attribute.
            dgExtraReqList.DataKeyField = "ID";
            dgExtraReqList.DataSource = reqs;
            dgExtraReqList.DataBind();

            int i = 0;
            foreach (DataGridItem row in dgExtraReqList.Items)
            {
                row.Height = new Unit("20px");
                row.Attributes.Add("itemid", dgExtraReqList.DataKeys[row.ItemIndex].ToString());
                i++;
            }
        }
        private void dgDutyList_DataBind(Position position)
        {
            PositionDescDutyCollection duties = position.Description.Duties;

            dgDutyList.DataKeyField = "ID";
            dgDutyList.DataSource = duties;
            dgDutyList.DataBind();

            int i = 0;
            foreach (DataGridItem row in dgDutyList.Items)
            {
                row.Height = new Unit("20px");
                row.Attributes.Add("itemid", dgDutyList.DataKeys[row.ItemIndex].ToString());
                i++;
            }
        }
        private void dgItemList_DataBind(Position position)
        {
            // The returned table must contain an ID column for the DataKeyField below.
            DataTable dt = PositionCompetency.List(position.ID);

            dgItemList.DataKeyField = "ID";
            dgItemList.DataSource = dt;
            dgItemList.DataBind();

            int i = 0;
            foreach (DataGridItem row in dgItemList.Items)
            {
                row.Height = new Unit("20px");
                row.Attributes.Add("itemid", dgItemList.DataKeys[row.ItemIndex].ToString());
                i++;
            }
        }

        #endregion

        #region 操作

        private void on_del(object sender, System.EventArgs e)
        {
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btDelSkill.Click += new System.EventHandler(this.on_del);
            this.lbsave.Click += new System.EventHandler(this.on_save);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void ShowMessage(string message)
        {
            ltscript.Text = string.Format("alert(\"{0}\")", message);
        }
        private static string TextToHtml(string text)
        {
            // Encodes everything, then turns encoded br tags and newlines into real ones:
            // "a<br>b\nc" becomes "a<br>b<br>c", while "<b>" stays as "&lt;b&gt;".
            return HttpUtility.HtmlEncode(text).Replace("&lt;br&gt;", "<br>").Replace("\n", "<br>");
        }
        private void on_save(object sender, System.EventArgs e)
        {
            // Decoding reverses the entity encoding TextToHtml applied when the literal was
            // filled; br tags are left as they are.
            string crpurpose = HttpUtility.HtmlDecode(this.txtPurpose.Text);
            // Responsibilities are always saved as an empty string; txtResp is never read.
            string crresponsibilities = string.Empty;
            string crdescription = HttpUtility.HtmlDecode(txtDesc.Text);
            DateTime beginDate = System.DateTime.Parse(hdBeginDate.Value);
            if (!this.PassByEndDate.Checked)
            {
                DateTime endDate = System.DateTime.Parse(hdEndDate.Value);
                int define = System.DateTime.Compare(beginDate, endDate);
                // Compare returns zero or more when the end date is the same day as the begin date
                // or earlier, so the end date must be strictly later.
                if (define >= 0)
                {
                    this.ShowMessage(HRResource.GetResource("职位有限期的开始时间必须小于截止时间!", "009019030513"));
                    return;
                }
                else
                {
                    Position position = new Position(m_PositionID);
                    position.Description.Update(crpurpose, crresponsibilities, crdescription, beginDate, endDate);
                }
            }
            else
            {
                // The script literal is cleared only on this branch; the branch above leaves any
                // earlier script in place.
                this.ltscript.Text = string.Empty;
                Position position = new Position(m_PositionID);
                position.Description.Update(crpurpose, crresponsibilities, crdescription, beginDate);
            }
        }

    }
}
