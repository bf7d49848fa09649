/*
 * Settings page with three check boxes that decide whether the group architecture can be viewed in
 * the organization, position and employee modules. On first load it labels the boxes and reads
 * each one from the system parameters IsInOrg, IsInPos and IsInEmp. lbSave_Click writes the boxes
 * back as "1" or "0". It then either shows a success alert or transfers to the error page with the
 * failure text. ltscript is cleared at the start of every load so an earlier alert is not emitted
 * again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
namespace HrWebUIV92.SysManage
{
    /// <summary>
    /// GroupArchitectureViewSetting 的摘要说明。
    /// </summary>
    public class GroupArchitectureViewSetting : Kingdee.HR.Base.KDBasePage
    {
        #region 控件

        protected System.Web.UI.WebControls.LinkButton lbSave;

        //标题
        protected System.Web.UI.WebControls.CheckBox OrgGroupViewSetting;
        protected System.Web.UI.WebControls.CheckBox PositionGroupViewSetting;
        protected System.Web.UI.WebControls.CheckBox EmpGroupViewSetting;

        protected System.Web.UI.WebControls.Literal ltscript;

        #endregion

        #region ini
        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender">加载时间的发送者</param>
        /// <param name="e">包含事件数据的EventArgs</param>
        private void Page_Load(object sender, System.EventArgs e)
        {

            base.PrepareResources(typeof(GroupArchitectureViewSetting));

            ltscript.Text = "";
            // Values are read only on first load, so on postback the boxes keep the user's ticks
            // for lbSave_Click.
            if (!IsPostBack)
            {
                Init_CheckBoxText();
                Ini_CheckBoxValue();
            }
        }
        
        private void Init_CheckBoxText()
        {
            OrgGroupViewSetting.Text = HRResource.GetResource("在（组织规划）－（组织架构）－（组织架构管理）中可查看“集团架构”", "009019028088");
            PositionGroupViewSetting.Text = HRResource.GetResource("在（组织规划）－（职位体系）中可查看“集团架构”", "009019028089");
            EmpGroupViewSetting.Text = HRResource.GetResource("在（职员信息）－（在职管理）中可查看“集团架构”", "009019028090");
        }

        private void Ini_CheckBoxValue()
        {
            // Each box and its parameter name must match the ones used in lbSave_Click.
            OrgGroupViewSetting.Checked = GetIsShowGroupArch("IsInOrg");
            PositionGroupViewSetting.Checked = GetIsShowGroupArch("IsInPos");
            EmpGroupViewSetting.Checked = GetIsShowGroupArch("IsInEmp");
        }

        private bool GetIsShowGroupArch(string moduleName)
        {
            System.Data.DataTable dt = BaseInfo.GetSysParamValue(moduleName);
            // Only the first row's FValue is read. A null table, an empty table, or a value
            // DbUtils does not read as true all give false.
            if (dt != null && dt.Rows.Count > 0 && DbUtils.GetBooleanValue(dt.Rows[0]["FValue"].ToString()))
                return true;
            else
                return false;
        }

        #endregion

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

        #region 保存设置
        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="sender">保存设置按钮的发送者</param>
        /// <param name="e">包含事件数据的EventArgs</param>      
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            int orgGroupViewSetting =0;
            int positionGroupViewSetting = 0;
            int empGroupViewSetting=0;

            // Each box maps to 1 when ticked and to 0 otherwise, and that string form is what gets
            // saved.
            if (OrgGroupViewSetting.Checked)
            {
                orgGroupViewSetting = 1;
            }

            if (PositionGroupViewSetting.Checked)
            {
                positionGroupViewSetting = 1;
            }

            if (EmpGroupViewSetting.Checked)
            {
                empGroupViewSetting = 1;
            }

            try
            {
                // The three saves run in order. If one throws, the earlier ones are already
                // written and the later ones are not attempted.
                BaseInfo.SaveSysParamSetting("IsInOrg", orgGroupViewSetting.ToString());
                BaseInfo.SaveSysParamSetting("IsInPos", positionGroupViewSetting.ToString());
                BaseInfo.SaveSysParamSetting("IsInEmp", empGroupViewSetting.ToString());
            }
            catch (Exception ex)
            {

			    string sMessage = Server.UrlEncode(HRResource.GetResource("保存失败！", "009019027593"));
                string ss = Server.UrlEncode(ex.Message.ToString());
                string url;
                // Both parts are URL-encoded and joined by '~' in the single ErrMsg parameter, as
                // in ErrMsg=failure text~exception text.
                url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + sMessage + "~" + ss;
                // Server.Transfer hands the request to the error page.
                Server.Transfer(url);
                return;
            }

            // Reached only when all three saves succeeded.
            ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027592") + "')";
        }
        #endregion
    }
}
