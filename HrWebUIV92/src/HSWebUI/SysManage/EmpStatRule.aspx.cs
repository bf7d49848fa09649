/*
 * Edits the system parameter "EmpStatRule", which decides whether an employee is counted more than
 * once within the same organization unit. First load maps the stored value onto the two radio
 * buttons. Save maps them back to "1" or "0" and writes the value with
 * BaseInfo.SaveSysParamSetting. It then shows an alert on success or transfers to the error page
 * on failure.
 */
using System;
using Kingdee.HR.Base;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HSWebUI.SysManage
{
    /// <summary>
    /// EmpStatRule 的摘要说明。
    /// </summary>
    public class EmpStatRule : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.RadioButton rbnRecNo;
        protected System.Web.UI.WebControls.RadioButton rbnRecYes;
        protected Literal ltscript;

        //页面加载方法  
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(EmpStatRule));

            // Cleared on every request so the success alert shows only after the save that set it.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                Init_Page();
            }
        }

        //初始化页面  
        private void Init_Page()
        {
            rbnRecNo.Text = HRResource.GetResource("职员在同一组织单元不重复计算", "009019028048");
            rbnRecYes.Text = HRResource.GetResource("职员在同一组织单元重复计算", "009019028049");

            //添加系统参数，以判断职员在同一岗位下是否重复统计
            DataTable dtParamValue = BaseInfo.GetSysParamValue("EmpStatRule");
            // Only a stored value of "1" (after trimming) checks the repeat-count button; a null
            // table, no rows or any other value checks the no-repeat button.
            if (dtParamValue != null)
            {
                if (dtParamValue.Rows.Count != 0)
                {
                    if (dtParamValue.Rows[0]["FValue"].ToString().Trim() == "1")
                    {
                        this.rbnRecYes.Checked = true;
                    }
                    else
                    {
                        this.rbnRecNo.Checked = true;
                    }
                }
                else
                {
                    this.rbnRecNo.Checked = true;
                }
            }
            else
            {
                this.rbnRecNo.Checked = true;
            }
        }





        //保存按钮事件 
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Defaults to "0", so if neither button is checked the no-repeat rule is saved.
            string strValue = "0";

            if (this.rbnRecYes.Checked)
            {
                strValue = "1";
            }


            try
            {
                //保存系统参数
                BaseInfo.SaveSysParamSetting("EmpStatRule", strValue);
            }
            catch (System.Exception ex)
            {


                // The error page receives the localized message and the exception text, each
                // URL-encoded and joined by '~'.
                string sErrMsg = Server.UrlEncode(HRResource.GetResource("保存失败！", "009019027670"));

                string strErrURL = Server.UrlEncode(ex.Message.ToString());
                string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + sErrMsg + "~" + strErrURL;
                Server.Transfer(strURL);
                return;
            }
            // Reached only when the save did not throw.
            ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027592") + "');";
        }

        #region Web Form Designer generated code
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
        }
        #endregion
    }
}
