/*
 * Edit dialog for a configure-item scheme's code, name and remark. It is opened either to rename
 * an existing scheme (pagetype "modifyname") or with another page type. Page_Load reads schemeid
 * on every request into _schemeID. On first load it keeps the scheme's version number and, when
 * renaming, copies the scheme's fields into the text boxes. lbnSave_Click runs IsValidatable,
 * which shows the first failed rule as a warning, then writes the text boxes back through
 * APConfigureItemScheme and closes the window by script. Values needed across the postback are
 * kept in view state properties.
 */
namespace HrWebUIV92.AppraisalBase
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ConfigureItemSchemeEdit : KDBasePage
    {
        protected KDErpButton btn_sure_1;
        protected KDErpButton btn_cancel_1;
        protected LinkButton lbnSave;
        protected TextBox txtCode;
        protected TextBox txtValue;
        protected TextBox txtRemark;
        protected Literal ltScript;
        /// <summary>
        /// Parsed from the query string on each request, not kept in view state. It stays
        /// Guid.Empty when schemeid is missing.
        /// </summary>
        protected Guid _schemeID = Guid.Empty;
        /// <summary>
        /// Starts false on each request and is set to true only after the save path finishes
        /// without an exception.
        /// </summary>
        protected bool IsRefresh;

        protected string NewID
        {
            get
            {
                if (this.ViewState["NewID"] != null)
                {
                    return (string)this.ViewState["NewID"];
                }
                return "";
            }
            set
            {
                this.ViewState["NewID"] = value;
            }
        }

        protected string Code
        {
            get
            {
                if (this.ViewState["Code"] != null)
                {
                    return (string)this.ViewState["Code"];
                }
                return "";
            }
            set
            {
                this.ViewState["Code"] = value;
            }
        }

        protected string SchemeName
        {
            get
            {
                if (this.ViewState["SchemeName"] != null)
                {
                    return (string)this.ViewState["SchemeName"];
                }
                return "";
            }
            set
            {
                this.ViewState["SchemeName"] = value;
            }
        }

        protected string Remark
        {
            get
            {
                if (this.ViewState["Remark"] != null)
                {
                    return (string)this.ViewState["Remark"];
                }
                return "";
            }
            set
            {
                this.ViewState["Remark"] = value;
            }
        }

        /// <summary>
        /// Captured from the scheme on first load and written back unchanged in lbnSave_Click. The
        /// saved scheme therefore carries the version read when the dialog opened, not one read at
        /// save time.
        /// </summary>
        protected string VersionNumber
        {
            get
            {
                if (this.ViewState["VersionNumber"] != null)
                {
                    return (string)this.ViewState["VersionNumber"];
                }
                return "";
            }
            set
            {
                this.ViewState["VersionNumber"] = value;
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ConfigureItemSchemeEdit));
            // Read on postbacks too, because _schemeID is a plain field and is lost between
            // requests.
            if ((this.Request.QueryString["schemeid"] != null) && (this.Request.QueryString["schemeid"] != ""))
            {
                this._schemeID = new Guid(this.Request.QueryString["schemeid"]);
            }
            if (!this.IsPostBack)
            {
                string pageType = "";
                // Any non-empty pagetype loads the scheme to capture VersionNumber, even when it
                // is not "modifyname".
                if ((this.Request.QueryString["pagetype"] != null) && (this.Request.QueryString["pagetype"] != ""))
                {
                    pageType = this.Request.QueryString["pagetype"].ToString();
                    APConfigureItemScheme scheme = new APConfigureItemScheme(this._schemeID);
                    this.VersionNumber = scheme.VersionNumber;
                }
                // Only "modifyname" fills the text boxes. Other page types start with empty
                // fields.
                if (pageType == "modifyname")
                {
                    APConfigureItemScheme scheme2 = new APConfigureItemScheme(this._schemeID);
                    this.txtCode.Text = scheme2.Code;
                    this.txtValue.Text = scheme2.Name;
                    this.txtRemark.Text = scheme2.Remark;
                    this.VersionNumber = scheme2.VersionNumber;
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit. Besides wiring events, it sets the page
            // ID and the localized button labels.
            this.InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.lbnSave.Click += new EventHandler(this.lbnSave_Click);
            this.ID = "ConfigureItemSchemeEdit";
            this.Load += new EventHandler(this.Page_Load);
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036040611");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036040612");
        }
        private void lbnSave_Click(object sender, EventArgs e)
        {
            string pageType = "";
            // pagetype is read from the query string again because it is not stored in view state.
            if ((this.Request.QueryString["pagetype"] != null) && (this.Request.QueryString["pagetype"] != ""))
            {
                pageType = this.Request.QueryString["pagetype"].ToString();
            }
            if (this.IsValidatable(pageType))
            {
                // Copies the posted text boxes into view state, so the values saved below are the
                // ones posted with this request.
                this.Code = this.txtCode.Text;
                this.SchemeName = this.txtValue.Text;
                this.Remark = this.txtRemark.Text;
                try
                {
                    APConfigureItemScheme scheme;
                    // Renaming reloads the scheme by _schemeID and overwrites its code, name,
                    // remark and version before Save.
                    if (pageType == "modifyname")
                    {
                        scheme = new APConfigureItemScheme(this._schemeID);
                        scheme.Code = this.Code;
                        scheme.Name = this.SchemeName;
                        scheme.Remark = this.Remark;
                        scheme.VersionNumber = this.VersionNumber;
                        scheme.Save();
                    }
                    else
                    {
                        scheme = new APConfigureItemScheme();
                        // For any other page type, a fresh Guid string is stored in NewID.
                        this.NewID = Guid.NewGuid().ToString();
                    }
                    // Both branches set IsRefresh and emit window.close(), so the dialog closes
                    // when no exception is thrown.
                    this.IsRefresh = true;
                    this.ltScript.Text = "window.close();";
                }
                catch (Exception ex)
                {
                    // Any exception from loading or saving shows a warning with the exception
                    // text, and the dialog stays open.
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("保存失败！", "009036040604"), ex.Message));
                }
            }
        }

        /// <summary>
        /// Checks run in order, stop at the first failure, and each failure registers its own
        /// warning. For "modifyname" the order is default scheme, referenced scheme, then duplicate
        /// name and code through the overloads that also take _schemeID. Any other page type checks
        /// only duplicate name and code. Both texts are checked as posted, without trimming.
        /// </summary>
        private bool IsValidatable(string sPageType)
        {
            APConfigureItemScheme scheme = new APConfigureItemScheme();
            if (sPageType == "modifyname")
            {
                if (scheme.IsDefault(this._schemeID))
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("该方案为默认方案，不能修改方案名称！", "009036040619"), ""));
                    return false;
                }
                if (scheme.IsUsed(this._schemeID))
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("该方案已经被引用，不能修改方案名称！", "009036040620"), ""));
                    return false;
                }
                if (scheme.IsExistSchemeName(this._schemeID, this.txtValue.Text))
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("方案名称已经存在！", "009036040610"), ""));
                    return false;
                }
                if (scheme.IsExistSchemeCode(this._schemeID, this.txtCode.Text))
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("编码已经存在！", "009036040618"), ""));
                    return false;
                }
                return true;
            }
            if (scheme.IsExistSchemeName(this.txtValue.Text))
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("方案名称已经存在！", "009036040610"), ""));
                return false;
            }
            if (scheme.IsExistSchemeCode(this.txtCode.Text))
            {
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("编码已经存在！", "009036040618"), ""));
                return false;
            }
            return true;
        }
    }
}
