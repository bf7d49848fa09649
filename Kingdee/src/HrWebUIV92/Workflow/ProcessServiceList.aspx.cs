/*
 * Lists the business services that take part in approval workflows in a grid and acts on a
 * selected row. On the first request the page runs LoginLib.CheckDog("gr"), sets localized column
 * headers and binds the grid. The grid's rows come from the GetDataSource handler, which keeps
 * only services whose IsUseWorkflow matches one of two ProcessBizType values. ShowDesc,
 * ShowHandler and ShowDictionary turn a row item into display text. lbDictionary_Click rebinds the
 * grid, then checks the service id posted as SelectedServiceID and reports each failed check as an
 * alert script placed in ltscript.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.UIPageHelper;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.Web.UI.WebControls;
using Table = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.Table;

namespace HrWebUIV92.Workflow
{
	/// <summary>
	/// 业务类型管理
	/// </summary>
	public class ProcessServiceList : KDBasePage
	{
		/// <summary>
		/// Holds script text that lbDictionary_Click writes for the browser; each failed check sets
		/// it to an alert call with a localized message.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbDictionary;		
		protected KDGrid dgItemList;
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		/// <summary>
		/// 初始化Datagrid
		/// </summary>
		private void InitialGrid()
		{
			// Only columns 1 to 3 get headers here; column 0 is left untouched.
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("业务名称", "009001024623");
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("业务描述", "009001024624");
			dgItemList.Columns[3].HeaderText = HRResource.GetResource("数据字典表", "009001024626");
		}


		private void Page_Load(object sender, System.EventArgs e)
		{		
			base.PrepareResources(typeof(ProcessServiceList),true);	
			//set the title here
			MyBanner1.text = HRResource.GetResource("业务类型管理", "009001024523");
			// Runs on the first request only; on a postback the grid is not rebound here, and
			// lbDictionary_Click rebinds it itself.
			if(!IsPostBack)
			{
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("gr");
				}
				catch(Exception ex)
				{
					// A failed check sends the user to the error page and returns before the grid
					// headers are set or the grid is bound.
					RedirectErrorPage(this,ex);
					return;
				}
				this.InitialGrid();	
				dgItemList.RequireGenerateAttributes["ServiceName"] = "Name";											
				dgItemList.DataBind();
			}
		}

		#region 得到数据
		/// <summary>
		/// 得到用于审批的业务类型的数据
		/// </summary>
		/// <returns>相关用于审批的业务类型的数据集合</returns>
		private System.Collections.ICollection dgItemList_GetDatasource()
		{
			System.Collections.ArrayList datasource = new System.Collections.ArrayList();
			BaseCollection services = ServiceFactory.Instance.GetServiceList();

			foreach(Service service in services)
			{
				// Services with any other IsUseWorkflow value are left out, so the grid is empty
				// when no service matches.
				if(service.IsUseWorkflow==(int)Kingdee.ERP.HRMS.Common.Enumeration.ProcessEnumeration.ProcessBizType.OneType 
				|| service.IsUseWorkflow==(int)Kingdee.ERP.HRMS.Common.Enumeration.ProcessEnumeration.ProcessBizType.TowType)
				{
				    datasource.Add(service);					
				}
			}
			return datasource;
		}
		#endregion

		#region 输出数据
		//输出描述

		protected string ShowDesc(object obj)
		{
			// The as cast gives null for an item that is not a Service, so such rows show an empty
			// string instead of throwing.
			Service service = obj as Service;
			if(service != null)
			{
               return service.Description;
			}
			return string.Empty;
		}

		protected string ShowHandler(object obj)
		{
			Service service = obj as Service;
			if(service != null)
			{
				return service.BizInfoHandler.Name;
			}
			return string.Empty;
		}

		protected string ShowDictionary(object obj)
		{
			Service service = obj as Service;
			if(service != null)
			{
				Table table = service.Table;
				if(table != null)
				{
                    //如果是费用报销
                    if(service.Id == new Guid("51B0029C-391B-43C1-BAB9-141BA9EA9DB9"))
                        return service.m_name;
                    //如果是费用预算申请
                    if (service.Id == new Guid("29C816CC-658A-4E89-B19D-2B212FA7280D"))
                        return service.m_name;
                    //如果是招聘计划审批
                    if (service.Id == new Guid("EFBC1D1D-8B93-494F-8D29-354D885996BC"))
                        return service.m_name;
                    //如果是人事异动
                    if (service.Id == new Guid("D460DDC9-7C88-4B2E-B6B3-3FDD969CD13F"))
                        return service.m_name;
						// Reached only when the service has a Table and its Id is none of the four
						// fixed ids above, for which m_name is shown instead.
						return table.Name;
				}
				return string.Empty;
			}
			return string.Empty;
		}
		#endregion

		private void GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid _dg = (KDGrid)sender;

			_dg.DataSource = dgItemList_GetDatasource();
			// Rows are keyed by each Service's ID property.
			_dg.DataKeyField = "ID";
		}
		#region App Generated Code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.lbDictionary.Click += new System.EventHandler(this.lbDictionary_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 导入数据字典
		private void lbDictionary_Click(object sender, System.EventArgs e)
		{
			// Rebinding comes first so the grid is filled even when a check below returns early.
			this.dgItemList.DataBind();
			string serviceID = Request["SelectedServiceID"];
			if(serviceID == null || serviceID == string.Empty)
			{
				this.ltscript.Text = "alert('" + HRResource.GetResource(" 请选择业务类型！ ", "009001024627") + "')";
				return;
			}
            // A SelectedServiceID that is not a valid GUID makes the Guid constructor throw a
            // FormatException here.
            Service service = ServiceFactory.Instance.GetService(new Guid(serviceID));
			if(service == null)
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 所选择的业务类型不存在！ ", "009001024628") + "')";
				return;
			}
			DataTable dataTable = ProcessServiceVariantFactory.Instance.GetProcessServiceVariantList(service.ID);
			// A null table and a table with zero rows both count as a service with no business
			// data.
			if(dataTable == null || dataTable.Rows.Count <= 0)
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 所选择的业务类型必须包含一个以上的业务数据！ ", "009001024629") + "')";
				return;
			}
			if(service.Table != null)
			{
				this.ltscript.Text = "alert('" + HRResource.GetResource(" 所选择的业务类型已经被导入数据字典！ )", "009001024593") + "')";
				return;
			}
		}
		#endregion
	}
}
