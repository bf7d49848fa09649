/*
 * Runs a solution picker grid. Page_Load requires a Permission value, reads an optional ExamType
 * and, on the first request, sets headers, a page size of 15 and binds the grid. The grid's
 * GetDataSource handler calls GetDatasource, which builds range codes in one of two ways. If no
 * units are passed, it uses the user's permission ranges for the item chosen by Permission.
 * Otherwise it uses the codes of the units listed in selectedUnitIds. Either way it asks
 * Solution.GetSolutionList for the solutions of examtype.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SolutionSelect 的摘要说明。
	/// </summary>
	public class SolutionSelect : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		
		/// <summary>
		/// 考评表类型（1:绩效考评表,4:绩效面谈表,其他考核）
		/// </summary>
		protected int examtype = 0;

		private void InitialGrid()
		{
			// Columns 1 to 4 get localized headers; column 0 keeps the header from the markup.
			dgItemList.Columns[1].HeaderText =HRResource.GetResource("名称","009036039618"); 
			dgItemList.Columns[2].HeaderText =HRResource.GetResource("方案生效日期","009036043716"); 
			dgItemList.Columns[3].HeaderText =HRResource.GetResource("方案状态","009036041956"); 
			dgItemList.Columns[4].HeaderText =HRResource.GetResource("方案归属","009036043717"); 
			
		}
		
		/// <summary>
		/// 根据考核表类型来加载考评方案
		/// </summary>
		protected System.Collections.ArrayList GetDatasource()
		{
			//如果传过来的组织单元为空，说明权限为全集团， 因此直接用权限来加载组织单元方案。
			if (Request["selectedUnitIds"] == null || Request["selectedUnitIds"] == string.Empty)
			{  
				Guid permissionItemId = Guid.Empty;
				// "menu" and "actual" each pick their own permission item; any other Permission
				// value uses the third one.
				if (Request["Permission"] == "menu")
				{
					permissionItemId = new Guid("b92a5e84-99d2-4bd1-850a-46bba2db1c4e");
				}
				else if (Request["Permission"] == "actual")
				{
					permissionItemId = new Guid("d03f4b5b-fd8d-44c0-b844-ed6e38e2df16");
				}
				else
				{
					permissionItemId = new Guid("3d183818-b506-4b70-b468-344b07e0a730");
				}
				string[] rangeCodes = WebUtils.GetUserPermissionLayerRanges(permissionItemId);
				return	Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolutionList(rangeCodes, this.examtype);
			}
			#region 绩效考评指标调整
			//如果有选组织单元
			else
			{
				string unitIds = Request["selectedUnitIds"];
				// Each comma-separated entry must parse as a Guid of a unit that can be looked up,
				// e.g. two Guids joined by a comma give two lookups and two range codes in the
				// same order.
				string[] selectedUnitIds = unitIds.Split(new char[]{','});
				string[] rangeCodes = new string[selectedUnitIds.Length] ;
				for (int i =0;i<selectedUnitIds.Length;i++)
				{
					OrganizationalUnit oe =OrganizationalUnit.GetOrganizationalUnit(new Guid(selectedUnitIds[i]));
				    rangeCodes[i] = oe.Code;
				}

				return	Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolutionList(rangeCodes, this.examtype);
			
			}
			#endregion
		}
		
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			imgBtnSure.Text =HRResource.GetResource("确定","009036039732");
			imgBtnCancel.Text = HRResource.GetResource("取消","009036039579"); 
		}
		 
		
		/// <summary>
		/// InUse and Closed get their own labels; every other status shows the revising label.
		/// </summary>
		protected string GetSolutionStatusString(SolutionStatus status)
		{
			if (status == SolutionStatus.InUse)
			{
				return HRResource.GetResource("使用中","009036041838"); 
			}
			else if (status == SolutionStatus.Closed)
			{
				return HRResource.GetResource("已关闭","009036041839");
			}
			else
			{
				return HRResource.GetResource("修订中","009036041840");
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(SolutionSelect));
			// A missing or empty Permission throws before anything else, since GetDatasource may
			// need it to choose a permission item.
			if(Request["Permission"]==null||Request["Permission"]==string.Empty)
				throw new ArgumentNullException("Permission");

			if(Request["ExamType"]!=null&&Request["ExamType"]!=string.Empty)
			{
				// Without ExamType, examtype stays 0 and is passed to GetSolutionList as it is.
				examtype = Convert.ToInt32(Request["ExamType"]);
			}
			if (!IsPostBack)
			{
				InitialGrid();
				dgItemList.PageSize = 15;
				dgItemList.RegisteRequireGenerateAttribute("name","Name");
				dgItemList.DataBind();
			}
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
			dgItemList.DataKeyField = "Id";
		}

		#endregion
	}

}
