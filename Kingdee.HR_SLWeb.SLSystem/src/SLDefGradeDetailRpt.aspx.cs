/*
 * Renders a grading detail report. It reads the filter scheme stored in the session for the
 * request's Type into SQL fragments, then chooses and checks the permission group. InitData then
 * runs the query within the user's permission ranges and writes the grid text straight into the
 * response. Page_Load fills the six fields before InitData reads them. If the session read fails,
 * the fields stay empty strings and the page still goes on to the permission check and the query.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR_SLBF;
using Kingdee.HR.Base;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    ///SLDefGradeDetailRpt 的摘要说明。
    /// </summary>
    public class SLDefGradeDetailRpt : KDBasePage
    {
        /// <summary>
        /// These hold the SQL fragments and schema text taken from the session. They start as empty
        /// strings so the later Replace and Split calls still work when the session read throws.
        /// </summary>
        private string _sqlSelect = "";
        private string _sqlWhere = "";
        private string _sqlOrder = "";
        private string _sqlWhereAdvance = "";
        private string _sqlStatistic = "";
        private string _SchemaContent = "";

        protected System.Web.UI.WebControls.Literal ltscript;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SLDefGradeDetailRpt));

            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("定级报表", "009024037306");
            int styleId = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
            try
            {
                // The empty catch swallows any failure from here on, leaving the fields not yet
                // assigned at their earlier values.
                SchemaSession sess = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                System.Xml.XmlDocument xdForCriteria = sess.SchemaContent;
                _sqlSelect = sess.SqlSelect;
                _sqlWhere = sess.SqlWhere;
                _sqlOrder = sess.SqlOrder;
                _sqlWhereAdvance = sess.SqlWhereAdvance;
                _sqlStatistic = sess.SqlStatistic;
                _SchemaContent = xdForCriteria.InnerText.Trim();
            }
            catch
            {
            }
            finally
            {
                // This runs whether or not the read succeeded. Each ASCII double quote becomes the
                // full-width ”, so a="x" turns into a=”x”.
                _sqlSelect = _sqlSelect.Replace("\"", "”");
                _sqlWhere = _sqlWhere.Replace("\"", "”");
                _sqlOrder = _sqlOrder.Replace("\"", "”");
                _sqlWhereAdvance = _sqlWhereAdvance.Replace("\"", "”");
                _sqlStatistic = _sqlStatistic.Replace("\"", "”");
                _SchemaContent = _SchemaContent.Replace("\"", "”");
            }

            #region 权限
            Guid groupGuid = new Guid("6353972c-486f-4500-a608-6b2ae94e271f");
            // Position 4 of the '~' list picks the permission group; if the list has fewer than
            // five parts, as when the session read failed, the default group is kept.
            string[] strAry = _sqlWhereAdvance.Split('~');
            if (strAry.Length > 4 && strAry[4].Trim().ToLower() == "apply")
            {
                groupGuid = new Guid("ee953841-f48b-4524-9a6e-b4988e029671");
            }

            // Without the group permission the user is redirected to the error page, and the query
            // in InitData is not reached.
            if (!WebUtils.ValidatePermission(groupGuid))
            {
                string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                url = url + Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009024037319"));
                Response.Redirect(url);
                return;
            }
            // The ranges returned for the chosen group are passed down to GetKDSpreadData with the
            // SQL fragments.
            string[] ranges = WebUtils.GetUserPermissionRanges(groupGuid);
            #endregion


            this.InitData(ranges);
            Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(styleId, 0);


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
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /*
         *查询数据，显示查询结果
         * 
         */
        private bool InitData(string[] rangs)
        {
            bool successful = false;
            string dataSGrid = "";

            // Parking turns the DataTable into the grid string, using the header and width strings
            // set on this object.
            LedgerDataDispose objLedgerData = new LedgerDataDispose();

            SLGradeModify tl = new SLGradeModify();

            DataTable dt = null;

            try
            {
                // Tabs are stripped from the advanced condition before it is used in both the data
                // query and the column-property lookup.
                this._sqlWhereAdvance = this._sqlWhereAdvance.Replace("\t", "");
                dt = tl.GetKDSpreadData(this._sqlSelect,
                    this._sqlWhere, this._sqlOrder, this._sqlWhereAdvance, rangs);

                string[] allMark = tl.getKDSpreadPropStr(Request["type"], this._sqlSelect, this._sqlWhereAdvance);

                // allMark[0] supplies the column headers and allMark[4] the column widths. Each
                // gets a trailing '|' before being handed to the formatter.
                objLedgerData.ColHead = allMark[0] + "|";
                objLedgerData.ColWidth = allMark[4] + "|";

                dataSGrid = objLedgerData.Parking(dt);
            }
            catch
            {
                // On any failure dataSGrid stays empty, so an empty body is written. ltscript
                // instead carries a script that opens a dialog with both messages joined by '~'.
                string ErrMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("取数失败！", "009024037320"));
                string ErrMsg2 = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("方案设置有误，请重新设置方案！", "009024037322"));
                String strPath = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + ErrMsg2;
                ltscript.Text = "MsgWindow(\"" + strPath + "\",'" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("取数失败！", "009024037320") + "');";
            }
            finally
            {
                dt = null;
                objLedgerData = null;
            }
            Response.Write(dataSGrid);
            return successful;
        }
    }
}
