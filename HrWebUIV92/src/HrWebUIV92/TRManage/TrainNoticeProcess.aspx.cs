/*
 * Shows, for the training notice named by the noticeid query value, each department's submission
 * progress in a grid. kdGrid_GetDataSource reads a 'condition|sort' pair from the hdFilter hidden
 * field. GetDatasource fetches the rows through NoticeProcess.GetList and turns the submit date
 * into display text. Page_Load sets the headers and binds once, and the query button binds again
 * with whatever filter was posted.
 */
using System;
using System.Collections;            // For enumerating the various collections.
using System.ComponentModel;         // For the Component base class and attributes.
using System.Data;			         // For the data objects.
using System.Data.SqlClient;
using System.Web.Caching;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.UserComponent;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.HR.Base;
using HRMSUIV92.UserControls.StandardControl;
using Kingdee.Web.UI.WebControls;
namespace HrWebUIV92.TRManage
{
    public class TrainNoticeProcess : Kingdee.HR.Base.KDBasePage
    {

        private void kdGrid_GetDataSource(object sender, System.EventArgs e)
        {
            // An empty value becomes '|', which splits into two empty strings, so splitStr[1]
            // exists. For example, 'x|y' passes x as the condition and y as the sort.
            string condition = this.hdFilter.Value;
            if (condition == "")
            {
                condition = "|";
            }
            string[] splitStr = condition.Split(new char[] { '|' });
            kdGrid.DataSource = GetDatasource(splitStr[0], splitStr[1]);
            kdGrid.DataKeyField = "ID";
        }
        private void InitialGrid()
        {
            // Column 0 keeps the header from the markup; only columns 1 to 5 get localized
            // captions.
            kdGrid.Columns[1].HeaderText = HRResource.GetResource("部门", "009039045600"); ;
            kdGrid.Columns[2].HeaderText = HRResource.GetResource("负责人", "009039045932"); ;
            kdGrid.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009039045933");
            kdGrid.Columns[4].HeaderText = HRResource.GetResource("提交时间", "009039044817");
            kdGrid.Columns[5].HeaderText = HRResource.GetResource("需求数量", "009039045934"); ;
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(TrainNoticeProcess));


            MyBanner1.text = HRResource.GetResource("培训征集过程", "009039045931");

            if (!IsPostBack)
            {
                InitialGrid();
                this.kdGrid.DataBind();
            }
        }
        protected DataTable GetDatasource(string condition, string sort)
        {
            // Clone copies the columns without rows, which is why the SubmitDate column type can
            // still be switched to string.
            DataTable dt = NoticeProcess.GetList(condition, sort, Request["noticeid"]);
            DataTable newDt = dt.Clone();
            newDt.Columns["SubmitDate"].DataType = typeof(String);
            foreach (DataRow dataRow in dt.Rows)
            {
                // Rows.Add fills columns by position, so the values must follow the column order
                // of the GetList result. A null submit date shows as '--'; any other shows as the
                // short date in the server culture.
                newDt.Rows.Add(dataRow["ID"], dataRow["Num"],
                    dataRow["SubmitDate"] is System.DBNull ? "--" : DateTime.Parse(dataRow["SubmitDate"].ToString()).ToShortDateString(),
                    dataRow["DutyMan"], dataRow["FullName"], dataRow["StatusShowed"]);
            }
            return newDt;
        }

        private void lbQuery_Click(object sender, EventArgs e)
        {
            // Rebinds on the query postback; kdGrid_GetDataSource then reads the posted hdFilter
            // value for condition and sort.
            this.kdGrid.DataBind();
        }
        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
        }
        #endregion

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
    }
}
