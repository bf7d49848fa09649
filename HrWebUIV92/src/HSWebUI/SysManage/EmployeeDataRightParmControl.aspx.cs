/*
 * Lets the user turn the "EmpDataRight" system parameter on or off with two radio buttons. On
 * first load the stored value sets the buttons: "1" checks grant, any other stored value checks
 * revoke, and a missing row also checks grant. Saving writes "1" or "0". On failure the request
 * goes to the shared error page; on success a script alert goes into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR.Base;
using HrWebUIV92.UserControls;

namespace HSWebUI.SysManage
{
    public class EmployeeDataRightParmControl : Kingdee.HR.Base.KDBasePage //System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.RadioButton rbnRevoke;
        protected System.Web.UI.WebControls.RadioButton rbnGrant;
        protected System.Web.UI.WebControls.Literal ltscript;

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(EmployeeDataRightParmControl));

            // Cleared on every request, so an alert left in the literal by an earlier save is not
            // emitted again on a later postback.
            this.ltscript.Text = "";
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {

                // Runs only on the first request; after that the radio buttons keep the user's
                // choice from the posted form.
                Init_Page();
            }
        }


        private void Init_Page()  //初始化页面
        {
            // 资源
            this.rbnGrant.Text = HRResource.GetResource("启用职员数据操作授权", "009019027982");
            this.rbnRevoke.Text = HRResource.GetResource("不启用职员数据操作授权", "009019027983");

            //数据库获取值
            DataTable dt = BaseInfo.GetSysParamValue("EmpDataRight");
            // The value is trimmed before the check, so " 1 " also counts as granted. A row
            // holding "0", or anything else, falls through to the revoke branch.
            if (dt != null && dt.Rows.Count != 0 && dt.Rows[0]["FValue"].ToString().Trim() == "1")
            {
                this.rbnGrant.Checked = true;
            }
            else if (dt != null && dt.Rows.Count != 0)
            {
                this.rbnRevoke.Checked = true;
            }
            else
            {
                // No table or no rows means the parameter has never been saved, and the page shows
                // grant as the default.
                this.rbnGrant.Checked = true;
            }

        }



        private void lbSave_Click(object sender, System.EventArgs e)
        { // 操作成功提示"保存成功！" 

            string val = "";
            // Only rbnGrant is checked, so any state other than grant (including neither button
            // checked) saves "0".
            if (this.rbnGrant.Checked == true)
            {

                val = "1";

            }
            else
            {
                val = "0";

            }
            try
            {

                BaseInfo.SaveSysParamSetting("EmpDataRight", val);

            }
            catch (Exception ex)
            {

                // Both parts are URL-encoded and joined with "~", so the error page gets the
                // localized caption and the exception text in one ErrMsg value.
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("保存失败！", "009019027670"));
                string strMessage = Server.UrlEncode(ex.Message.ToString());
                String strDeleteToURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strMessage;
                // Server.Transfer ends the current page's processing, so the success alert below
                // is never set after a failed save.
                Server.Transfer(strDeleteToURL);
                return;

            }

            // Only reached when the save did not throw. The localized text is put inside single
            // quotes in the emitted script.
            ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027592") + "');";
        }
    }
}
