/*
 * Shows the business objects of one business type in a read-only grid and deletes one object on
 * postback. On the first request it sets the six column captions, loads the list for the
 * businesstypeid request value, and turns each row into grid XML with escaped cell text. On a
 * postback, a non-empty hidden hdId value is passed to BusinessObject.Delete. Status then holds
 * either a localised success message or the error text, for the page markup to show. The grid XML
 * is built only on the first request, not on postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

 
 
 
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.UIUtils;

namespace Kingdee.Erp.Base.Workflow
{
    public partial class WfObjectMaintainList : KDBasePage
    {
        /// <summary>
        /// Empty unless a delete was attempted on this postback.
        /// </summary>
        protected string Status = "";
       
        /// <summary>
        /// Carries the id of the object to delete. An empty value means no delete is requested.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdId;
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid xgObject;
        /// <summary>
        /// Caption order has to follow the cell order written in Page_Load: number, name, alias,
        /// related table, assembly name and full class name. The grid must declare at least six
        /// columns, or the indexing fails.
        /// </summary>
        private void InitialXGrid()
        {
            xgObject.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("编码","009001025016");
            xgObject.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("名称","009001024501");
            xgObject.Headers[0].Columns[2].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("别名","009001025017");
            xgObject.Headers[0].Columns[3].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("相关数据表","009001025018");
            xgObject.Headers[0].Columns[4].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("Assembly名称","009001025019");
            xgObject.Headers[0].Columns[5].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("对象类全名称","009001025020");
        }
        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfObjectMaintainList));
            if (!Page.IsPostBack)
            {
                InitialXGrid();
                string sbusinesstypeid = Request["businesstypeid"];
                // With no businesstypeid, or when GetList returns null, the grid gets no DataXml
                // at all.
                if (sbusinesstypeid != null)
                {
                    DataTable dt = BusinessObject.GetList(ConnectionInfo, sbusinesstypeid);
                    if (dt != null)
                    {
                        // The grid reads one row element per record, each holding cells with text,
                        // value and tag attributes, all inside DATA and ROWGROUP.
                        StringBuilder strXml = new StringBuilder("<DATA><ROWGROUP>");

                        foreach (DataRow dr in dt.Rows)
                        {
                            strXml.Append("<row readonly='true'>");                                                       
                            // Values go into single-quoted attributes, so each one is escaped:
                            // SecurityElement.Escape turns ' into &apos; and < into &lt;. Only
                            // this first cell carries a value, the row's FID, and the other cells
                            // leave it empty.
                            strXml.Append("<CELL text='" + System.Security.SecurityElement.Escape(dr["FNumber"].ToString()) + "' value='" + System.Security.SecurityElement.Escape(dr["FID"].ToString()) + "' tag=''></CELL>");
                            strXml.Append("<CELL text='" + System.Security.SecurityElement.Escape(dr["FName"].ToString()) + "' value='' tag=''></CELL>");
                            strXml.Append("<CELL text='" + System.Security.SecurityElement.Escape(dr["FAlias"].ToString()) + "' value='' tag=''></CELL>");
                            strXml.Append("<CELL text='" + System.Security.SecurityElement.Escape(dr["FRelativeTable"].ToString()) + "' value='' tag=''></CELL>");
                            strXml.Append("<CELL text='" + System.Security.SecurityElement.Escape(dr["FAssemblyName"].ToString()) + "' value='' tag=''></CELL>");
                            strXml.Append("<CELL text='" + System.Security.SecurityElement.Escape(dr["FFullClassName"].ToString()) + "' value='' tag=''></CELL>");
                            strXml.Append("</row>");
                        }
                        // The FUNCGROUP element is written empty.
                        strXml.Append("</ROWGROUP><FUNCGROUP></FUNCGROUP></DATA>");
                        xgObject.DataXml = strXml.ToString();
                    }
                }
			}
			else
			{
				// Any postback with a non-empty hdId runs a delete. A postback with an empty hdId
				// does nothing here.
				if (hdId.Value != "")
				{
                    try
                    {
                        BusinessObject.Delete(ConnectionInfo, hdId.Value, null);
                        Status = Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除成功！","009001025015");
                    }
                    catch (Exception ex)
                    {
                        // Any exception is caught and its message is shown as the status, so the
                        // page still renders after a failed delete.
                        Status = EscapeString(ex.Message);
                    }
				}
			}
        }
		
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
