/*
 * Edit dialog for one business type. Page_Load reads objTypeId and id from the query string on
 * every request and reloads the BusiType into _busiType, so the save handler works on fresh data.
 * The first request also fills the text boxes and locks them when the type is protected or
 * referenced. lknSave_Click checks the code and the name for clashes within the object type,
 * writes the fields back and saves. All feedback to the browser goes out as script in ltscript,
 * ending with a close script that sets m_dictReturn.
 */
namespace HrWebUIV92.Appraisal  
{
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.Web.UI.WebControls;
    
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.Training;
    using Kingdee.ERP.HRMS.BusinessFacade.Security;
    using Kingdee.ERP.HRMS.BusinessFacade.Recruitment;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.Query;
    
    public class BusiTypeModify : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;

        protected System.Web.UI.WebControls.LinkButton lknSave;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        /// <summary>
        /// Filled in Page_Load on each request, before any postback event handler runs.
        /// </summary>
        private Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiType _busiType;

        /// <summary>
        /// Flag kept in ViewState as a string; it reads "false" until a value is set.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                    return this.ViewState["IsRefresh"].ToString();
                return "false";
            }
            set { this.ViewState["IsRefresh"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BusiTypeModify));
            // Cleared first so that script from the previous response, kept in view state, is not
            // sent again.
            ltscript.Text = "";
            Guid id = Guid.Empty;
            try
            {
                // If either value is missing or id is not a Guid, the catch resets objTypeId to
                // "1" and leaves id empty, which leads to the not-found alert below.
                this.ViewState["objTypeId"] = Request.QueryString["objTypeId"].ToString();
                id = new Guid(Request.QueryString["id"].ToString());
            }
            catch
            {
                this.ViewState["objTypeId"] = "1";
                id = Guid.Empty;
            }

            if (id != Guid.Empty)
            {
                _busiType = BusiType.GetBusiType(id);
            }
            else
            {
                ltscript.Text = "alert('" + HRResource.GetResource("找不到数据！", "009036041823") + "');window.close();";
                return;
            }
            if (!IsPostBack)
            {
                // The code box is always disabled here, so the code keeps its stored value on
                // save.
                txtCode.Enabled = false;
                txtCode.Text = _busiType.Code;
                txtName.Text = _busiType.Name;
                txtComment.Text = _busiType.Description;
              
                // Protected or referenced types open read-only, with the OK button disabled.
                if (_busiType.IsForbid == (int)EnumBusiTypeIsProtect.ISPROTECT ||
                    CheckIsRef(Request["id"]))
                {
                    txtCode.Enabled = false;
                    txtName.Enabled = false;
                    txtComment.Enabled = false;
                    btn_sure_1.Enabled = false;
                }
            }
        }

        /// <summary>
        /// IsReference returns a string; any value other than the empty string, null included,
        /// counts as referenced.
        /// </summary>
        public bool CheckIsRef(string id)
        {
            bool IsRef = false;
            string refid = BusiType.IsReference(id);

            if (refid != "") IsRef = true;

            return IsRef;
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);

            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        private void lknSave_Click(object sender, EventArgs e)
        {
            try
            {
                string strCode = txtCode.Text;
                int ObjTypeID = 1;
                // "2" selects object type 2; any other stored value means 1.
                if (this.ViewState["objTypeId"].ToString() == "2")
                {
                    ObjTypeID = 2;
                }
                // Uniqueness is checked only when a value changed, so saving an unchanged code or
                // name does not clash with the record itself; the name is checked within
                // ObjTypeID.
                if (strCode != _busiType.Code)
                {
                    if (BusiType.IsExistBusiType(strCode, ObjTypeID))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该编码已经存在! ", "009036041824") + "')";
                        return;
                    }
                }
                string strName = txtName.Text;
                if (strName != _busiType.Name)
                {
                    if (BusiType.IsExistName(ObjTypeID, strName))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("该类别下已经存在相同的类别名称！", "009036041809") + "')";
                        return;
                    }
                }
             
                _busiType.Name = txtName.Text;
                _busiType.Code = txtCode.Text;
                _busiType.Description = txtComment.Text;
         
                // Saving always clears the protection flag and sets the object type from the query
                // value.
                _busiType.IsForbid = (int)EnumBusiTypeIsProtect.UNPROTECT;
                _busiType.ObjType = ObjTypeID;
                _busiType.Save();
                Window_Close();
            }
            catch (Exception ex)
            {
                // The localized message and the exception text are both URL-encoded and joined
                // with "~" in the ErrMsg value.
                string errormsg = Server.UrlEncode(HRResource.GetResource("修改业务类别失败！", "009036041826"));
                string error = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errormsg + "~" + error;
                Response.Redirect(url);
            }

        }

        /// <summary>
        /// Emits script that sets m_dictReturn to true and closes the dialog window.
        /// </summary>
        private void Window_Close()
        {
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
