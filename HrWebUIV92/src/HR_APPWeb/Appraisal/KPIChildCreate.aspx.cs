/*
 * Opens from a parent KPI and shows that KPI in a grid above a spreadsheet of its child KPIs. Each
 * request first loads the user-defined KPI fields into dt and adds one grid column per field. Only
 * the first load then stores the request parameters and the '~'-joined field names in ViewState,
 * binds the grid (whose GetDataSource handler fetches the parent by ParentID) and configures
 * KDSpread1. The spreadsheet's header, field, cell-type and width settings are pipe-delimited
 * strings that start with six fixed columns and gain one segment per user field, so dt must be
 * loaded before any of these steps.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Kingdee.ERP.HRMS.Common.Validation;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ClientData;
using Kingdee.ERP.HRMS.BusinessFacade.Org;
using Kingdee.ERP.HRMS.BusinessFacade.Perm;
using Kingdee.ERP.HRMS.BusinessFacade.Query;
using Kingdee.ERP.HRMS.Common.DataModel;
using Kingdee.ERP.HRMS.Common.DependencyInjection;
using Kingdee.ERP.HRMS.Common.Exceptions;
using Kingdee.ERP.HRMS.Common.QueryModel;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.ERP.HRMS.Entity.Data;
using Kingdee.ERP.HRMS.Entity.Org;
using Kingdee.ERP.HRMS.Entity.Perm;
using Kingdee.ERP.HRMS.Entity.Query;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls.KeyDataGrid;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.KDHRWebControls;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// KPIChildCreate 的摘要说明。
	/// </summary>
	public class KPIChildCreate : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        /// <summary>
        /// Rows of user-defined fields, read for Name, sys_field_name_ and DataLength; refilled at
        /// the start of every request.
        /// </summary>
        private DataTable dt;

        /// <summary>
        /// Stored in ViewState as a Guid and read back by parsing its text; Guid.Empty when no
        /// parentID was passed, and the facade lookups then receive that value.
        /// </summary>
        protected System.Guid ParentID
        {
            get
            {
                if (ViewState["ParentID"] != null)
                {
                    return new Guid(ViewState["ParentID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["ParentID"] = value;
            }
        }
        
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(KPIChildCreate));
            dt=Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.GetKPIUserFieldDataTable();
            // Called outside the IsPostBack check, so the dynamic columns are added on every
            // request, not only the first.
            InitUserField();
            if(!IsPostBack) 
            {
                //生成指标参数初始化 

                if (Request["parentID"] != null)
                {
                    this.ParentID = new Guid(Request["parentID"]);
                }
                if (Request["parentCode"] != null)
                {
                    // parentCode and categoryName arrive URL-encoded and are decoded before
                    // storing; categoryID is stored as given.
                    ViewState["parentCode"] = HttpUtility.UrlDecode(Request["parentCode"]);
                }
                if (Request["categoryID"] != null)
                {
                    ViewState["categoryID"] = Request["categoryID"];
                }
                if (Request["categoryName"] != null)
                {
                    ViewState["categoryName"] = HttpUtility.UrlDecode(Request["categoryName"]);
                }
                // With fields f1 and f2 this stores "f1~f2"; with no fields it stores an empty
                // string.
                ViewState["userField"] = GetUserFieldNameToString();
                InitGrid();
                dgItemList.ShowKDGridFooter = false;
                // Binding triggers dgItemList_GetDataSource, so ParentID must already be set
                // above.
                dgItemList.DataBind();
                KDSpreadBind();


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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.btnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
		#endregion
        /// <summary>
        /// 初始化grid的列
        /// </summary>
        private void InitGrid()
        {
            // Columns 1 to 4 get localized headers, and index 0 keeps what the markup defines.
            // Columns added by InitUserField come after these.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("指标编号", "009036042302");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标类型", "009036042303");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标内容", "009036042304");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("评价标准", "009036042305");
        }

        /// <summary>
        /// 初始化用户自定义列
        /// </summary>
        private void InitUserField()
        {

            // Any user field widens the grid to 1000 pixels; with no rows the width is left
            // unchanged.
            if (dt.Rows.Count > 0) dgItemList.Width = 1000;

            //动态绑定自定义列
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BoundColumn column = new BoundColumn();
                column.HeaderText = dt.Rows[i]["Name"].ToString();
                column.DataField = dt.Rows[i]["sys_field_name_"].ToString();
                // Header width is twice DataLength in pixels, so DataLength 50 gives 100 pixels;
                // DataLength must hold integer text.
                column.HeaderStyle.Width = Unit.Pixel(Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) * 2);
                this.dgItemList.Columns.Add(column);
            }

        }

        /// <summary>
        /// KPIspread表格绑定
        /// </summary>
        private void KDSpreadBind()
        {
            this.KDSpread1.RowHeight = 30;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.CtrlID = "KDSpread1";
            // The localized header must keep six pipe-separated parts so that each header lines up
            // by position with FieldText, CellTypes and ColsWidth.
            this.KDSpread1.HeaderText = HRResource.GetResource("ID|指标编号(*)|CategoryID|指标类型|指标内容(*)|评价标准", "009036042307");
            this.KDSpread1.FieldText = "ID|Code|CategoryID|Name|Content|Standard";
            this.KDSpread1.CellTypes = "ID|Code|CategoryID|Name|Content|Standard";
            // ID and CategoryID get width 0; the other widths apply to Code, Name, Content and
            // Standard.
            this.KDSpread1.ColsWidth = "0|10|0|20|22|22";
            // Must follow the four assignments above, because it appends to them rather than
            // replacing them.
            InitKDSpreadUserField();
            this.KDSpread1.DataSource = GetChildKpiList();
        }

        /// <summary>
        /// Joins each sys_field_name_ in row order with '~' between them and no trailing separator.
        /// </summary>
        private string GetUserFieldNameToString()
        {
            string theNames=string.Empty;

            //动态绑定自定义列
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i != 0)
                {
                    theNames += "~";
                }
                theNames += dt.Rows[i]["sys_field_name_"].ToString();
            }

            return theNames;

        }

        /// <summary>
        /// 初始化KDSpread动态属性
        /// </summary>
        private void InitKDSpreadUserField()
        {
            // Every user field column gets the same width of 20.
            int colWidth = 20;
            //动态绑定自定义列
            for (int i = 0; i < dt.Rows.Count; i++)
            {

                // Each pass appends one segment to all four strings so they keep the same count.
                // With two fields, ColsWidth "0|10|0|20|22|22" becomes "0|10|0|20|22|22|20|20".
                this.KDSpread1.HeaderText = this.KDSpread1.HeaderText + "|" + dt.Rows[i]["Name"].ToString();
                this.KDSpread1.FieldText = this.KDSpread1.FieldText + "|" + dt.Rows[i]["sys_field_name_"].ToString();
                this.KDSpread1.CellTypes = this.KDSpread1.CellTypes + "|" + dt.Rows[i]["sys_field_name_"].ToString();
                this.KDSpread1.ColsWidth = this.KDSpread1.ColsWidth + "|"+colWidth;
            }
            
        }

        /// <summary>
        /// 获得子节点上的所有指标
        /// </summary>
        /// <returns></returns>
        private DataTable GetChildKpiList()
        {
            // Child KPIs of ParentID form the spreadsheet rows.
            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.GetChildKpiListByID(ParentID);
        }


        /// <summary>
        /// 获得指标数据源
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Uses the dgItemList field directly rather than the sender; the parent KPI table must
            // have an ID column for the key field.
            this.dgItemList.DataSource = this.GetParentKpi();
            this.dgItemList.DataKeyField = "ID";
        }

        /// <summary>
        /// 获得要绑定的数据
        /// </summary>

        private DataTable GetParentKpi()
        {
            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI.GetKPIByID(ParentID);
        }




    }
}
