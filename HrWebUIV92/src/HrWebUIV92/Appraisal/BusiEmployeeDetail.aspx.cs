/*
 * Lists the objects attached to one business type, either organisation units or employees, chosen
 * by the objType and busiTypeId query values. Page_Load copies both values into ViewState on every
 * request and sets the column headers to match. On first load it binds the grid. Binding raises
 * GetDataSource, which calls GetDatasource to read BusiTypeObject rows limited by the user's
 * permission ranges. IsForbid turns the stored forbid flag into the label shown in the status
 * column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	using Kingdee.ERP.HRMS.Common;
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.Web.UI.WebControls;

	/// <summary>
	/// [指标二级字典-字典多选]
	/// </summary>
    public class BusiEmployeeDetail : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
        protected System.Web.UI.WebControls.ImageButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		private Guid _id;

		#region 设置控件显示
		private void initDgItemList()
		{
			// objType "2" selects the organisation-unit headers; any other value, including the
			// blank fallback, selects the employee headers.
			if(ViewState["objType"].ToString() == "2")
			{
				dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040833");//"组织单元名称";
				dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009036040860");//"组织单元全称";
				dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");//"组织单元负责人";
				dgItemList.Columns[4].HeaderText = HRResource.GetResource("状态", "009036039980");//"状态";
			}
			else
			{
				
				dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036041704");//"姓名";
				dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036041705");//"职位";
				dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009036041706");//"所属组织单元";
				dgItemList.Columns[4].HeaderText = HRResource.GetResource("状态", "009036039980");//"状态";
			}

		}
        #endregion

        #region 处理页面事件

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(BusiEmployeeDetail));
            //	对象类型
            try
            {
                // Runs on every request, so ViewState is refreshed from the query string on
                // postbacks too; a missing value makes ToString throw, and the catch blanks both
                // values.
                ViewState["objType"] = Request.QueryString["objType"].ToString();
                ViewState["busiTypeId"] = Request.QueryString["busiTypeId"].ToString();
            }
            catch
            {
                ViewState["objType"] = "";
                ViewState["busiTypeId"] = "";
            }
            //	初始化dgItemList表头信息
            this.initDgItemList();
            //绑定datagrid

            if (!IsPostBack)
            {
                dgItemList.RequireGenerateAttributes.Add("status", "IsForbid");
                // The attribute is registered before the first DataBind so it is in place when
                // rows are generated.
                dgItemList.DataBind();
            }
        }

        protected string IsForbid(string isForbid)
        {
            string status = HRResource.GetResource("启用", "009036039970");//启用

            // Only "1" gives the disabled label; any other value, including null, gives the
            // enabled label.
            if (isForbid == "1")
            {
                status = HRResource.GetResource("禁用", "009036039971");//禁用
            }
            return status;
        }
		#endregion


		#region 检测角色数据是否存在
        protected System.Data.DataTable GetDatasource()
		{
            // A blank busiTypeId, for example after the catch in Page_Load, makes the query run
            // with Guid.Empty.
            if (ViewState["busiTypeId"].ToString() != "")
            {
                _id = new Guid(ViewState["busiTypeId"].ToString());
            }
            else
            {
                _id = Guid.Empty;
            }

		    string[] permissionRanges = null;
		    Guid company = new Guid("22117A89-5C9F-44D8-8433-FB59870332EA");
		    // The permission ranges for the fixed Guid held in company are passed to the query
		    // with the type id and object type.
		    permissionRanges = WebUtils.GetUserPermissionRanges(company);

            // objType is converted to an int here, so "2" is passed as 2.
            return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject.GetItemByTypeId(_id,
                System.Convert.ToInt32(ViewState["objType"].ToString()), permissionRanges);

		}
		#endregion
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            // The returned DataTable must have an ID column, which the grid uses as its row key.
            grid.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
        }
        #endregion

	}
}
