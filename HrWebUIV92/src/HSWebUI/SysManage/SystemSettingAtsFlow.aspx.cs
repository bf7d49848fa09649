/*
 * Loads and saves one on/off system parameter, AtsFlowParamControlRangeCode in the HRMS group,
 * through a single check box. On first load the stored value is read and the box is ticked only
 * when the first row's FValue is "1". On save the box state is written back as "1" or "0". The
 * result is reported by putting an alert call into ltscript for the page to run.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage
{
    /// <summary>
    /// SystemSettingAtsFlow 的摘要说明。
    /// </summary>
    public class SystemSettingAtsFlow : KDBasePage
    {
        protected System.Web.UI.WebControls.CheckBox ckAtsFlow;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.WebControls.Literal ltscript;
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SystemSettingAtsFlow));
            ckAtsFlow.Text = HRResource.GetResource("默认可选申请人范围为用户所在组织单元的全体职员", "009019028577");
            // The stored value is read only on the first request. On postbacks the box keeps what
            // the user set, so the save handler sees the user's choice rather than the database
            // value.
            if (!Page.IsPostBack)
            {
                DataTable ds = BaseInfo.GetSystemParamValue("HRMS", "AtsFlowParamControlRangeCode");
                if (ds!=null&&ds.Rows.Count>0)
                {
                    // A missing table, a table with no rows, or any value other than "1" leaves
                    // the box unticked.
                    if (ds.Rows[0]["FValue"].ToString()=="1")
                    {
                        ckAtsFlow.Checked = true;
                    }

                }
            }
        }

        private void lbsave_Click(object sender, System.EventArgs e)
        {
            //保存设置时发生的异常
            try
            {
                string FValue = "1";
                if (!ckAtsFlow.Checked)
                {
                    FValue = "0";
                }
                BaseInfo.SaveSystemParamSetting("HRMS", "AtsFlowParamControlRangeCode",FValue);
                ltscript.Text = "alert('" + HRResource.GetResource("保存成功!", "009019028575") + "');";
           }
            catch
            {
                // Any exception raised while saving ends up here and is shown only as the failure
                // alert.
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败!", "009019028576") + "');";

            }

        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are wired before the base OnInit runs, so they are attached before Load
            // fires.
            InitializeComponent();
                   
            base.OnInit(e);
        }
        private void InitializeComponent()
        {    
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
     
        }

    }
}
