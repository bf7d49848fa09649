/*
 * Endpoint that reads an XML request body, dispatches on its OpeType element, and writes only the
 * resulting text as the response. The one handled type, BatchDelVocationSet, deletes holiday
 * allocation records for a list of employee IDs between a start and an end date and answers
 * "true". An unknown type yields an empty reply, and an error inside dispatch yields the exception
 * message.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Attendance
{
	public class DataDispose : Kingdee.HR.Base.KDBasePage
    {

        private string strRet = string.Empty;

        protected System.Web.UI.WebControls.Literal ltscript;
        private Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User CurrentUser;

        private void Page_Load(object sender, System.EventArgs e)
        {
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(Page.User.Identity.Name);
            PrepareResources(typeof(DataDispose));
            // This local hides the strRet field, so the response is the value Operate returns. An
            // exception while loading the body leaves the response empty.
            string strRet = "";
            XmlDocument xmlDom = new XmlDocument();
            // Clearing the resolver stops the parser from fetching external entities or DTDs
            // referenced in the body.
            xmlDom.XmlResolver = null;

            try
            {
                xmlDom.Load(Request.InputStream);
                strRet = Operate(xmlDom);
            }
            catch (Exception ex)
            {
                string tempMsg = ex.Message;
            }
            finally
            {
                // This runs on every path, so the reply is only strRet, with the page markup
                // discarded.
                Response.Clear();
                Response.Write(strRet);
                Response.End();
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

        private string Operate(XmlDocument xmlDom)
        {
            string strReturn = "";
            string strType = "";
            try
            {
                // Item(0) is null when OpeType is missing, and the resulting exception becomes the
                // reply text.
                strType = xmlDom.GetElementsByTagName("OpeType").Item(0).InnerText;

                switch (strType)
                {
                    case "BatchDelVocationSet":    //批量删除假期分配记录
                        strReturn = BatchDelVocationSet(xmlDom);
                        break;
                }
            }
            catch (Exception e)
            {
                strReturn = e.Message;
            }
            return strReturn;
        }

        //批量删除假期分配记录
        private string BatchDelVocationSet(XmlDocument xmlDom)
        {
            string ids = string.Empty;

            ids = xmlDom.GetElementsByTagName("IDS").Item(0).InnerText;
            // The ID list drops one trailing comma, has its single quotes doubled, and then has
            // each ID wrapped in quotes, so "a,b," becomes "'a','b'".
            if (ids.EndsWith(","))
            {
                ids = ids.Substring(0, ids.Length - 1);
            }
            ids = "'" + ids.Replace("'", "''").Replace(",", "','") + "'";
            string stardate = xmlDom.GetElementsByTagName("StartDate").Item(0).InnerText;
            string enddate = xmlDom.GetElementsByTagName("EndDate").Item(0).InnerText;
            Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationManagement.DeleteVocationManagementByEmpIDs(ids,stardate,enddate);
            strRet = "true";
            return strRet;
        }
	}
}
