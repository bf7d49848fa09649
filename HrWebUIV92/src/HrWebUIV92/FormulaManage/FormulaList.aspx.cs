/*
 * Lists calculation formulas in a paged KDGrid, optionally filtered by a numeric "type" request
 * value. On the first request Page_Load sets up the grid and calls DataBind. DataBind makes the
 * grid raise GetDataSource, and its handler pulls the list from GetDatasource and keys rows by
 * "ID". Postbacks rely on the grid's own state and are not rebound here.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.FormulaManage
{
	/// <summary>
	/// FormulaList 的摘要说明。
	/// </summary>
	public class FormulaList : KDBasePage
	{
		#region Web窗体控件
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		


		#endregion

		#region 事件处理
		#region Document OnLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(FormulaList));
			// Setup runs only on the first request. Page size 15 is applied before DataBind, so
			// the first page already uses it.
			if(!IsPostBack)
			{
                this.InitialGrid();
				this.dgItemList.PageSize = 15;
                this.dgItemList.RegisteRequireGenerateAttribute("name","Name");
                this.dgItemList.DataBind();
			}
				
		}
		#endregion

        #region 初始化Grid
        private void InitialGrid()
        {
            
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("计算公式名称", "009039047989");
        }
        #endregion

        #region GetDatasource
        /// <summary>
        /// A missing or empty "type" returns every formula. Any other value goes through int.Parse,
        /// so a non-numeric value throws FormatException rather than falling back to the full list.
        /// </summary>
        protected ArrayList GetDatasource()
        {
            if( Request["type"] == null || Request["type"] == "")
            {
                return Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.List();
            }
            else
            {
                int _type = int.Parse(Request["type"]);
                return Kingdee.ERP.HRMS.BusinessFacade.Library.Formula.List(_type); ;
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// Uses the grid passed as sender rather than the field. DataKeyField "ID" ties each row to
        /// the formula's ID property.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
            Kingdee.Web.UI.WebControls.KDGrid dgItemList = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dgItemList.DataSource = GetDatasource();
			dgItemList.DataKeyField = "ID";
			
		}
		#endregion

        #region GetMsg
        protected string GetMsg()
        {
            return "点击此处查看计算公式明细";          
        }
        #endregion
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and GetDataSource handlers are
		/// attached before those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		
		#region 初始化设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);

			this.Load += new System.EventHandler(this.Page_Load);

            this.btnSure.Text = HRResource.GetResource("确定", "009039045151");
            this.btnCancel.Text = HRResource.GetResource("取消", "009039044262");
		}
		#endregion
	}
}
