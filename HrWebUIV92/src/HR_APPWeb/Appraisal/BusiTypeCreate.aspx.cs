/*
 * Adds one appraisal category (BusiType) from the code, name and description boxes. Page_Load
 * reads objTypeId from the query string into ViewState, and lknSave_Click reads it back to decide
 * which object type is checked and saved. Feedback reaches the browser as script text in ltscript,
 * which Page_Load clears on every request so an alert is rendered only once. After a save, the
 * page either resets its boxes for another entry or closes the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 新增考核类别页面
    /// </summary>
    public class BusiTypeCreate : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_sure_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.TextBox txtComment;
        protected System.Web.UI.WebControls.LinkButton lknSave;

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BusiTypeCreate));
            // Cleared on postbacks too, so a script set by an earlier click is not rendered again.
            ltscript.Text = "";
            // Load runs before the click handler, so this value is always in ViewState when
            // lknSave_Click reads it. Any value other than "2" is stored as "1".
            if (Request.QueryString["objTypeId"].ToString() == "2")
            {
                ViewState["objTypeId"] = "2";
            }
            else
            {
                ViewState["objTypeId"] = "1";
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lknSave.Click += new EventHandler(lknSave_Click);

            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
        }

        #endregion
        #region event response

        /// <summary>
        /// 点击保存按钮后新增一条考核类别数据
        /// </summary>
        private void lknSave_Click(object sender, EventArgs e)
        {
            try
            {
                string code = txtCode.Text.Trim();
                string name = txtName.Text;

                // Maps the ViewState text to 2 or 1. The duplicate checks and the saved record
                // both use this value.
                int objType = 1;
                if (ViewState["objTypeId"].ToString() == "2")
                {
                    objType = 2;
                }

                // The code check uses the trimmed code. Each failed check writes an alert and
                // returns before anything is saved.
                if (BusiType.IsExistBusiType(code, objType))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该编码已经存在！", "009036041803") + "');";
                    return;
                }
                // Names are checked within objType only, so the same name can exist under the
                // other object type.
                if (BusiType.IsExistName(objType, name))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该类别下已经存在相同的类别名称！", "009036041809") + "')";
                    return;
                }
                BusiType objecttype = new BusiType();
                // A new Guid identifies the record. IsForbid starts at 0 before Save writes the
                // record.
                objecttype.ID = Guid.NewGuid();

                objecttype.Name = txtName.Text.Trim();
                objecttype.Code = txtCode.Text.Trim();
                objecttype.Description = txtComment.Text.Trim();
                objecttype.IsForbid = 0;
                objecttype.ObjType = objType;

                objecttype.Save();

            }
            catch (Exception ex)
            {
                // Any exception from the checks or the save redirects to the error page. The
                // general message and the exception text are joined by "~", and each is
                // URL-encoded first.
                string eMsgShow = Server.UrlEncode(HRResource.GetResource("新建业务类别失败！", "009036041805"));

                string eMsg = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + eMsgShow + "~" + eMsg;
                Response.Redirect(url);
                return;
            }
            // Reached only after a successful save, because both alerts and the catch leave the
            // method early.
            if (this.cbxContinueAdd.Checked)
            {
                txtName.Text = "";
                // Refills the code box from ViewState["Code"] when a value is stored there,
                // otherwise clears it.
                if (ViewState["Code"] != null)
                {
                    txtCode.Text = ViewState["Code"].ToString();
                }
                else
                {
                    txtCode.Text = "";
                }
                txtComment.Text = "";
                ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！", "009036041806") + "');";
                // Set only on the continue-add path. It is kept in ViewState, so it stays "true"
                // on later postbacks of this page.
                IsRefresh = "true";
            }
            else
            {
                Window_Close();
            }
        }

        /// <summary>
        /// String flag read from ViewState, which is "false" until a continue-add save sets it.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                {
                    return this.ViewState["IsRefresh"].ToString();
                }
                return "false";
            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
        }
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        private void Window_Close()
        {
            // Sets m_dictReturn to true in the page script before closing the window.
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }
        #endregion
    }
}
