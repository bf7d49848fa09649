/*
 * Serves the create-or-rename dialog for a test paper, which has a name and an organizational
 * unit. Page_Load builds a comma-joined permission range string on every request. On the first
 * request with a pid, it also fills the name and unit fields from the stored paper and keeps the
 * loaded name in view state. btnOK_Click validates the fields. It then updates the paper named by
 * pid, or creates a new one, after checking for a same-named paper in the unit. On success
 * closewindow emits script that closes the window with a true return value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.RCManage
{
	public class PaperEdit : KDBasePage
    {	
        protected KDErpButton imgCancel;
        protected System.Web.UI.WebControls.TextBox qname;
        protected System.Web.UI.WebControls.TextBox qunitname;
        protected KDErpButton btnOK;
        protected System.Web.UI.HtmlControls.HtmlInputHidden unitid;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// Comma-joined permission codes, rebuilt on every request by Page_Load; for codes
        /// {"A","B"} it becomes "A,B", and an empty set leaves it "".
        /// </summary>
        protected string rangeCodes = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PaperEdit));
            #region 权限
            string[] permandRange = WebUtils.GetPermissionCode(new Guid("ab9001a8-9911-4224-b148-0057906b36a1"));
            string scode = string.Empty;
            // A comma goes before every code except the first, so the string has no leading or
            // trailing separator.
            foreach (string str in permandRange)
            {
                if (scode != string.Empty)
                {
                    scode += ",";
                }
                scode += str;
            }
            rangeCodes = scode;
            #endregion

            // The fields are filled only on the first request; on postbacks the text boxes keep
            // what the user typed.
            if (!IsPostBack)
            {
                // A non-empty pid means an existing paper is being edited or viewed; without it
                // the page creates a new paper.
                if (Request["pid"] != null && Request["pid"] != string.Empty)
                {
                    // view=true hides the OK button, so the form can be read but not saved.
                    if (Request["view"] == "true")
                    {
                        btnOK.Visible = false;
                    }
                    Paper p = new Paper(new Guid(Request["pid"].ToString()));
                    qname.Text = p.Name;
                    // The name as loaded is kept so btnOK_Click can tell whether the user changed
                    // it.
                    this.ViewState["QName"] = p.Name;
                    qunitname.Text = OrganizationalUnit.GetOrganizationalUnit(p.UnitID).FullName;
                    // btnOK_Click parses this hidden value with new Guid, so it must hold a Guid
                    // string before saving or the save throws FormatException.
                    unitid.Value = p.UnitID.ToString();
                }
            }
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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            this.btnOK.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        /// <summary>
        /// 数据有效性验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Empty or whitespace-only names are rejected; each message is registered under a
            // fresh Guid key, so no two script blocks collide.
            if (qname.Text == string.Empty || qname.Text.Trim().Length == 0)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                                                              HRResource.GetResource("试卷名称不能为空！", "009039044606"), HRResource.GetResource("试卷名称不能为空！", "009039044606")));
                return;
            }
            else if (qname.Text.Trim().Length > 100)
            {
                // The limit counts characters of the trimmed name, so a 101-character name is
                // rejected and a 100-character one passes.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                                                             HRResource.GetResource("试卷名称长度不能超过100字节!", "009039044614"), HRResource.GetResource("试卷名称长度不能超过100字节!!", "009039044615")));
                return;
            }
            if (qunitname.Text == string.Empty || qunitname.Text.Trim().Length == 0)
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",
                                                              HRResource.GetResource("试卷部门不能为空！", "009039044607"), HRResource.GetResource("试卷部门不能为空！", "009039044607")));
                return;
            }

            if (Request["pid"] != null && Request["pid"] != string.Empty)
            {
                // The comparison uses the untrimmed text, so only an exactly unchanged name takes
                // this branch. That branch saves the unit without the duplicate-name lookup.
                if (this.ViewState["QName"] != null && this.ViewState["QName"].ToString() == qname.Text)
                {
                    Paper update_paper = new Paper(new Guid(Request["pid"].ToString()));
                    update_paper.Name = qname.Text;
                    update_paper.UnitID = new Guid(unitid.Value.ToString());
                    update_paper.Save();
                    closewindow();
                    return;
                }
                Paper p_paper = null;
                // A changed name is checked against the trimmed text within the chosen unit; the
                // name saved is the untrimmed text.
                if (Paper.IsHasExportToUnit(qname.Text.Trim(), new Guid(unitid.Value)) == false)
                {
                    p_paper = new Paper(new Guid(Request["pid"].ToString()));
                    p_paper.Name = qname.Text;
                    p_paper.UnitID = new Guid(unitid.Value.ToString());
                    p_paper.Save();
                    closewindow();
                }
                else
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice",
                                                                 HRResource.GetResource("已存在同名的试卷！", "009039044617"), HRResource.GetResource("已存在同名的试卷！", "009039044617")));
                }
            }
            else
            {
                if (Paper.IsHasExportToUnit(qname.Text.Trim(), new Guid(unitid.Value)) == false)
                {
                    // New papers get a fresh Guid, a total score of 0 and IsUsed 0.
                    Paper p_paper = new Paper();
                    p_paper.ID = Guid.NewGuid();
                    p_paper.Name = qname.Text;
                    p_paper.UnitID = new Guid(unitid.Value.ToString());
                    p_paper.TotalScore = 0m;
                    p_paper.IsUsed = 0;
                    // Converting through the long date string drops the time, so a save at 14:35
                    // stores that day at 00:00.
                    p_paper.CreateDate = Convert.ToDateTime(System.DateTime.Now.ToLongDateString());
                    p_paper.Save();
                    closewindow();
                }
                else
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice",
                                                              HRResource.GetResource("已存在同名的试卷！", "009039044617"), HRResource.GetResource("已存在同名的试卷！", "009039044617")));
                }
            }
        }

        private void closewindow()
        {
            // The literal's script sets pagereturnvalue to true and closes the window; it runs
            // only after a successful save.
            this.ltscript.Text = "pagereturnvalue=true;window.close();";
        }

    }
}
