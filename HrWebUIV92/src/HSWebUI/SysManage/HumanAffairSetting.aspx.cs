/*
 * Edits four on/off system parameters that decide whether redeploy and resignation handling may
 * edit employee information or adjust pay. Init_Page reads all four keys in one
 * BaseInfo.GetSystemParamValue call and routes each returned row to its check box by FKey.
 * Page_Load clears ltscript on every request, so the save alert appears only once. lbSave_Click
 * stores each box as "1" or "0", one call per key, and moves to the shared error page if any call
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// HumanAffairSetting 的摘要说明。
	/// </summary>
	public class HumanAffairSetting : KDBasePage
	{
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.CheckBox chkRedeployEditEmpInfo;
        protected System.Web.UI.WebControls.CheckBox chkRedeployAdjustPay;
        protected System.Web.UI.WebControls.CheckBox chkResignationEditEmpInfo;
        protected System.Web.UI.WebControls.CheckBox chkResignationAdjustPay;
		protected System.Web.UI.WebControls.Literal ltscript;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(HumanAffairSetting));
            // The Literal keeps its text across postbacks, so clearing it here stops an earlier
            // save alert from being shown again.
            this.ltscript.Text = "";

			if(!IsPostBack)
			{
			    Init_Page();
			}
		}

        private void Init_Page()
        {
            //取数据=======================================
            List<string> paramList = new List<string>();
            paramList.Add("IsRedeployEditEmpInfo");
            paramList.Add("IsRedeployAdjustPay");
            paramList.Add("IsResignationEditEmpInfo");
            paramList.Add("IsResignationAdjustPay");

            DataTable dt = BaseInfo.GetSystemParamValue(paramList);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    // Keys are compared in upper case, so a row stored as "isredeployadjustpay"
                    // still matches; rows with other keys fall to default and are ignored, and a
                    // box whose key has no row stays unchecked.
                    switch (DbUtils.GetStringValue(item["FKey"], "").ToUpper())
                    {
                        case "ISREDEPLOYEDITEMPINFO":
                            // Each FValue is converted by DbUtils.GetBooleanValue, with false as
                            // the fallback.
                            this.chkRedeployEditEmpInfo.Checked = DbUtils.GetBooleanValue(item["FValue"], false);
                            break;
                        case "ISREDEPLOYADJUSTPAY":
                            this.chkRedeployAdjustPay.Checked = DbUtils.GetBooleanValue(item["FValue"], false);
                            break;
                        case "ISRESIGNATIONEDITEMPINFO":
                            this.chkResignationEditEmpInfo.Checked = DbUtils.GetBooleanValue(item["FValue"], false);
                            break;
                        case "ISRESIGNATIONADJUSTPAY":
                            this.chkResignationAdjustPay.Checked = DbUtils.GetBooleanValue(item["FValue"], false);
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            //存数据=======================================
            try
            {
                // The keys are saved in this order by separate calls; an exception from one call
                // skips the calls after it, while the earlier ones have already run.
                BaseInfo.SaveSysParamSetting("IsRedeployEditEmpInfo", chkRedeployEditEmpInfo.Checked ? "1" : "0");
                BaseInfo.SaveSysParamSetting("IsRedeployAdjustPay", chkRedeployAdjustPay.Checked ? "1" : "0");
                BaseInfo.SaveSysParamSetting("IsResignationEditEmpInfo", chkResignationEditEmpInfo.Checked ? "1" : "0");
                BaseInfo.SaveSysParamSetting("IsResignationAdjustPay", chkResignationAdjustPay.Checked ? "1" : "0");
            }
            catch (Exception ex)
            {
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("保存失败！", "009019027593"));
                string ErrInfo = Server.UrlEncode(ex.Message.ToString());

                // Both texts are URL-encoded and joined by "~" into the one ErrMsg query value
                // passed to the error page.
                string ErrorMessageUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrInfo;
                Server.Transfer(ErrorMessageUrl);
                return;
            }
            this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019028271") + "');";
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
		}
		#endregion
	}
}
