/*
 * Shows a paged grid of employees or organisational units that the user may pick for a business
 * type. On first load, examType "1" selects units (ViewState "objType" "2"); anything else, or a
 * missing value, selects employees ("1"). The busiType value is kept in ViewState too, then the
 * headers, page size and binding are set up. When the grid asks for data, GetDatasource uses the
 * same ViewState values to choose a form ID and fetch the user's permission ranges for it. It then
 * passes type, business type and ranges to BusiTypeObject.GetItem.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	public class EmployeeUnitSelect : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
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
		///设计器支持所需的方法 - 不要使用代码编辑器
		///修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource+= new EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
			this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
		}
		#endregion
		//初始化dataGrid载体
		private void InitialGrid()
		{
			// The "objType" code set in Page_Load decides the header set; the column order is the
			// same for both kinds.
			if(this.ViewState["objType"].ToString()=="2")//组织单元
			{
				this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元名称", "009036040833");
				this.dgItemList.Columns[2].HeaderText =Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元全称", "009036040860");
				this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元负责人", "009036040835");
			}
			else
			{
				this.dgItemList.Columns[1].HeaderText =Kingdee.ERP.HRMS.Common.HRResource.GetResource("员工姓名", "009036040154");
				this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属职位", "009036040167");
				this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所属组织单元", "009036040831");
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            //退数据字典: HR
            PrepareResources(typeof(EmployeeUnitSelect));

			if(!IsPostBack)
			{
                try
                {
                    // A missing examType makes ToString on null throw, and the catch then falls
                    // back to employees.
                    if (Request["examType"].ToString() == "1")
                        this.ViewState["objType"] = "2";
                    else
                        this.ViewState["objType"] = "1";
                }
                catch
                {
                    this.ViewState["objType"] = "1";
                }
                
                // Stored as "" when absent, so GetDatasource can always call ToString on it.
                if (!string.IsNullOrEmpty(Request["busiType"]))
                {
                    this.ViewState["BusiType"] = Request["busiType"].ToString();
                }
                else
                {
                    this.ViewState["BusiType"] = "";
                }

				// Must follow the ViewState setup above, because InitialGrid reads "objType".
				InitialGrid();    
				this.dgItemList.PageSize=15;
				
				dgItemList.RegisteRequireGenerateAttribute("name", "EmpName");
				dgItemList.DataBind();
			}
		}
		/// <summary>
		/// 填充数据源
		/// </summary>
		/// <returns></returns>
		protected System.Data.DataTable GetDatasource()
		{
            //根据上一页面选择的对象类型过滤数据
            int name = 0;
            // name is fixed at 0 for GetItem; type is 2 for units and 1 for employees.
            int type = Convert.ToInt32(ViewState["objType"].ToString());

            //增加人员范围和组织单元范围的过滤
            Guid formID;
            if (type == 2)
            {
                // Each object type has its own fixed form ID, used only to look up the user's
                // permission ranges.
                formID = new Guid("6612619c-60c2-42b3-b3d3-cb325d61d927");
            }
            else
            {
                formID = new Guid("e789063f-073f-4e0c-9dc2-7ec9c1b7f940");
            }
            string[] ranges = Kingdee.ERP.HRMS.WebUI.WebUtils.GetUserPermissionRanges(formID);

            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject.GetItem(name, type, ViewState["BusiType"].ToString(), ranges);
        }
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			// Uses the grid that raised the event instead of the field.
			Kingdee.Web.UI.WebControls.KDGrid dgTemp = (Kingdee.Web.UI.WebControls.KDGrid ) sender;
			dgTemp.DataSource = GetDatasource();
			// "Id" must be a column of the table returned by GetItem.
			dgTemp.DataKeyField = "Id";
			
		}
	}
}
