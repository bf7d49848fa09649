/*
 * Switches the IsPositionSupply system setting on or off with one check box. On the first request
 * Page_Load reads the setting through BaseInfo.IsSystemProfileSetTrue to set the box.
 * btnSave_Click writes "1" or "0" under the "HRMS" group with SaveSystemParamSetting, then reports
 * success or failure through an alert script in ltscript.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.SysManage
{
    public class SystemSettingPosSupply : KDBasePage
    {
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.CheckBox chkIsPositionSupply;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SystemSettingPosSupply));
            
            // The Literal keeps its text across postbacks, so clearing it on every request shows
            // the save alert only once; the label is set on every request too.
            this.ltscript.Text = "";
            this.chkIsPositionSupply.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("开启职位代理功能", "009019050671");
            if (!this.IsPostBack)
            {
                // The early return only skips setting Checked to false; nothing else in Page_Load
                // comes after it.
                if (BaseInfo.IsSystemProfileSetTrue("IsPositionSupply"))
                {
                    this.chkIsPositionSupply.Checked = true;
                    return;
                }
                this.chkIsPositionSupply.Checked = false;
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
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
               
                // A checked box is saved as "1" and an unchecked one as "0", under the same key
                // that Page_Load reads.
                if (this.chkIsPositionSupply.Checked)
                {
                    BaseInfo.SaveSystemParamSetting("HRMS", "IsPositionSupply", "1");
                }
                else
                {
                    BaseInfo.SaveSystemParamSetting("HRMS", "IsPositionSupply", "0");
                }
            }
            catch
            {
                // Any exception is caught and shown only as a generic failure alert, and the
                // return keeps the success alert from replacing it.
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败!", "009019028576") + "');";
                return;
            }
            this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功!", "009019028575") + "');";
        }
    }
}
