/*
 * Serves the salary definition report data. It loads a saved query scheme chosen by the "Type"
 * request parameter and checks the user's function permission. It then fetches rows through
 * SLSalaryModify and writes them to the response in the text form produced by LedgerDataDispose.
 * Page_Load copies the scheme's SQL fragments into the page fields, and InitData reads those
 * fields afterwards, so the loading must finish first. A failure while fetching does not raise an
 * exception; it becomes a client script that opens an error dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using System.Xml;
using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI.WebUI;

namespace Kingdee.HR_SLWeb.SLSystem
{
    /// <summary>
    /// 定薪报表
    /// </summary>
    public partial class SLDefValueDetailRpt : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        private string _sqlSelect = "";
        private string _sqlWhere = "";
        private string _sqlOrder = "";
        private string _sqlWhereAdvance = "";
        private string _sqlStatistic = "";
        private string _SchemaContent = "";
        protected HRMSUIV92.UserControls.framebase MyBanner1;


        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(SLDefValueDetailRpt));

            MyBanner1.text = HRResource.GetResource("定薪报表", "009024037323" );

            int nLogRef = SystemManager.K3Log.LogStart(this);  //打点日志
            try
            {
                // Any exception here is swallowed. Fields not yet assigned stay empty strings, and
                // the later steps run on those.
                SchemaSession SchemaSS = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
                XmlDocument _SchemaContentXml = SchemaSS.SchemaContent;
                _sqlSelect = SchemaSS.SqlSelect;
                _sqlWhere = SchemaSS.SqlWhere;
                _sqlOrder = SchemaSS.SqlOrder;
                _sqlWhereAdvance = SchemaSS.SqlWhereAdvance;
                _sqlStatistic = SchemaSS.SqlStatistic;
                _SchemaContent = _SchemaContentXml.InnerText.Trim();
            }
            catch
            {
            }
            finally
            {
                // This runs in finally, so every fragment is normalized whether or not loading
                // succeeded. Each straight double quote becomes a full-width right quote, so a"b
                // becomes a”b.
                _sqlSelect = _sqlSelect.Replace("\"", "”");
                _sqlWhere = _sqlWhere.Replace("\"", "”");
                _sqlOrder = _sqlOrder.Replace("\"", "”");
                _sqlWhereAdvance = _sqlWhereAdvance.Replace("\"", "”");
                _sqlStatistic = _sqlStatistic.Replace("\"", "”");
                _SchemaContent = _SchemaContent.Replace("\"", "”");
            }

            //权限控制
            Guid FunId = new Guid("6353972C-486F-4500-A608-6B2AE94E271F");

            // The advanced condition is a '~'-separated list. When its fifth element (index 4) is
            // "apply", ignoring case and surrounding spaces, the second function id is checked
            // instead. For example, "a~b~c~d~ Apply" switches the id, while a string with fewer
            // than five parts keeps the default.
            string[] arrSchema = _sqlWhereAdvance.Split('~');
            if (arrSchema.Length > 4 && arrSchema[4].Trim().ToLower() == "apply")
            {
                //调薪报表权限
                FunId = new Guid("a52e7ab9-4486-4971-8940-901dfd9f77c1");
            }

            // Response.Redirect with one argument ends the response, so a user without permission
            // never reaches InitData.
            if (!WebUtils.ValidatePermission(FunId))
            {
                string Url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                Url += Server.UrlEncode(HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009024037319" ));
                Response.Redirect(Url);
            }
            // The ranges are read for the same function id that passed the check and are handed to
            // the data query.
            string[] rangs = WebUtils.GetUserPermissionRanges(FunId);

            InitData(rangs);

            SystemManager.K3Log.LogEnd(nLogRef, 0);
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
        ///		Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        /// <summary>
        /// Gets the column properties and the data table for the loaded scheme, then writes the
        /// converted text straight to the response. On any failure it writes an empty string and
        /// sets ltscript to open an error dialog.
        /// </summary>
        private bool InitData(string[] rangs)
        {
            bool ret = false;
            string data = "";
            LedgerDataDispose ParkingDataDispose = new LedgerDataDispose();
            SLSalaryModify MyBO = new SLSalaryModify();
            DataTable retDT = null;

            try
            {
                string type = Request["type"];
                //方案中经常出现换行符,这里替代掉
                _sqlWhereAdvance = _sqlWhereAdvance.Replace("\t", "");
                string[] arrProps = MyBO.getKDSpreadPropStr(type, _sqlSelect, _sqlWhereAdvance);
                retDT = MyBO.GetKDSpreadData(_sqlSelect, _sqlWhere, _sqlOrder, _sqlWhereAdvance, rangs);
                // Elements 0, 3 and 4 of the property array become the headers, widths and
                // alignments, and each gets a trailing "|".
                ParkingDataDispose.ColHead = arrProps[0] + "|";
                ParkingDataDispose.ColWidth = arrProps[3] + "|";
                ParkingDataDispose.ColAlign = arrProps[4] + "|";

                data = ParkingDataDispose.Parking(retDT);
            }
            catch
            {
                //数据解析失败
                string ErrMsg = Server.UrlEncode(HRResource.GetResource("取数失败！", "009024037320" ));
                string sugestion = Server.UrlEncode(HRResource.GetResource("方案设置有误，请重新设置方案！", "009024037322" ));
                // Both URL-encoded messages travel in one ErrMsg value, joined by '~'.
                string ErrURL = "../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg=" + ErrMsg + "~" + sugestion;
                ltscript.Text = "MsgWindow(\"" + ErrURL + "\",'" + HRResource.GetResource("取数失败！", "009024037320" ) + "');";
            }
            finally
            {
                retDT = null;
                ParkingDataDispose = null;
            }

            // This also runs after a failure, when data is still "".
            Response.Write(data);
            return ret;
        }
    }
}
