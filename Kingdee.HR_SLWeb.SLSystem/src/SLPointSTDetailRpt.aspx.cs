/*
 * Shows the salary standard detail report. On every request, not only the first, it checks the
 * menu permission. It then loads SQL fragments and schema text from the schema session chosen by
 * the "Type" query value and replaces double quotes in all of them with ”. InitData queries the
 * rows through SalaryPointItem, turns them into script with LedgerDataDispose using the column
 * heads and widths, and writes that script straight to the response. A query failure instead puts
 * a MsgWindow error call into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.SystemFrameworks;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR_SLBF;
namespace Kingdee.HR_SLWeb.SLSystem
{
    public class SLPointSTDetailRpt : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region 页面变量
        /// <summary>
        /// These start as empty strings so the Replace calls in the finally block still work when
        /// the schema session lookup fails partway.
        /// </summary>
        string _sqlSelect = "";
        string _sqlWhere = "";
        string _sqlOrder = "";
        string _sqlWhereAdvance = "";
        string _sqlStatistic = "";
        string _SchemaContent = "";
        #endregion
        
        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(SLPointSTDetailRpt));
            MyBanner1.text=HRResource.GetResource("薪酬标准明细表","009024037604");

            int logid = SystemManager.K3Log.LogStart(this);//aspx排除问题：其它模块需要复制此行代码
            Guid MenuId = new Guid("6353972c-486f-4500-a608-6b2ae94e271f");
            // Without permission the user is redirected to the error page; the LogEnd call below
            // is not reached on this path.
            if (!Kingdee.ERP.HRMS.WebUI.WebUtils.ValidatePermission(MenuId))
            {
                string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                url += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）","009024037319"));
                Response.Redirect(url);
                return;
            }

            // Any failure reading the schema session is swallowed, leaving the fields not yet
            // assigned as empty strings; the finally block then replaces quotes in whatever was
            // loaded.
            try
            {
                SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                System.Xml.XmlDocument xmldoc = schemaSession.SchemaContent;

                _sqlSelect = schemaSession.SqlSelect;
                _sqlWhere = schemaSession.SqlWhere;

                _sqlOrder = schemaSession.SqlOrder;
                _sqlWhereAdvance = schemaSession.SqlWhereAdvance;
                _sqlStatistic = schemaSession.SqlStatistic;

                _SchemaContent = xmldoc.InnerText.Trim();
            }
            catch
            { }
            finally
            {
                _sqlSelect = _sqlSelect.Replace("\"", "”");
                _sqlWhere = _sqlWhere.Replace("\"", "”");
                _sqlOrder = _sqlOrder.Replace("\"", "”");
                _sqlWhereAdvance = _sqlWhereAdvance.Replace("\"", "”");
                _sqlStatistic = _sqlStatistic.Replace("\"", "”");
                _SchemaContent = _SchemaContent.Replace("\"", "”");
            }

            InitData();

            SystemManager.K3Log.LogEnd(logid);//aspx排除问题：其它模块需要复制此行代码
        }


        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 初始化数据

        /// <summary>
        /// The method returns false on both the success and the failure path. On success the
        /// generated script is written to the response, and on failure a dialog script is put into
        /// ltscript.
        /// </summary>
        private bool InitData()
        {
            bool returnValue = false;
            string strScript = "";

            LedgerDataDispose hr = new LedgerDataDispose();
            SalaryPointItem sp = new SalaryPointItem();
            DataTable dt = null;
            try
            {
                string type = Request["type"];
                dt = sp.GetKDSpreadData(type, _sqlSelect, _sqlWhere, _sqlOrder, _sqlWhereAdvance);
                // Only index 0 (column heads) and index 2 (column widths) of the property strings
                // are used here.
                string[] strPropStr = sp.getKDSpreadPropStr(type,_sqlSelect);
                hr.ColHead = strPropStr[0];
                hr.ColWidth = strPropStr[2];
                
                strScript = hr.Parking(dt);
            }
            catch (Exception ex)
            {
                // The error dialog URL carries the localized message and the exception text, each
                // URL-encoded and joined by "~". The generated script is never written on this
                // path.
                string strMessage = Server.UrlEncode(HRResource.GetResource("取数失败！","009024037320"));
                string strResult = Server.UrlEncode(ex.Message);
                string url = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMessage + "~" + strResult;
                ltscript.Text = "MsgWindow(\"" + url + "\",'" + HRResource.GetResource("取数失败！","009024037320") + "');";
                return returnValue;
            }
            finally
            {
                dt = null;
                hr = null;
            }

            // The script is written with Response.Write, so it is output ahead of the page's
            // rendered markup.
            Response.Write(strScript);

            return returnValue;
        }

        #endregion

    }
}
