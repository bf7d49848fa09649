/*
 * Shows the salary-setting statistics report. Page_Load first checks the user's permission on a
 * fixed menu ID and redirects to an error page if it is missing. It then loads the saved query
 * pieces (select, where, order, advanced where, statistic SQL and schema text) from the schema
 * session named by the Type request parameter. InitData passes these pieces and the user's
 * permission ranges to the statistic query, re-sorts the rows, and writes the grid markup straight
 * into the response. When there are no rows it writes an alert that closes the window, and when
 * the query fails it emits an error dialog script through ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using HRMSUIV92.UserControls;

using Kingdee.ERP.HRMS.WebUI;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using System.Xml;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.HR_SLBF;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// Summary description for SLDefValueStatisticRpt.
	/// </summary>
    public class SLDefValueStatisticRpt : KDBasePage
    {
        /// <summary>
        /// All six start empty, so the Replace calls in Page_Load's finally block still have a
        /// string when loading the schema session fails.
        /// </summary>
        private string _sqlSelect="";
        private string _sqlWhere = "";
        private string _sqlOrder = "";
        private string _sqlWhereAdvance = "";
        private string _sqlStatistic = "";
        private string _SchemaContent = "";

        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SLDefValueStatisticRpt));
            MyBanner1.text = HRResource.GetResource("定薪统计报表","009024037324");

            int logString = SystemManager.K3Log.LogStart(this);
            Guid currMenuID = new Guid("6353972c-486f-4500-a608-6b2ae94e271f");

            {
                // Without permission on this menu the user is redirected to the error page, and
                // nothing below runs.
                if(!WebUtils.ValidatePermission(currMenuID))
                {
                    string _url="../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    _url += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）","009024037330"));
                    Response.Redirect(_url);
                    return;
                }          	
            }

            // These ranges go unchanged to GetSLValueStatisticDt together with the SQL parts.
            string[] rangs = WebUtils.GetUserPermissionRanges(currMenuID);

            try
            {
                // The Type request parameter selects the saved query schema; any failure here
                // leaves the fields at their empty defaults.
                SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                XmlDocument schemaContent = schemaSession.SchemaContent;
                _sqlSelect = schemaSession.SqlSelect;
                _sqlWhere = schemaSession.SqlWhere;
                _sqlOrder = schemaSession.SqlOrder;
                _sqlWhereAdvance = schemaSession.SqlWhereAdvance;
                _sqlStatistic=schemaSession.SqlStatistic;
                _SchemaContent=schemaContent.InnerText.Trim();
            }
            catch
            {
            }
            finally
            {
                // This runs even after a failure: every straight double quote in the SQL parts and
                // schema text becomes the full-width ” character before use.
                _sqlSelect = _sqlSelect.Replace("\"","”");
                _sqlWhere = _sqlWhere.Replace("\"","”");
                _sqlOrder = _sqlOrder.Replace("\"","”");
                _sqlWhereAdvance = _sqlWhereAdvance.Replace("\"","”");
                _sqlStatistic = _sqlStatistic.Replace("\"","”");
                _SchemaContent = _SchemaContent.Replace("\"","”");
            }


            InitData(rangs);
            SystemManager.K3Log.LogEnd(logString, 0);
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


        private bool InitData(string[] rangs)
        {
            bool fReturn = false;
            string myRet = "";
            LedgerDataDispose SLgr = new LedgerDataDispose();
            SLReport SLRpt = new SLReport();
            DataTable OriDt = null;
            string cols = null;

            try
            {
                // cols is filled by reference and later becomes the grid's column header string.
                OriDt = SLRpt.GetSLValueStatisticDt(Request["type"],_sqlSelect, _sqlWhere, _sqlOrder, _sqlWhereAdvance, _sqlStatistic, ref cols, rangs);
                DataTable distDt = new DataTable();
                DataTable sortDt=new DataTable();
                DataRow[] drs;
                sortDt=OriDt.Clone();
                distDt=OriDt.Clone();
                // Retyping column 0 of the still-empty clone to Double makes ImportRow convert
                // that column's values, so the copies hold numbers.
                sortDt.Columns[0].DataType=System.Type.GetType("System.Double");
                foreach (DataRow dr in OriDt.Rows)
                {
                    sortDt.ImportRow(dr);
                }
                // Select with the always-true filter returns every row ordered by FtempIndex, and
                // distDt receives the rows in that order.
                drs=sortDt.Select("1=1","FtempIndex");
                foreach (DataRow dr in drs)
                {
                    distDt.ImportRow(dr);
                }
                
                // With no rows, an alert script closes the window and Response.End stops the page
                // before the grid is built.
                if (distDt.Rows.Count == 0)
                {
                    string errMsg = @"<script>alert('" + HRResource.GetResource("没有符合要求的结果，请重新查询！","009024037332") + @"'); window.close();</script>";
                    Response.Write(errMsg);
                    Response.End();
                }

                SLgr.ColHead = cols;
                SLgr.ColWidth = "0|0|0|";

                // Parking turns the ordered table into the markup string that is written to the
                // response below.
                myRet = SLgr.Parking(distDt);
            }
            catch (Exception ex)
            {
                string messageboxdesc=Server.UrlEncode(HRResource.GetResource("取数失败！","009024037331"));
                string errs=Server.UrlEncode(ex.Message);
                // The error dialog URL carries the localized message and the exception text, each
                // URL-encoded and joined by "~". ltscript emits it as a MsgWindow call.
                string url="../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + messageboxdesc + "~" + errs;
                ltscript.Text = "MsgWindow(\"" + url + "\",'"+HRResource.GetResource("取数失败！","009024037331")+"');";
            }
            finally
            {
                OriDt = null;
                SLgr = null;
            }

            // After a failure myRet is still empty, so nothing is written here.
            Response.Write(myRet);

            // fReturn is never changed, so InitData always returns false.
            return fReturn;
        }
    }
}
