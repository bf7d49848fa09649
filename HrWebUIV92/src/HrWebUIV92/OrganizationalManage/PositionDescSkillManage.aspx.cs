/*
 * Lists the skill requirements of one position's description in a grid. On first load Page_Load
 * reads PositionID from the query string and keeps the position, its description and its unit IDs
 * in hidden fields. It also sets the heading and binds the grid. The grid pulls its rows through
 * its GetDataSource event, whose handler calls GetDatasource. On postbacks that method takes the
 * position back from the hidden field, because the PositionID field is not kept between requests.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
	public class PositionDescSkillManage : KDBasePage
	{
		protected System.Web.UI.WebControls.DropDownList PositionList;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionDescID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompanyID;
		
		protected System.Web.UI.WebControls.RadioButton SelectByPos;
		protected System.Web.UI.WebControls.RadioButton SelectByFree;
		
		protected System.Web.UI.HtmlControls.HtmlInputText txtOwner;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdOwnerId;

		protected System.Web.UI.WebControls.ImageButton Img_OK;//main process
		protected System.Web.UI.WebControls.Literal ltTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PositionDescSkillManage));

            // The headers are set on every request and assume the grid defines at least four
            // columns; column 0 keeps the header from its markup.
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("技能要求", "009019030526");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("重要性", "009019030104");
            dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("要求级别", "009019030108");
			if(!IsPostBack)
			{
				PositionID = new Guid(Request.QueryString["PositionID"]);

				Position Pos = new Position(PositionID);
				if(Request.QueryString["PositionID"]!=null && Request.QueryString["PositionID"]!=String.Empty)
				{
					hdPositionID.Value=Request.QueryString["PositionID"];
					hdPositionDescID.Value = Pos.Description.ID.ToString();
                    hdCompanyID.Value = Pos.OrganizationalUnit.ID.ToString();
				}
				else
				{
					throw new ArgumentNullException("PositionID Parameter should not be empty!");
				}
				ltTitle.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("要求级别", "009019030108") + " <b>" + HttpUtility.HtmlEncode(Pos.Name) + " </b> " + Kingdee.ERP.HRMS.Common.HRResource.GetResource("的工作技能管理", "009019030527");
				// Binding raises the grid's GetDataSource event, which lands in
				// dgItemList_GetDataSource and then GetDatasource.
				dgItemList.DataBind();
			}
		}
		/// <summary>
		/// This is a plain field, so it starts as Guid.Empty on each request. It is set from the
		/// query string on the first load and from hdPositionID on postback.
		/// </summary>
		protected Guid PositionID;
		
		protected System.Collections.ICollection GetDatasource()
		{
			// On postback Page_Load does not assign PositionID, so it is restored from the hidden
			// field before the position is loaded.
			if(IsPostBack)
				PositionID = new Guid(hdPositionID.Value);
			return new Position(PositionID).Description.Skills;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid gridSender = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			gridSender.DataSource =GetDatasource();
			// Grid rows are keyed by the ID property of each skill item.
			gridSender.DataKeyField = "ID";
		}
	}
}
