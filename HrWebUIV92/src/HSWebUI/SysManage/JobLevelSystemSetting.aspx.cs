/*
 * Edits one yes/no system parameter, JobGradeViewInfo, through a single check box. On the first
 * load the box is set from the stored value, and the save button writes it back as "1" or "0". A
 * save error sends the request to the shared error page, while success queues a script alert in
 * the literal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.HR.Base.Service;
using Kingdee.BOS;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
namespace HSWebUI.SysManage
{
    public class JobLevelSystemSetting : KDBasePage
	{
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.CheckBox ckbAllowView;
        protected System.Web.UI.WebControls.Literal ltscript;


		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(JobLevelSystemSetting));
            // Cleared on every request, postbacks included, so a success alert written by an
            // earlier save is not emitted again.
            ltscript.Text = "";
            // Only the first request reads the stored value; on a postback the box keeps the state
            // the user posted, which the save handler then reads.
            if (!IsPostBack)
            {
                Init_Page();
            }
		}

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init_Page()
        {
            ckbAllowView.Text = HRResource.GetResource("允许查看职等信息", "009019028167");
            DataTable dt = BaseInfo.GetSysParamValue("JobGradeViewInfo");
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only a first-row FValue of exactly "1" after trimming checks the box; any other
                // value, or no row at all, leaves it unchecked.
                if (dt.Rows[0]["FValue"].ToString().Trim() == "1")
                    ckbAllowView.Checked = true;
                else
                    ckbAllowView.Checked = false;
            }
            else
            {
                ckbAllowView.Checked = false;

            }
                

                
        }



        

        #region Event
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            string sValue = "0";
            if (ckbAllowView.Checked)
                sValue = "1";
            try
            {
                BaseInfo.SaveSysParamSetting("JobGradeViewInfo", sValue);
            }
            catch (Exception ex)
            {
                // Both messages are URL-encoded and joined with "~" into one ErrMsg query value;
                // Server.Transfer hands the request to that page, so the success alert below is
                // not reached.
                string strErr = this.Server.UrlEncode(HRResource.GetResource("保存失败！", "009019027815"));
                string strErrMsg = this.Server.UrlEncode(ex.Message.ToString());
                string strUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErr + "~" + strErrMsg;
                this.Server.Transfer(strUrl);
                return;
            }

            ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027814") + "');";
        }






        #endregion

        #region Web 窗体设计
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
        }
        #endregion
    }
}
