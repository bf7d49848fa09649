/*
 * Lists the subjects of a workflow process for the current user in a sortable, searchable grid,
 * and also answers delete requests posted to the same page. Page_Load reads serviceType and
 * rankcode from the request and binds the grid. The grid's rows come from
 * dgItemList_GetDataSource, which calls GetDatasource with the processID query value. When the
 * request's method parameter is "delete", Delete reads the selected IDs from an XML request body
 * and writes a bare "true" or "false" instead of the page. _serviceType is assigned before binding
 * and before Delete because both pass it to the business facade.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.ATSSystem;

namespace HSWebUI.ATSFlows
{
    public class WfATSSubjectList : KDBasePage
    {
        #region Parameter

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Kept in ViewState so the value survives postbacks; the getter returns an empty string
        /// when it was never set.
        /// </summary>
        protected string PermissionString
        {
            set
            {
                this.ViewState["PermissionString"] = value;
            }
            get
            {
                if (this.ViewState["PermissionString"] == null)
                {
                    return string.Empty;
                }
                return (string)this.ViewState["PermissionString"];
            }
        }

        private string _serviceType;
        private string _selectedIds;
        private Guid _userId;
        #endregion
        #region Method
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(WfATSSubjectList));
            _serviceType = Request.Params["serviceType"];
            this.PermissionString = Request.Params["rankcode"];
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user =
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(this.User.Identity.Name);
            this._userId = user.ID;
            init_Grid();

            // init_Grid has already run at this point, so the grid is bound even on delete
            // requests; Delete then clears and ends the response.
            if (Request["method"] != null && Request["method"] == "delete")
            {
                Delete();
            }

        }

        /// <summary>
        ///  初始化DataGrid
        /// </summary>
        private void init_Grid()
        {
            this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("主题", "009019033454");//主题
            this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("建立时间", "009019033455");//建立时间

            this.dgItemList.AutoSort = true; //启用排序
            this.dgItemList.ShowSearchTextBox = true;
            // The rows are supplied by dgItemList_GetDataSource, which is wired to the grid's
            // GetDataSource event in InitializeComponent.
            dgItemList.DataBind();
        }

        /// <summary>
        /// 获取DataGrid的数据源，返回结果为DataTable
        /// </summary>
		protected DataTable GetDatasource()
        {
            DataTable dt = new DataTable();
            Kingdee.ERP.HRMS.BusinessFacade.ATSSystem.ATSSubjectInfo sinfo = new ATSSubjectInfo();

            // processID must be a GUID string; a missing parameter throws on ToString and a
            // malformed one throws in the Guid constructor.
            Guid proceessid = new Guid(Request["processID"].ToString());

            // The user key passed here is base.UserID, not the _userId looked up in Page_Load.
            dt = sinfo.GetSubjectList(new Guid(base.UserID), _serviceType, proceessid);

            return dt;
        }

        protected void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid objKDGrid = (KDGrid)sender;     //为避免混淆，这里使用另外的对象变量

            string Keyword = "";
            if (objKDGrid.SearchKeyword != "")
            {
                Keyword = objKDGrid.SearchKeyword;
            }
            // Doubles single quotes so the keyword fits inside the quoted filter literal: O'Neil
            // becomes O''Neil, giving FSubject like '%O''Neil%'.
            Keyword = Keyword.Replace("'", "''");  //防止出现非法字符
            Keyword = Keyword == "" ? "" : "FSubject like '%" + Keyword + "%'";

            DataTable dt = GetDatasource();
            // SearchKeyword is overwritten with the filter expression only when rows came back; an
            // empty or null result clears it.
            if (dt != null && dt.Rows.Count > 0)
            {
                objKDGrid.SearchKeyword = Keyword;
            }
            else
            {
                objKDGrid.SearchKeyword = "";
            }
            objKDGrid.DataSource = dt;
            // FBillID is the column the grid uses as each row's key.
            objKDGrid.DataKeyField = "FBillID";

        }

        private void Delete()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the posted body are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.Load(Request.InputStream);
            // InnerText joins all text under the root element, and that string goes unchanged to
            // DeleteSubjectByID.
            _selectedIds = doc.DocumentElement.InnerText;
            string result;

            if (_selectedIds.Trim() != "")
            {

                try
                {
                    Kingdee.ERP.HRMS.BusinessFacade.ATSSystem.ATSSubjectInfo sinfo = new ATSSubjectInfo();

                    sinfo.DeleteSubjectByID(_selectedIds, _serviceType);
                    result = "true";
                }
                catch
                {
                    // Any exception from the facade turns into "false"; no error detail reaches
                    // the caller.
                    result = "false";
                }
            }
            else
            {
                result = "false";
            }
            // Clearing drops whatever the page already buffered, and End stops processing, so the
            // client receives only "true" or "false".
            Response.Clear();
            Response.Write(result);
            Response.End();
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
        }
        #endregion
    }
}
