/*
 * Builds the URL of the personal plan view page, MyPlanView.aspx, from the empId, pageFlag and
 * isFirstViewMess request values and keeps it in ViewState through the public Url property.
 * Page_Load sets it on every request, before anything else on the page can read it.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.MyHRWork;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Entity.MyWork;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 个人绩效计划查询主界面
    /// </summary>
    public partial class MyPlanViewFrame : Kingdee.HR.Base.KDBasePage
    {

        private string empId = "";

        private string pageFlag = "";

        private string isfirstviewmess = "";

        public string Url {
            // Reading Url before a value has been stored throws, because ToString is called on the
            // missing ViewState entry.
            get { return this.ViewState["url"].ToString(); }
            set { this.ViewState["url"] = value; }
        }


        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(HrWebUIV92.Appraisal.MyPlanViewFrame));
            if (Request["empId"] != null)
            {
                empId = Request["empId"];
            }

            if (Request["pageFlag"] != null)
            {
                pageFlag = Request["pageFlag"];
            }

            if (Request["isFirstViewMess"] != null)
            {
                isfirstviewmess = Request["isFirstViewMess"];
            }

            // Parameters that are absent stay empty, so every key is still written. For example,
            // with only empId=5 this gives "MyPlanView.aspx?isFirstViewMess=&EmpID=5&pageFlag=".
            Url = "MyPlanView.aspx?isFirstViewMess=" +isfirstviewmess+ "&EmpID=" + empId + "&pageFlag=" + pageFlag;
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
