/*
 * Shows the number, name and note of a data-right scheme for entering a new one or editing an
 * existing one. On the first request it sets the validator messages, limits number and name to 50
 * characters, and reads the id from the request. With an id, it stores the id in the hidden
 * SchemeID field and fills the three boxes from DataRightScheme.GetScheme. Without one, the boxes
 * stay empty and SchemeID holds "".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysManage
{
    public class NewDataRightScheme : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox FNumber;
        protected System.Web.UI.WebControls.TextBox FName;
        protected System.Web.UI.WebControls.TextBox FNote;
        protected System.Web.UI.WebControls.Literal message;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.HtmlControls.HtmlInputHidden SchemeID;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(NewDataRightScheme));
            this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案设置", "009019028185");
            this.RequiredFieldValidator1.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案编号不能为空", "009019028192");
            this.Requiredfieldvalidator2.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案名称不能为空", "009019028191");
            if (!this.IsPostBack)
            {
                // Rendered as the inputs' maxlength; it is set only once because view state keeps
                // it on postbacks.
                this.FNumber.MaxLength = 50;
                this.FName.MaxLength = 50;

                // Request["id"] checks the query string, form, cookies and server variables; a
                // null or empty id both mean a new scheme.
                if (this.Request["id"] != null && (!this.Request["id"].Equals("")))
                {
                    this.SchemeID.Value = this.Request["id"];
                }
                else
                {
                    this.SchemeID.Value = "";
                }
                if (this.SchemeID.Value != "")
                {
                    DataRightScheme dataRighrs = new DataRightScheme();
                    // The id must be in Guid format, or new Guid throws; Rows[0] assumes GetScheme
                    // returned at least one row.
                    DataTable  scheDataTable=dataRighrs.GetScheme(new Guid(SchemeID.Value));
                    FNumber.Text = scheDataTable.Rows[0]["FNumber"].ToString();
                    FName.Text = scheDataTable.Rows[0]["FName"].ToString();
                    FNote.Text = scheDataTable.Rows[0]["FNote"].ToString();
                }
            }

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

        }
        #endregion
    }
}
