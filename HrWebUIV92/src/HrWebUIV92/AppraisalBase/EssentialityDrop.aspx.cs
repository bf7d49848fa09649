/*
 * Confirms and deletes one importance (Essentiality) record. On the first GET the id comes from
 * the "DeleteItemsID" query value, is kept in ViewState and the record's name is shown. The
 * confirm button checks whether the record is referenced, deletes it, and then writes script that
 * closes the dialog window. Both a referenced record and a failed delete redirect to the shared
 * error page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSetting;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.AppraisalBase
{
    public class EssentialityDrop : KDBasePage
    {
        protected KDErpButton imgHightLevel;
        protected KDErpButton imgBtnSure;
        protected Literal ltDeleteItemInfo;
        protected Literal ltscript;

        /// <summary>
        /// 待删除重要性的ID
        /// </summary>
        protected Guid EssentialityID
        {
            set { this.ViewState["EssentialityID"] = value; }
            get 
            {
                if (this.ViewState["EssentialityID"] != null)
                {
                    return (Guid)this.ViewState["EssentialityID"];
                }
                return Guid.Empty;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(EssentialityDrop));            
            if (!this.IsPostBack)
            {
                // With a missing or empty id the page renders with no name and EssentialityID
                // stays Guid.Empty, which the confirm handler then passes on unchanged.
                if (Request.QueryString["DeleteItemsID"] == null || Request.QueryString["DeleteItemsID"] == "")
                {
                    return;
                }
                // new Guid throws FormatException on a malformed id, so a bad query value fails
                // the request here.
                EssentialityID = new Guid(Request.QueryString["DeleteItemsID"]);
                Essentiality objEssentiality = new Essentiality(EssentialityID);
                // The name is appended to the literal's markup text and HTML-encoded first, so the
                // record name is shown as text and not as markup.
                ltDeleteItemInfo.Text += Server.HtmlEncode(objEssentiality.Name);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #region InitializeComponent()
        private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        /// <summary>
        /// 重要性删除
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // A referenced record is not deleted. The error page gets two messages joined by "~",
            // the reason and where the references live.
            if (Essentiality.IsExistRef(EssentialityID))
            {
                //删除时，查看重要性是否被引用，如果存在引用，提示已经被引用，不能删除
                Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("重要性等级已被引用不能删除！", "009036040623")) + "~" 
                    + HRResource.GetResource("在考核方案的周期目标或我的目标中被引用", "009036040624"));
                return;
            }

            try
            {
                Essentiality essentiality = new Essentiality(EssentialityID);
                essentiality.Delete();
            }
            catch (System.Exception eX)
            { 
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("删除失败！", "009036040002"));
                string strErrMsgException = Server.UrlEncode(eX.Message);
                string strPage = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strErrMsgException;
                Response.Redirect(strPage);
                return;
            }
            // The close script is written only when Delete returned without an exception, because
            // both failure paths redirect away first.
            WindowClose();
        }
        private void WindowClose()
        {
            // m_dictReturn is set to true before closing, and the opening page can read it to
            // learn that a delete happened.
            this.ltscript.Text =
                "m_dictReturn =true; "
                + "window.close();"
                ;
        }
    }
}
