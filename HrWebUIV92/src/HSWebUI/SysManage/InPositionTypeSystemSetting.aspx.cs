/*
 * Lets the user choose whether the entry category is shown on the new-employee screen, and stores
 * the choice as system parameter "IsShowInPositionType". On the first request Init_Page reads the
 * parameter into the checkbox. lbSave_Click writes "1" or "0" back. If the save fails, the request
 * goes to the shared error page through Server.Transfer. If it succeeds, a JavaScript alert is
 * placed in ltscript, which Page_Load clears on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
namespace HSWebUI.SysManage
{
    /// <summary>
    /// 系统设置界面，确定入职类别有无在新建职员界面显示
    /// </summary>
    public class InPositionTypeSystemSetting : KDBasePage
    {
        protected LinkButton lbSave;
        protected CheckBox ckbAllowView;
        protected Literal ltscript;

        #region 页面初始化
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(InPositionTypeSystemSetting));
            // Clearing the literal on each request means the success alert is emitted only in the
            // response to the save that set it, not again on later postbacks.
            ltscript.Text = "";

            // Loading only on the first request keeps the user's checkbox state on postbacks, and
            // lbSave_Click reads that state.
            if (!IsPostBack)
            {
                Init_Page();
            }
        }

        /// <summary>
        /// 页面数据初始化
        /// </summary>
        private void Init_Page()
        {
            ckbAllowView.Text = HRResource.GetResource("在新建职员界面显示入职类别", "009019028146");
            DataTable dataTable = BaseInfo.GetSysParamValue("IsShowInPositionType");
            // A null table and an empty table both leave the box unchecked, so a missing parameter
            // reads the same as "0".
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                // Example: an FValue of " 1 " trims to "1" and checks the box, while "0", "true"
                // or "" leave it unchecked.
                if (dataTable.Rows[0]["FValue"].ToString().Trim() == "1")//取第一条记录
                    ckbAllowView.Checked = true;
                else
                    ckbAllowView.Checked = false;
            }
            else
                ckbAllowView.Checked = false;
        }
        #endregion

        #region 界面事件
        /// <summary>
        /// 当点击保存时
        /// </summary>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            string strValue = "0";
            if (ckbAllowView.Checked)
            {
                strValue = "1";
            }
            try
            {
                BaseInfo.SaveSysParamSetting("IsShowInPositionType", strValue);
            }
            catch (Exception Ex)
            {
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("保存失败！", "009019027815"));
                string UrlEx = Server.UrlEncode(Ex.Message.ToString());
                // The error message and the exception message are each URL-encoded, then joined by
                // "~" into the single ErrMsg query value.
                string strUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + UrlEx;
                // Transferring hands the request to the error page, so the success alert below is
                // never set for a failed save.
                Server.Transfer(strUrl);
                return;
            }
            // The alert text is written into the literal as script and runs in the browser when
            // the response loads.
            this.ltscript.Text = "alert('" + HRResource.GetResource("保存成功！", "009019027814") + "');";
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.ID = "InPositionTypeSystemSetting";
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
