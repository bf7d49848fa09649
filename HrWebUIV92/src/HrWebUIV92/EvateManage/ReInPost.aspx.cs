/*
 * Shows who an ID card or passport number was found to match: an employee who has left or retired.
 * Page_Load reads DimissionType, EmployeeID and RepeatedType from the request and builds the
 * heading from localized resource strings. It then fills the labels and text boxes from the first
 * row returned by Employee.DimissionInfo or Employee.RetireInfo. Postbacks are not treated
 * differently, so every request rebuilds the same view from the request values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;


namespace HrWebUIV92.EvateManage
{
    /// <summary>
    /// 离职人重复处理
    /// </summary>
    public class ReInPost : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.Label titleInfo;
        protected System.Web.UI.WebControls.Label empName;
        protected System.Web.UI.WebControls.Label posName;
        protected System.Web.UI.WebControls.Label jobName;
        protected System.Web.UI.WebControls.TextBox unitName;
        protected System.Web.UI.WebControls.TextBox dimUnitName;
        protected System.Web.UI.WebControls.Label dimDate;
        protected System.Web.UI.WebControls.TextBox dimDesc ;
        protected System.Web.UI.WebControls.Label dimIsNeverUse;
        protected System.Web.UI.WebControls.Label dimReason ;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(ReInPost));

            string dimissionType = Request["DimissionType"];
            string employeeID = Request["EmployeeID"];
            string repeatedType = Request["RepeatedType"];
            // Any RepeatedType other than "1", including a missing one, gives the passport
            // heading.
            if (repeatedType == "1")//身份证
            {
                titleInfo.Text = HRResource.GetResource("身份证号码","009019028206");
            }
            else
            {
                titleInfo.Text = HRResource.GetResource("护照号码", "009019031357");
            }

            DataTable dt;
            // Only the exact value "dimission" selects the departure lookup; any other or absent
            // DimissionType falls to the retirement lookup. EmployeeID must be a GUID string,
            // since new Guid throws on null or bad format.
            if (dimissionType == "dimission")
            {
                titleInfo.Text += HRResource.GetResource("和以下离职职员重复：", "009019032688");
                dt = Employee.DimissionInfo(new Guid(employeeID));
            }
            else
            {
                titleInfo.Text += HRResource.GetResource("和以下离退休职员重复：", "009019032689");
                dt = Employee.RetireInfo(new Guid(employeeID));
            }
            // With a null or empty table only the heading is filled and the other controls keep
            // their markup defaults; when several rows come back, only the first is shown.
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow drRow = dt.Rows[0];
                // Label text is HTML-encoded by hand, while the text box values below are assigned
                // as is because a TextBox encodes its own value when it renders.
                empName.Text = HttpUtility.HtmlEncode(drRow["EmployeeName"].ToString());
                posName.Text = HttpUtility.HtmlEncode(drRow["PositionName"].ToString());
                unitName.Text = drRow["UnitFullName"].ToString();
                dimUnitName.Text = drRow["OutOfPositionManageUnitFullname"].ToString();
                jobName.Text = HttpUtility.HtmlEncode(drRow["JobName"].ToString());
                dimReason.Text = HttpUtility.HtmlEncode(drRow["Reason"].ToString());
                dimDate.Text = HttpUtility.HtmlEncode(drRow["DimissionDate"].ToString());
                // Only the text "0" shows the plain "no" resource; any other value, including the
                // empty string from a database null, shows "yes" wrapped in red font markup, which
                // is why this value is not HTML-encoded.
                dimIsNeverUse.Text = drRow["IsNeverUse"].ToString() == "0" ? HRResource.GetResource("否", "009019028242") : "<Font color=red>"+ HRResource.GetResource("是","009019030779") +"</Font>";
                dimDesc.Text = drRow["Description"].ToString();

            }
        }
        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit so Page_Load is attached before the Load
            // event can fire.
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
