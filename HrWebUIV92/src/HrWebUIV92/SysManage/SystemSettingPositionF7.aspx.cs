/*
 * Settings page with a single checkbox that controls the IsShowUnitFullName system parameter. On
 * first load the checkbox gets its localized text and its state from the stored parameter;
 * postbacks keep whatever the user ticked. Saving writes "1" or "0" and emits an alert script,
 * while a failure transfers to the error page with the exception message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

namespace HrWebUIV92.SysManage
{
	public class SystemSettingPositionF7 : KDBasePage
	{
        protected System.Web.UI.HtmlControls.HtmlInputHidden manageType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden planEnableStatus;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.CheckBox checkShow;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SystemSettingPositionF7));
            if (!IsPostBack)
            {
                Init_CheckBoxText();
                Init_CheckBoxValue();
            }

            // Cleared on every load so a success alert from an earlier save is not rendered again;
            // lbSave_Click runs after Load and can set it again.
            this.ltscript.Text = "";
		}
        private void Init_CheckBoxText()
        {
            this.checkShow.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("在职位F7中显示“组织单元全名称”", "009019028641");
        }

        private void Init_CheckBoxValue()
        {
            checkShow.Checked = GetIsShowGroupArch("IsShowUnitFullName");
        }

        /// <summary>
        /// Returns false when no row comes back; otherwise the FValue of the first row is converted
        /// by DbUtils.GetBooleanValue.
        /// </summary>
        private bool GetIsShowGroupArch(string moduleName)
        {
            DataTable dt = BaseInfo.GetSysParamValue(moduleName);
            if (dt != null && dt.Rows.Count > 0)
            {
                return Kingdee.ERP.HRMS.Data.DbUtils.GetBooleanValue(dt.Rows[0]["FValue"].ToString());
            }
            else
            {
                return false;
            }
        }

		#region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // A checked box is stored as the string "1" and an unchecked one as "0".
            int IsShowUnitFullName = 0;
            if (checkShow.Checked) IsShowUnitFullName = 1;
            try
            {
                BaseInfo.SaveSysParamSetting("IsShowUnitFullName", IsShowUnitFullName.ToString());

            }
            catch (Exception ex)
            {
                string errMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009019027815"));
                string empName = Server.UrlEncode(ex.Message.ToString());
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + empName;
                // Transfer runs the error page within the same request, and the return keeps the
                // success alert from being set.
                Server.Transfer(url);
                return;
            }
            ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019027814") + "')";
        }
    }
}
