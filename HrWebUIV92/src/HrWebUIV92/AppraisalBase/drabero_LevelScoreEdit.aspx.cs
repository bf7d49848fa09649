/*
 * Dialog for adding or editing one level score within a level score group. Page_Load reads groupId
 * and pageType from the query string on every request. On first load it either prepares an empty
 * form, or, when levelscoreId is given, fills the form from that LevelScore and locks the value if
 * the group is referenced by a solution. lbnSave_Click checks the group and the name, refuses new
 * levels in a referenced group, then saves. It then either closes the window or, with continuous
 * add checked, clears the form for the next entry.
 */
namespace HrWebUIV92.AppraisalBase
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class LevelScoreEdit : KDBasePage
    {
        protected KDErpButton btn_sure_1;
        protected KDErpButton btn_cancel_1;
        protected LinkButton lbnSave;
        protected Label lbStatus;
        protected CheckBox chkContinous;
        protected TextBox txtOrderIndex;
        protected DropDownList ddlDefault;
        protected TextBox txtName;
        protected HtmlForm LevelScoreGroupEdit;
        protected TextBox txtValue;
        protected TextBox txtDescription;
        protected Literal ltScript;
        protected global::System.Web.UI.WebControls.Label MessInfo;
        /// <summary>
        /// Plain field re-read from the query string on each request. It stays Guid.Empty when
        /// groupId is missing.
        /// </summary>
        protected Guid GroupID = Guid.Empty;
        protected decimal pointsystem;
        /// <summary>
        /// Defaults to 0 when pageType is absent, and is cast to LevelTypeEnum for the reference
        /// checks.
        /// </summary>
        protected int pageType;
        /// <summary>
        /// Not kept in view state, so lbnSave_Click recomputes it instead of relying on the value
        /// from first load.
        /// </summary>
        protected bool isRefFlag;
        protected bool _isRefresh;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(LevelScoreEdit));
            this.lbStatus.Text = "";
            if ((this.Request.QueryString["groupId"] != null) && (this.Request.QueryString["groupId"] != ""))
            {
                this.GroupID = new Guid(this.Request.QueryString["groupId"]);
            }
            if ((this.Request.QueryString["pageType"] != null) && (this.Request.QueryString["pageType"] != ""))
            {
                this.pageType = Convert.ToInt32(this.Request.QueryString["pageType"]);
            }
            // Loaded on every request from GroupID, including when GroupID is Guid.Empty.
            this.pointsystem = LevelScoreGroup.GetGroupScoreMetric(this.GroupID);
            if (!this.IsPostBack)
            {
                this.chkContinous.Text = HRResource.GetResource("连续添加", "009036039699");
                this.isRefFlag = LevelScoreGroup.IsExistRefSolution(this.GroupID, (LevelTypeEnum)this.pageType);
                if ((this.Request.QueryString["levelscoreId"] != null) && (this.Request.QueryString["levelscoreId"].ToString() != string.Empty))
                {
                    Guid levelScoreId = new Guid(this.Request.QueryString["levelscoreId"].ToString());
                    LevelScore score = new LevelScore(levelScoreId);
                    this.txtName.Text = score.Name;
                    this.txtOrderIndex.Text = score.Code;
                    // A zero or blank value shows "0". Otherwise the "#.###0" format gives four
                    // decimals and ".0000" is removed, so 85 shows "85" while 7.25 shows "7.2500".
                    if ((score.FValue.ToString().Trim() == "") || (score.FValue.ToString().Trim() == "0"))
                    {
                        this.txtValue.Text = "0";
                    }
                    else
                    {
                        this.txtValue.Text = score.FValue.ToString("#.###0").Replace(".0000", "");
                    }
                    this.txtDescription.Text = score.Description;
                    // Continuous add is hidden when editing, so it applies only to new levels.
                    this.chkContinous.Visible = false;
                    // When the group is referenced by a solution, the value becomes read-only with
                    // style kdtext1 and a notice is shown. The name and other fields stay
                    // editable.
                    if (this.isRefFlag)
                    {
                        this.txtValue.ReadOnly = true;
                        this.txtValue.CssClass = "kdtext1";
                        this.MessInfo.Text = HRResource.GetResource("此等级已经被引用分数不能修改", "009036040671");
                    }
                }
            }
        }
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.lbnSave.Click += new EventHandler(this.lbnSave_Click);
            this.Load += new EventHandler(this.Page_Load);
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
        }
        private void lbnSave_Click(object sender, EventArgs e)
        {
            // Computed from the trimmed name before the group check and reused by both the edit
            // branch and the add branch.
            bool exitName = LevelScore.ExistNameByGroup(this.GroupID, this.txtName.Text.Trim());
            // An empty GroupID only produces a status message, and nothing is saved.
            if (this.GroupID == Guid.Empty)
            {
                this.lbStatus.Text = "The Group ID is NULL," + HRResource.GetResource("保存失败！", "009036039880");
            }
            else
            {
                try
                {
                    this.isRefFlag = LevelScoreGroup.IsExistRefSolution(this.GroupID, (LevelTypeEnum)this.pageType);
                    LevelScore levelscore;
                    if ((this.Request.QueryString["levelscoreId"] != null) && (this.Request.QueryString["levelscoreId"].ToString() != string.Empty))
                    {
                        levelscore = new LevelScore(new Guid(this.Request.QueryString["levelscoreId"]));
                        // Editing may keep its own name. The warning fires only when the name
                        // exists in the group and differs from this level's stored name.
                        if (exitName && (levelscore.Name != this.txtName.Text.Trim()))
                        {
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("等级名称已经存在!", "009036040632"), ""));
                            return;
                        }
                    }
                    else if (!this.isRefFlag)
                    {
                        // For a new level in an unreferenced group, any existing name in the group
                        // blocks the save.
                        if (exitName)
                        {
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("等级名称已经存在!", "009036040632"), ""));
                            return;
                        }
                        levelscore = new LevelScore();
                        levelscore.ID = Guid.NewGuid();
                    }
                    else
                    {
                        // New levels are refused in a referenced group: the script alerts and
                        // closes the window without saving.
                        this.ltScript.Text = "alert('" + HRResource.GetResource("此等级分组已经被引用不能做新增操作！", "009036040672") + "');window.close();";
                        return;
                    }
                    // Both branches reach here with a non-empty ID. GroupId is parsed from the
                    // query string again.
                    if (levelscore.ID != Guid.Empty)
                    {
                        levelscore.Name = this.txtName.Text;
                        levelscore.Code = this.txtOrderIndex.Text.Trim();
                        levelscore.GroupId = new Guid(this.Request.QueryString["groupId"]);
                        // A non-numeric value makes Convert.ToDecimal throw, which lands in the
                        // catch below as a failed save.
                        levelscore.FValue = Convert.ToDecimal(this.txtValue.Text.Trim());
                        levelscore.Description = this.txtDescription.Text.Trim();
                        levelscore.Save();
                    }
                    this._isRefresh = true;
                    // With continuous add, the form is cleared and stays open with a green
                    // message. Otherwise the window closes.
                    if (this.chkContinous.Checked)
                    {
                        this.lbStatus.ForeColor = Color.Green;
                        this.lbStatus.Text = HRResource.GetResource("保存成功！", "009036040088");
                        this.txtName.Text = "";
                        this.txtOrderIndex.Text = "";
                        this.txtValue.Text = "";
                        this.txtDescription.Text = "";
                    }
                    else
                    {
                        this.ltScript.Text = "window.close();";
                    }
                }
                catch (Exception err)
                {
                    // Any failure, including a bad number or a Save exception, shows a red status
                    // line plus a warning carrying the exception text.
                    this.lbStatus.ForeColor = Color.Red;
                    this.lbStatus.Text = HRResource.GetResource("保存失败！", "009036039880");
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！", "009036039880"), err.Message));
                }
            }
        }
    }
}
