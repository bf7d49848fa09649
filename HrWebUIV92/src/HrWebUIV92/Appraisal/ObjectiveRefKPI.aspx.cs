/*
 * Shows, in a grid, the KPIs of one category so that they can be picked as performance objectives.
 * On the first request the query string gives either a period KPI category id or a KPI category
 * id. That id is kept in ViewState so that the grid's GetDataSource handler can rebuild the list
 * through InitKPIDatasource on every later postback. ItemDataBound then marks rows whose level
 * text is "1" with a dot image and a light background.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	public class ObjectiveRefKPI : Kingdee.HR.Base.KDBasePage
	{
        /// <summary>
        /// Kept in ViewState because the grid asks for its data again on postbacks, after the query
        /// string has been read. Guid.Empty means no period category was given, and
        /// InitKPIDatasource skips that branch.
        /// </summary>
        protected System.Guid PeriodKPICategoryId
        {
            get
            {
                if (this.ViewState["PeriodKPICategoryId"] != null)
                {
                    return (System.Guid)this.ViewState["PeriodKPICategoryId"];
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                this.ViewState["PeriodKPICategoryId"] = value;
            }
        }
        /// <summary>
        /// Same ViewState pattern as PeriodKPICategoryId. When both ids are set, this one decides
        /// the list, because its branch in InitKPIDatasource runs last and replaces the table.
        /// </summary>
        protected System.Guid KPICategoryId
        {
            get
            {
                if (this.ViewState["KPICategoryId"] != null)
                {
                    return (System.Guid)this.ViewState["KPICategoryId"];
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                this.ViewState["KPICategoryId"] = value;
            }
        }

        /// <summary>
        /// A plain field, not stored in ViewState, so it holds a name only during the first request
        /// and is null on postbacks. If both query values are present, the KPI category name
        /// overwrites the period one.
        /// </summary>
        protected string PeriodKPICategoryName;

        /// <summary>
        /// Reads back as the string "true" when nothing has been stored, so callers see "true"
        /// unless the setter was used.
        /// </summary>
        protected string IsRef
        {
            get
            {
                if (this.ViewState["IsRef"] != null)
                {
                    return this.ViewState["IsRef"].ToString();
                }
                else
                {
                    return "true";
                }
            }
            set
            {
                this.ViewState["IsRef"] = value;

            }
        }
      



        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnClose;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected global::System.Web.UI.WebControls.HyperLink hplSubject;
        protected global::System.Web.UI.WebControls.HyperLink hplReceiveTime;
        protected global::System.Web.UI.WebControls.HyperLink Hyperlink1;
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgItemListKPI;
    

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ObjectiveRefKPI));

            if (!IsPostBack)
            {
                //加载列头信息
               
                this.dgItemListKPI.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008");//分解
                this.dgItemListKPI.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999");//指标编号
                this.dgItemListKPI.Columns[3].HeaderText = HRResource.GetResource("指标内容", "009036042254");//指标内容
                this.dgItemListKPI.Columns[4].HeaderText = HRResource.GetResource("评价标准", "009036042818");//评价标准
                
                //隐藏 Guid列
                this.dgItemListKPI.Columns[5].Visible = false;

                if (Request.QueryString["periodKPICategoryId"] != null && Request.QueryString["periodKPICategoryId"] != string.Empty)
                {
                    // new Guid throws a FormatException when the value is not a well-formed GUID,
                    // so only non-empty values reach it.
                    this.PeriodKPICategoryId = new System.Guid(Request.QueryString["periodKPICategoryId"]);
                    // The displayed name is the full name of the KPI category that the period
                    // category wraps, not a name of the period category itself.
                    this.PeriodKPICategoryName = PeriodKPICategory.GetPeriodKPICategory(this.PeriodKPICategoryId).KPICategory.FullName;
                }

                if (Request.QueryString["KPICategoryId"] != null && Request.QueryString["KPICategoryId"] != string.Empty)
                {
                    this.KPICategoryId = new System.Guid(Request.QueryString["KPICategoryId"]);
                    this.PeriodKPICategoryName = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.GetKPICategory(this.KPICategoryId).Name;
                }

                this.dgItemListKPI.RequireGenerateAttributes.Add("categoryID", "CategoryID");
                this.dgItemListKPI.RequireGenerateAttributes.Add("categoryName", "Name");
                this.dgItemListKPI.RequireGenerateAttributes.Add("content", "Content");
                this.dgItemListKPI.RequireGenerateAttributes.Add("standard", "Standard");

                // No DataSource is assigned here; dgItemListKPI_GetDataSource supplies it.
                this.dgItemListKPI.DataBind();
            }
		}

        /// <summary>
        /// Starts from an empty DataTable with no columns, which is what the grid gets when neither
        /// id is set. The period branch first resolves the period category to its KPICategoryID and
        /// then lists that category's KPIs.
        /// </summary>
        protected DataTable InitKPIDatasource()
        {
            DataTable dt = new DataTable();
            
            if (this.PeriodKPICategoryId != Guid.Empty) //周期指标库
            {
                PeriodKPICategory pkc = PeriodKPICategory.GetPeriodKPICategory(this.PeriodKPICategoryId);
                dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.GetKPIList(pkc.KPICategoryID);
                
            }
            if (this.KPICategoryId != Guid.Empty)
            {
                dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPICategory.GetKPIList(this.KPICategoryId);
            }

            return dt;
        }

        private void dgItemListKPI_GetDataSource(object sender, System.EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid dgItemListKPI = (Kingdee.Web.UI.WebControls.KDGrid)sender;
            dgItemListKPI.DataSource = this.InitKPIDatasource();

            // Rows are keyed by the "ID" column of the table returned by GetKPIList.
            dgItemListKPI.DataKeyField = "ID";
        }

        /// <summary>
        /// Rows without both controls, such as header or footer rows, are skipped. The test is on
        /// the displayed text: "1" gets the dot image and the #DBFBFF background, and any other
        /// value hides the image.
        /// </summary>
        private void dgItemListKPI_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
            System.Web.UI.WebControls.HyperLink hplLevel = (HyperLink)e.Item.FindControl("hplLevel");
            if (img != null && hplLevel != null)
            {
                //正式
                if (hplLevel.Text == "1")
                {
                    img.ImageUrl = "../images/dot.gif";
                    e.Item.BackColor = System.Drawing.Color.FromName("#DBFBFF");
                }
                else
                {
                    img.Visible = false;
                }

            }
        }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and grid handlers are
			// attached before any of those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.dgItemListKPI.GetDataSource += new System.EventHandler(this.dgItemListKPI_GetDataSource);
            this.dgItemListKPI.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemListKPI_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnClose.Text = HRResource.GetResource("关闭", "009036039599");//关闭
            this.imgBtnSure.Text = HRResource.GetResource("引用绩效目标", "009036042821");
        }
		#endregion
	}
}
