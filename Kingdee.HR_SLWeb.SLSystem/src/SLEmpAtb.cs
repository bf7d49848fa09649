/*
 * On its first load the page passes a CheckDog call and a permission check, reads the CategoryID
 * request value into _CatID, lays out the KDSpread1 grid and binds it to GetDataSources, which
 * loads the category's attribute rows through EntityProp and appends an empty Fchecked column.
 * Postbacks only prepare resources and set the banner text.
 */
using System;
using System.Data;

using System.Web;
using System.Web.UI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using System.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Entity;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// 分类人员显示各属性信息
	/// </summary>
	public class SLEmpAtb : KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RadioButtonList rbl_Category;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSearchCondition;
		protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
		/// <summary>
		/// Set from the request only on first load; on a postback the new page instance leaves it
		/// at Guid.Empty unless CatID is assigned.
		/// </summary>
		protected System.Guid _CatID;

		public System.Guid CatID
		{
			get
			{
				return _CatID;
			}
			set { _CatID = value; }
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.PrepareResources(typeof(SLEmpAtb));
            this.MyBanner1.text = HRResource.GetResource("计算属性设置", "009024037333");
			if(!this.Page.IsPostBack) //判断页面是否第次加载
			{
				int nStart = SystemManager.K3Log.LogStart(this);
                Guid rightSLat = new Guid("96ddbb7f-5fff-4aeb-b065-2b4c5f7fc9d0");
				try
				{
					SystemManager.LoginLib.CheckDog("epa");
				}
				catch(System.Exception ex)
				{
					// If CheckDog throws, the error page is shown and nothing below runs,
					// including the permission check and the grid setup.
					RedirectErrorPage(this, ex);
					return;
				}
                if (!WebUtils.ValidatePermission(rightSLat))
				{
                    string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";
                    url += Server.UrlEncode(HRResource.GetResource("对不起,您不能进行此项操作!&lt;br&gt;(原因可能是没有此项权限或范围)", "009024037157"));
					Response.Redirect(url);
					return;
				}
				try
				{
					// A missing CategoryID (null) or a malformed GUID throws into the catch, so
					// the grid then loads with Guid.Empty.
					_CatID = new Guid(Request["CategoryID"].ToString());
				}
				catch
				{
					_CatID = Guid.Empty; 

				}
				this.KDSpread1.ExtentX = 15;
				this.KDSpread1.ExtentY = 66;
				this.KDSpread1.Width = "100%";
				this.KDSpread1.Height = "85%";//用百分比是为了自适应屏幕高度
				this.KDSpread1.ShowSerialColumn = true;
				this.KDSpread1.AllowSort = true;
				this.KDSpread1.ShowColHeaders = true;
				this.KDSpread1.AllowRowMove = true;
				this.KDSpread1.CtrlID="KDSpread1";
                // The four pipe-separated lists line up by position, with eleven columns each;
                // "=CheckBox" and "=Int" set cell types, and the last five columns get zero width.
                KDSpread1.HeaderText = HRResource.GetResource("表名|字段名|属性|可见|排序|选择|SqlTF|FDataType|FLength|FID|FPrecision", "009024037338");
				this.KDSpread1.FieldText="FTableName|FFieldName|FisFixed|FisVisibled|FIndex|Fchecked|SqlTF|FDataType|FLength|FID|FPrecision";
				this.KDSpread1.CellTypes="FTableName|FFieldName|FisFixed|FisVisibled=CheckBox|FIndex=Int|Fchecked=CheckBox|SqlTF|FDataType|FLength|FID|FPrecision";
				this.KDSpread1.ColsWidth="32|31|15|6|6|6|0|0|0|0|0";
				this.KDSpread1.DataSource=GetDataSources();
				SystemManager.K3Log.LogEnd(nStart, 0);
			}
		}
		/// <summary>
		/// 取数据源并增加选择列
		/// </summary>
		public DataTable GetDataSources()
		{
			DataTable dt;
			EntityProp _objEntityProp=new EntityProp();
			dt=_objEntityProp.GetEmpAtb(_CatID);
			DataColumn dc=new DataColumn();
			// The name must match the Fchecked entry in FieldText so the checkbox column binds; it
			// has the default type and starts with no values.
			dc.ColumnName = "Fchecked";
			dt.Columns.Add(dc);
			return dt;
		}
		override protected void OnInit( EventArgs e )
		{
			InitializeComponent();
			base.OnInit( e );
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
