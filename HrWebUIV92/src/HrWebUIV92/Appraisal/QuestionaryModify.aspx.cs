/*
 * A dialog for creating or editing a questionnaire: its name, company and score range. The hidden
 * logid field decides the mode, empty for create and the questionnaire id for edit. On the first
 * request the company list is filled from the companies the user is permitted to see, and in edit
 * mode the saved values are loaded unless the questionnaire is already referenced. OKBtn_Click
 * checks the name is unique per company, then creates or updates and writes a script that sets
 * m_dictReturn to the id and closes the window. Errors raised while saving are shown as a warning
 * script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class QuestionaryModify : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.LinkButton OKBtn;
        protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hidLevelScoreMetric;
        protected System.Web.UI.WebControls.TextBox txtPointLow;
        protected System.Web.UI.WebControls.TextBox txtPointHigh;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.WebControls.TextBox txtCompany;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompanyId;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;
        protected System.Web.UI.WebControls.Literal ltscript;

        public QuestionaryModify()
        {
            // Page_Init runs InitializeComponent during Init, so the Click and Load handlers are
            // attached before Load fires.
            Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(QuestionaryModify));
            if (!IsPostBack)
            {
                // Only companies within this permission's codes reach the dropdown.
                string[] s = WebUtils.GetPermissionCode(new Guid("90d234b9-58d6-4f61-9d9c-b1426de39258"));

                ddlCompany.DataValueField = "ID";
                ddlCompany.DataTextField = "Name";
                ddlCompany.DataSource = WebUtils.GetCompanyList(s);
                ddlCompany.DataBind();

                string id = Request["logid"];
                // A missing or empty logid puts the dialog in create mode.
                if (id == null || id == "")
                {
                    this.logid.Value = "";
                }
                else
                {
                    this.logid.Value = id;
                    Questionary q = Questionary.GetQuestionary(new Guid(logid.Value));
                    //引用
                    if (q.IsReference)
                    {
                        // A referenced questionnaire cannot be edited: m_dictReturn is cleared,
                        // the window closes and no fields are filled.
                        this.ltscript.Text = "alert('" + HRResource.GetResource("此问卷已经被引用，不能修改！", "009036043438") + "');m_dictReturn=null; window.close();";
                        return;
                    }

                    txtName.Text = q.Name;
                    txtCompany.Text = q.CompanyName;
                    this.hdCompanyId.Value = q.CompanyID.ToString();
                    this.txtPointLow.Text = q.PointFrom.ToString();
                    this.txtPointHigh.Text = q.PointTo.ToString();

                    //取得自动打分区间数
                    this.hidLevelScoreMetric.Value = LevelScoreGroup.GetMaxGroupScoreMetric(new Guid(id)).ToString();

                    //设定下拉菜单
                    for (int i = 0; i < this.ddlCompany.Items.Count; i++)
                    {
                        if (new Guid(this.ddlCompany.Items[i].Value) == q.CompanyID)
                        {
                            this.ddlCompany.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        #region Web Form Designer generated code

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
        }

        #endregion

        private void OKBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Create mode: the name must not already exist for the selected company.
                if (logid.Value == "")
                {
                    if (Questionary.ExistName(new Guid(this.ddlCompany.SelectedItem.Value), this.txtName.Text))
                    {
                        this.lbError.Text = HRResource.GetResource("此问卷名称已经存在！", "009036043401");
                        return;
                    }

                    // int.Parse throws on non-numeric score bounds; the catch below shows that
                    // message as a warning.
                    string qid = Questionary.CreateQuestionary(this.txtName.Text,
                        new Guid(this.ddlCompany.SelectedItem.Value),
                        int.Parse(this.txtPointLow.Text),
                        int.Parse(this.txtPointHigh.Text),
                        DateTime.Today).ToString();
                    this.logid.Value = qid;

                    // The new id goes back to the opener through m_dictReturn before the window
                    // closes.
                    this.ltscript.Text = "m_dictReturn = '" + logid.Value + "'; window.close();";
                }
                else
                {
                    // Edit mode passes the current id to ExistName as well as the company and
                    // name.
                    if (Questionary.ExistName(new Guid(this.ddlCompany.SelectedItem.Value), this.txtName.Text, this.logid.Value))
                    {
                        this.lbError.Text = HRResource.GetResource("此问卷名称已经存在！", "009036043401");
                        return;
                    }
                    Questionary q = Questionary.GetQuestionary(new Guid(logid.Value));

                    q.Update(this.txtName.Text,
                        this.ddlCompany.SelectedItem.Value,
                        int.Parse(this.txtPointLow.Text),
                        int.Parse(this.txtPointHigh.Text));

                    this.ltscript.Text = "m_dictReturn = '" + logid.Value + "'; window.close();";
                }
            }
            catch (Exception ex)
            {
                // A new GUID as the script key gives each warning its own registered block.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", ex.Message, ""));
            }

        }


    }
}
