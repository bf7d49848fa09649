/*
 * Lets a user choose whether the number of people counted against a position may exceed its
 * headcount, stored as the system parameter PositionSetting. On the first request Init_Page labels
 * the two radio buttons and reads the parameter, checking Yes only when the first row's FValue is
 * "1". In every other case, including no row at all, No is checked. Saving writes "1" or "0" back,
 * then either shows an alert or moves to the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HSWebUI.SysManage
{
    public class PositionSetting : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.RadioButton rbnBeyoudYes;
        protected System.Web.UI.WebControls.RadioButton rbnBeyoudNo;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HSWebUI.SysManage.PositionSetting));
            if (!IsPostBack)
                Init_Page();
        }

        private void Init_Page()
        {
            rbnBeyoudYes.Text = HRResource.GetResource("允许占编制人数超过职位编制", "009019028438");
            rbnBeyoudNo.Text = HRResource.GetResource("不允许占编制人数超过职位编制", "009019028439");
            DataTable dt = BaseInfo.GetSysParamValue("PositionSetting");
            // A null or empty result and any value other than "1" after trimming both select No,
            // so No is the default.
            if (dt != null && dt.Rows.Count != 0)
            {
                if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                    rbnBeyoudYes.Checked = true;
                else
                    rbnBeyoudNo.Checked = true;
            }
            else
                rbnBeyoudNo.Checked = true;
            
        }
        //保存
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Only the Yes button decides the value, so "0" is saved whenever Yes is unchecked.
            string value = "0";
            if (rbnBeyoudYes.Checked)
                value = "1";

            try
            {
                BaseInfo.SaveSysParamSetting("PositionSetting", value);
            }
            catch (Exception ex)
            {
                // The localized failure text and the exception message are URL-encoded separately
                // and joined with "~" in one ErrMsg query value, e.g. ErrMsg=<encoded failure
                // text>~<encoded exception text>.
                string ErrMsg = Server.UrlEncode(HRResource.GetResource(" 保存失败！", "009019028451"));
                string ErrMsg2 = Server.UrlEncode(ex.Message.ToString());
                string link = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrMsg2;
                Server.Transfer(link);
                return;
            }
            // Reached only after a successful save, and the literal's text is a script statement
            // that shows the success message.
            ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！", "009019028452") + "');";
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbSave.Click+=new EventHandler(lbSave_Click);
        }
        #endregion
    }
}
