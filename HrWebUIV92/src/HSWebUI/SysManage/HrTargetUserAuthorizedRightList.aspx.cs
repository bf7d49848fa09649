/*
 * Shows, for one employee and target category, every binding schema with its granted flag and mail
 * flag, and applies grant or revoke changes. The first request copies Category_ID, EM_ID and
 * EmployeeName from the request into ViewState and binds the grid. The grid's GetDataSource event
 * copies the rows from UserGrantManager.GetBindSchemaByCategory. The Grant handler parses
 * txtGrantedInfo and grants or revokes each listed schema; it does not rebind the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
	public class HrTargetUserAuthorizedRightList : KDBasePage
	{
		protected KDGrid dgItemList;
		/// <summary>
		/// Set only on the first request and not persisted, so it is empty on postbacks.
		/// </summary>
		protected string AuthorizatedUser;
		protected System.Web.UI.WebControls.CheckBox cbxParamSchemaList;
		protected System.Web.UI.WebControls.CheckBox cbxIsSend;
		protected System.Web.UI.WebControls.LinkButton lbGrantedInfo;
		/// <summary>
		/// Format is comma-separated entries of "schemaGuid|grant|sendMail", for example
		/// "g1|1|0,g2|0|0".
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtGrantedInfo;

		#region 全局变量
		/// <summary>
		/// 指标类别编码
		/// </summary>
		public Guid Category_ID
		{
			get
			{
				// Missing values fall back to Guid.Empty.
				if (ViewState["Category_ID"] != null)
				{
					return new Guid(ViewState["Category_ID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["Category_ID"] = value;
			}
		}

		/// <summary>
		/// 人员编号
		/// </summary>
		public Guid EM_ID
		{
			get
			{
				if (ViewState["EM_ID"] != null)
				{
					return new Guid(ViewState["EM_ID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["EM_ID"] = value;
			}
		}

		/// <summary>
		/// 人员名称
		/// </summary>
		public string EmployeeName
		{
			get
			{
				if (ViewState["EmployeeName"] != null)
				{
					return ViewState["EmployeeName"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
				ViewState["EmployeeName"] = value;
			}
		}
		#endregion

		#region Event

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources( typeof( HrTargetUserAuthorizedRightList ) );
			if ( !IsPostBack )
			{
				//获取基本信息
				if (Request["Category_ID"] != null && Request["Category_ID"] != string.Empty)
				{
					// Each parameter is optional; missing ones leave Guid.Empty or an empty name,
					// and the grid is still bound with them.
					Category_ID = new Guid(Request["Category_ID"].ToString());
				}
				if (Request["EM_ID"] != null && Request["EM_ID"] != string.Empty)
				{
					EM_ID = new Guid(Request["EM_ID"].ToString());
				}
				if (Request["EmployeeName"] != null && Request["EmployeeName"] != string.Empty)
				{
					EmployeeName = Request["EmployeeName"].ToString();
				}
				AuthorizatedUser = EmployeeName;
				
				//初始化grid
				InitialGrid();
				dgItemList.RegisteRequireGenerateAttribute("SchemaID", "SchemaID");
				dgItemList.DataBind();
			}
		}
		
		/// <summary>
		/// 初始化grid
		/// </summary>
		private void InitialGrid()
		{
			((System.Web.UI.WebControls.DataGrid)dgItemList).Columns[1].HeaderText = HRResource.GetResource("参数方案列表", "009019028135");
			((System.Web.UI.WebControls.DataGrid)dgItemList).Columns[2].HeaderText = HRResource.GetResource("是否发送邮件", "009019028136");
		}

		/// <summary>
		/// 获取绑定的参数方案
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dgGrid;
			DataTable dtbGrid = GetDatasource();
			dgGrid = (KDGrid) sender;
			if (dtbGrid != null)
			{
				try
				{
					((BaseDataList) dgGrid).DataSource = dtbGrid;
				}
				catch (Exception)
				{
					throw new Exception("dgItemList_GetDataSource is error!");
				}
			}
			((BaseDataList) dgGrid).DataKeyField = "SchemaID";
		}
		
		/// <summary>
		/// Grid数据源
		/// </summary>
		protected DataTable GetDatasource()
		{
			System.Data.DataTable target = new System.Data.DataTable();
			
			target.Columns.Add("SchemaID", typeof(string));
			target.Columns.Add("SchemaName", typeof(string));
			// The two flag columns are bool, so the source's Granted and IsSendMail values must
			// convert to bool.
			target.Columns.Add("GrantedStatus", typeof(bool));
			target.Columns.Add("IsSendMail", typeof(bool));
			
			//获取该人员的模式参数方案集合
			System.Data.DataTable dtSchemas = UserGrantManager.GetBindSchemaByCategory(Category_ID, EM_ID);
			// Source columns Schema_ID and Granted are renamed to SchemaID and GrantedStatus for
			// the grid.
			for (int i = 0; i < dtSchemas.Rows.Count; i++)
			{
				DataRow dr = target.NewRow();
				
				dr["SchemaID"] = dtSchemas.Rows[i]["Schema_ID"];
				dr["SchemaName"] = dtSchemas.Rows[i]["SchemaName"];
				dr["GrantedStatus"] = dtSchemas.Rows[i]["Granted"];
				dr["IsSendMail"] = dtSchemas.Rows[i]["IsSendMail"];

				target.Rows.Add(dr);
			}
			
			return target;			
		}
		
		/// <summary>
		/// 授权/撤消授权
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Grant(object sender, System.EventArgs e)
		{
			string strGrantInfos = txtGrantedInfo.Value;
			// An empty field gives one empty entry, so the field must hold well-formed entries
			// when the link is clicked.
			foreach (string basSchemaStatus in strGrantInfos.Split(','))
			{
				string[] basInfos = basSchemaStatus.Split('|');
				Guid SchemaID = new Guid(basInfos[0]);
				// Only 1 grants; 0 or any other value revokes. For example "g2|0|1" revokes g2.
				int grantStatus = int.Parse(basInfos[1]);
				// The mail flag is passed only when granting.
				int sendMail = int.Parse(basInfos[2]);
				
				if (grantStatus == 1)
				{
					//如果是授权
					UserGrantManager.GrantBindSchema(EM_ID, Category_ID, SchemaID, sendMail);
				}
				else
				{
					//如果是撤消授权
					UserGrantManager.RevokeUserGrantedBindSchema(EM_ID, Category_ID, SchemaID);
				}
			}//foreach
		}
		
		#endregion

		#region Web 窗体设计器生成的代码
		
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbGrantedInfo.Click += new System.EventHandler(this.Grant);

		}
		#endregion
	}
}
