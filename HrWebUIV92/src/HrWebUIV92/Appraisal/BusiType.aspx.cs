/*
 * Shows business type records in a grid filtered by a query-string request. Page_Load splits the
 * "control" query value on '$' into four hidden fields, after turning '*' back into a single
 * quote. It then stores the object type in ViewState, sets localized column headers, and binds the
 * grid on the first request. The grid's GetDataSource event, wired in InitializeComponent, is
 * served by GetDatasource, which turns the fourth hidden field into an extra condition for
 * BusiType.GetBusiTypeList.
 */
namespace HrWebUIV92.Appraisal
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.SystemFrameworks;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
	using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Common;
	/// <summary>
	///	BusiTypeObject 类说明。
	///  业务种类。
	/// </summary>
	public class BusiTypeObject : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtName;

		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;

		protected System.Web.UI.WebControls.ImageButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelect;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdWhere;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSort;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdAdvance;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(BusiTypeObject));
			string control = Request.QueryString["control"];
			if(control!=null)
			{
				control=control.Replace("*", "'");
			}
			if(control!=null&&control!="")
			{
				// The value needs at least four '$'-separated parts, or the indexing throws; for
				// example, "a$b$c$2~true,false~x" sets hdAdvance to "2~true,false~x".
				hdSelect.Value=control.Split('$')[0].Trim();
				hdWhere.Value=control.Split('$')[1].Trim();
				hdSort.Value=control.Split('$')[2].Trim();
				hdAdvance.Value=control.Split('$')[3].Trim();
			}
			//指标类型增加统计对象判断
			if(hdAdvance.Value!="")
			{
				// The first '~' part is stored as given; an empty advance value defaults to "1".
				this.ViewState["objType"]=hdAdvance.Value.Split('~')[0].Trim();
			}
			else
			{
				this.ViewState["objType"]="1";
			}
			//使用自建资源

			dgItemList.Columns[1].HeaderText = HRResource.GetResource("类别编码","009036041702");//"类别编码"
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("类别名称 ","009036041703");//"类别名称 "
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("类别说明","009036041831");//"类别说明"
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("状态","009036039980");//"状态"
			if(!IsPostBack)
			{
				dgItemList.RequireGenerateAttributes.Add("status", "IsForbid");
				this.dgItemList.DataBind();
			}
		}

		#region 触发状态的自定义代码
		/// <summary>
		/// Only "1" gives the disabled text; any other value, null included, gives enabled.
		/// </summary>
		protected string IsForbid(string isForbid)
		{
            string returnStr =HRResource.GetResource("启用", "009036039970");//"启用"
			if (isForbid == "1")
			{
                returnStr = HRResource.GetResource("禁用", "009036039971");//"禁用"
			}
			return returnStr;
		}
		#endregion

		protected System.Data.DataTable GetDatasource()
		{
			DataTable dt=new DataTable();
			//选择列、条件、排序不取请求带来的 SQL 文本：过滤页（BusiAdvance）只给出高级条件，前三项为空，即全部列、无附加条件、按编码
			string strSelect="";
			string strWhere="";
			string strSort="";
			string hdPost=hdAdvance.Value;
			// With an empty advance value, no query runs and an empty table is returned.
			if(hdPost!="")
			{
				string[]strAdvance=hdPost.Split('~');
				hdPost="";
				int objType;
				// TryParse keeps the ObjType condition numeric; an empty or non-numeric part falls
				// back to 1.
				if (strAdvance[0]!="" && int.TryParse(strAdvance[0].Trim(), out objType))
				{
					hdPost=" and ObjType="+objType.ToString();
				}
				else
				{
					hdPost=" and ObjType=1";
				}
				// Only "true,false" (IsForbid=0) or "false,true" (IsForbid=1) adds a status
				// condition; any other value filters neither. For "2~true,false~ab" the result is
				// " and ObjType=2 and IsForbid=0  and name like '%ab%'".
				if(strAdvance[1].Trim().ToLower()=="true,false")
				{
					hdPost+=" and IsForbid=0 ";
				}
				else if(strAdvance[1].Trim().ToLower()=="false,true")
				{
					hdPost+=" and IsForbid=1 ";
				}
				if(strAdvance[2]!="")
				{
					// Doubling single quotes keeps the name inside the SQL literal.
					hdPost=hdPost+" and name like '%"+strAdvance[2].Replace("'", "''")+"%'";
				}
				dt=BusiType.GetBusiTypeList(strSelect,strWhere,strSort,hdPost);
			}
			return dt;
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid=(Kingdee.Web.UI.WebControls.KDGrid) sender;
			grid.DataSource=GetDatasource();
			grid.DataKeyField="ID";	
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit, so they are in place before Load fires.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
