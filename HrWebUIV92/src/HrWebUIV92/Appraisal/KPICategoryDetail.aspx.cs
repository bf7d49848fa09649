/*
 * Shows one KPI category's code and name above a grid of that category's indicators. On every
 * request the grid's fixed column headers are relabelled, and one bound column is added for each
 * user-defined field. On the first request only, the categoryId query value is stored in ViewState
 * through CategoryID, the text boxes are filled, grid attributes are registered and the grid is
 * bound. Rows come from the GetDataSource handler, which lists the KPIs of CategoryID.
 * ItemDataBound then gives level-1 rows a dot image and a highlight colour.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
	public class KPICategoryDetail : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.TextBox txtCode;


		#region 写入首页信息后

		/// <summary>
		/// 绩效指标栏目的实体
		/// </summary>
		private KPICategory _kpiCategory;


		/// <summary>
		///当前绩效指标栏目的编号ID
		/// </summary>
		protected System.Guid CategoryID
		{
			set
			{
				ViewState["CategoryID"] = value;
			}
			// The value is kept in ViewState as text and parsed back on each read. When nothing
			// was stored, for example when the page opened without categoryId, it returns
			// Guid.Empty.
			get
			{
				if (ViewState["CategoryID"] != null)
				{
					return new Guid(ViewState["CategoryID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}

			}
		}
		#endregion

		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// These headers are reassigned on postbacks too. The indexes assume the markup defines
			// at least seven columns; column 0 keeps its markup header and column 6 stays hidden.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("分解","009036042008");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标编号","009036041999");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标类型","009036042253");
			this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("指标内容","009036042254");
			this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("评价标准","009036041671");
			this.dgItemList.Columns[6].Visible = false;

			//加载自定义字段
			InitUserField();
						
			if(!IsPostBack)
			{
				//... the code for the first time run a page		
				if((Request["categoryId"] != null) && (Request["categoryId"].Length > 0))
				{
					// new Guid throws FormatException when categoryId is present but is not a GUID
					// string.
					CategoryID = new Guid(Request.QueryString["categoryId"]);
					_kpiCategory = KPICategory.GetKPICategory(CategoryID);
					this.txtCode.Text = _kpiCategory.Code;
					this.txtName.Text = _kpiCategory.Name;
				}
				
				// Maps the attribute names code, parentID and level to the data columns code,
				// fparentid and flevel before the first bind.
				this.dgItemList.RegisteRequireGenerateAttribute("code", "code");
				this.dgItemList.RegisteRequireGenerateAttribute("parentID", "fparentid");
				this.dgItemList.RegisteRequireGenerateAttribute("level", "flevel");
				dgItemList.DataBind();
			}
		}


		/// <summary>
		/// 初始化自定义字段
		/// </summary>
		private void InitUserField()
		{
			//取自定义字段集合
			dgItemList.Columns[6].Visible=false;
			// Runs on every request, before the first-request branch, so the user-field columns
			// are rebuilt on each postback.
			DataTable dt = KPI.GetKPIUserFieldDataTable();
			// IsUserField is true exactly when at least one user-defined field exists.
			ViewState["IsUserField"] = false;
			if (dt.Rows.Count > 0)
			{
				ViewState["IsUserField"] = true;
			}

			//为各个自定义字段添加column
			for (int i = 0; i < dt.Rows.Count; i ++)
			{
				BoundColumn col = new BoundColumn();
				col.HeaderText = dt.Rows[i]["Name"].ToString();
				// Each column binds to the field's sys_field_name_, so the rows from KPI.List are
				// expected to carry a column of that name.
				col.DataField = dt.Rows[i]["sys_field_name_"].ToString();
				// The header width is twice DataLength in pixels; for example, DataLength 50 gives
				// a 100-pixel column. DataLength must parse as an integer, or Convert throws.
				col.HeaderStyle.Width = Unit.Pixel(Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) * 2);
				dgItemList.Columns.Add(col);
			}
			
			dt.Dispose();
		}

		private DataTable GetDatasource()
		{
			KPICategory _kpiCategory = KPICategory.GetKPICategory(CategoryID);
			return KPI.List(CategoryID);
		}

		/// <summary>
		/// Lists the KPIs for the CategoryID held in ViewState and keys the rows by ID. When no
		/// category was stored, Guid.Empty is passed to KPI.List.
		/// </summary>
		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			KDGrid g = ((KDGrid)(sender));
			((KDGrid)(sender)).DataSource = this.GetDatasource();
			((KDGrid)(sender)).DataKeyField = "ID";
		}


		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		#region Web 窗体设计器生成的代码


		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
               this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
               this.dgItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemList_ItemDataBound);
               this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion


		private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
            //点出后再点收缩按钮的控制
            System.Web.UI.WebControls.Image img;
            HyperLink hplLevel;

            img = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");

            hplLevel = (HyperLink)e.Item.FindControl("hplLevel");
            // Items without both controls, such as header rows, are left untouched.
            if (img != null && hplLevel != null)
            {
                // A row whose level text is "1" gets the dot image and a light background. Any
                // other level hides the image.
                if (hplLevel.Text == "1")
                {
                    img.ImageUrl = "../images/dot.gif";
                    e.Item.BackColor = Color.FromName("#DBFBFF");
                }
                else
                {
                    img.Visible = false;
                }
            }
		}
	}
}
