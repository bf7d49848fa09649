/*
 * Lists users from a remote control-center web service and imports the rows the user picks into
 * the local user store. On first load, Page_Load reads three system parameters: account name, site
 * address and account number. If any one is missing it writes an alert-and-close script and stops.
 * Otherwise it keeps the service URL and account id in ViewState so that later postbacks can reach
 * the service. The grid gets its rows through dgItemList_GetDataSource and GetDatasource, which
 * call the service's GetCCUser method. lkbUpdate_Click parses the hidden field of selected rows,
 * creates or updates local users, and hands the outcome back to the opening window through a
 * script in ltscript.
 */
namespace HSWebUI.SysManage 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.KDHRWebControls;
	using Kingdee.ERP.HRMS.BusinessFacade;
	using Kingdee.Web.UI.WebControls;
	using Kingdee.HR.Base;
    using System.Text;
    using System.Text.RegularExpressions;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
	using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;

	/// <summary>控制中心用户列表查看
	/// </summary>
	public class CCFindAccountList : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected KDGrid dgItemList;
		protected LinkButton lkbUpdate;
		protected Literal ltscript;
		protected HtmlInputHidden hdSelectedIds;

		#region Page_Load
		/// <summary>
		/// Set only on first load, and also copied to ViewState["AccountName"]. On a postback this
		/// field stays null because the page instance is new.
		/// </summary>
		private string _accountName;

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(CCFindAccountList));
			// A Literal keeps its Text in view state, so clearing it here stops a script written
			// in an earlier response from running again on a postback.
			ltscript.Text = "";
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// The address is read first but checked after the account name. When both are
				// missing, the same message is shown either way.
				System.Data.DataTable dtUrl = BaseInfo.GetSystemParamValue("HRControlCenter","WebSiteAddress");
				
				//帐套名称
				DataTable dtName = BaseInfo.GetSystemParamValue("HRControlCenter","AccountName");
				if(dtName.Rows.Count > 0)
				{
					// Only the first row's FValue is used, even if the parameter query returns
					// more than one row.
					_accountName = dtName.Rows[0]["FValue"].ToString();
					ViewState["AccountName"] = _accountName;
				}
				else
				{
					// The return skips the ViewState setup and the grid binding, so the window
					// closes without loading any rows.
					ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先在菜单“控制中心设置”预设控制中心站点地址","009019027789") + "');window.close();";
					return;
				}
				
				//地址
				string _centerUrl = "";
				if(dtUrl.Rows.Count > 0)
				{
					 _centerUrl = dtUrl.Rows[0]["FValue"].ToString();
				}
				else
				{
					ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先在菜单“控制中心设置”预设控制中心站点地址","009019027789") + "');window.close();";
					return;
				}
				
				//账套ID
				string _accountId = "";
				DataTable dtId = BaseInfo.GetSystemParamValue("HRControlCenter","AccountNumber");
				if(dtId.Rows.Count > 0)
				{
					_accountId = dtId.Rows[0]["FValue"].ToString();
				}
				else
				{
					ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先在菜单“控制中心设置”预设控制中心账套","009019027790") + "');window.close();";
					return;
				}

                // LogStart returns a handle that must be passed to the matching LogEnd below.
                int langth = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

                // The service path starts with a slash, so the stored base address is expected to
                // have no trailing slash; one would give a double slash in the URL.
                this.ViewState["CenterUrl"] = _centerUrl + "/WebServices/ControlCenterService.asmx";
				this.ViewState["AccountId"] = _accountId;

				// Column headers are localized before DataBind so that the first render already
				// shows them.
				IniGrid();
				dgItemList.AutoSort = true;
				dgItemList.RegisteRequireGenerateAttribute("username","FName");
				dgItemList.RegisteRequireGenerateAttribute("account","FAccount");
				dgItemList.RegisteRequireGenerateAttribute("remark","FRemark");
				dgItemList.DataBind();

                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(langth, 0);
			}
		}
		#endregion

		#region
		private void IniGrid()
		{
			dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户名","009019027765");
			dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("姓名","009019027766");
			dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("备注","009019027767");
		}
		#endregion

		#region GetDatasource
		/// <summary>数据源</summary>
		protected System.Data.DataTable GetDatasource()
		{
			System.Data.DataTable myDataTable;
			
			// This empty fallback has the same four columns the grid relies on, including the FID
			// key. Binding still works when the service is not called or fails.
			DataTable dt = new DataTable();
			dt.Columns.Add("FID");
			dt.Columns.Add("FAccount");
			dt.Columns.Add("FName");
			dt.Columns.Add("FRemark");

			try
			{
				// The ViewState entries exist only if first-load setup finished. If they are
				// missing, ToString throws, and the catch below reports it as a configuration
				// error.
				if (ViewState["CenterUrl"].ToString() != "" && ViewState["AccountId"].ToString() != "")
				{
					object[] objArg = new object[] {ViewState["AccountId"]};

                    // The account id is the only argument to GetCCUser. The reply is cast to a
                    // DataSet, and its first table becomes the grid source.
                    DataSet ds = (DataSet)WebServiceUtil.InvokeWebservice(ViewState["CenterUrl"].ToString(), "HrWebService", "ControlCenterService", "GetCCUser", objArg);
						
					myDataTable = ds.Tables[0];
				}
				else
				{
					myDataTable = dt;
				}
			}
			catch(Exception)
			{
				// Any failure here, such as an unreachable service, a bad cast or no table, shows
				// the alert, closes the window and returns the empty table.
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("获取集团用户出错！请检查配置的控制中心地址和控制中心账套。","009019027793") + "');window.close();";
				myDataTable = dt;
			}
			
			return myDataTable;
		}
		#endregion

		#region
		private void lkbUpdate_Click(object sender, System.EventArgs e)
		{
			// With no selection nothing is done and no script is written, so the window stays
			// open.
			if(hdSelectedIds.Value != null && hdSelectedIds.Value != "")
			{
                int langth = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

				StringBuilder sb = new StringBuilder();
				string result = "false";

                // Records are separated by "@!@" and fields by "~!~", in the order name, account,
                // remark. For example, "A~!~a1~!~x@!@B~!~b2~!~" yields accounts a1 and b2. None of
                // these characters is special in a regular expression.
                foreach (String selectValue in Regex.Split(hdSelectedIds.Value, "@!@"))
				{
                    String[] valueAttrs = Regex.Split(selectValue, "~!~");

					String _name = valueAttrs[0];
					String _account = valueAttrs[1];
					String _remark = valueAttrs[2];

					// Matching is done on the account. A null result means no local user has that
					// account yet.
					Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(_account);

					if(user == null)
					{
                        // A new user is created with an empty second argument and the cccenter
                        // type, which marks it as imported. This is what lets a later import
                        // update it instead of rejecting it.
                        Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.CreateUser(_account, "", _name, _remark, UserTypeEnum.cccenter);
						sb.Append("[" + _account + "]");
						sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("获取成功！","009019027796"));
						sb.Append("!@!");
						// result turns true once at least one record is created or updated. Later
						// failures do not turn it back.
						if (result == "false")
						{
							result = "true";
						}
						
					}
                    else if (user.UserType == UserTypeEnum.cccenter)
					{
						
						user.UpdateCCUserInfo(_name,_remark);

						sb.Append("[" + _account + "]");
						sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("获取成功！","009019027796"));
						sb.Append("!@!");
						if (result == "false")
						{
							result = "true";
						}
					}
					else
					{
						// A local user of another type with the same account is left untouched and
						// reported as a conflict.
						sb.Append("[" + _account + "]");
						sb.Append(Kingdee.ERP.HRMS.Common.HRResource.GetResource("与当前账套中的用户名重复，无法获取！","009019027797"));
						sb.Append("!@!");

					}
				}

				string title = Kingdee.ERP.HRMS.Common.HRResource.GetResource("获取集团用户","009019027733");
				string result0 = Kingdee.ERP.HRMS.Common.HRResource.GetResource("获取结果","009019027798");
				string script = "dictReturn.returnValue={0};dictReturn.returnInfo=\"{1}\";window.returnValue=dictReturn;window.close();";
				// The success flag goes into the script as a bare true or false literal.
				// JavaScriptStringEncode escapes quotes and backslashes in the message so that
				// account text cannot end the quoted string early. The message entries stay joined
				// by "!@!" for the caller to split.
				script = string.Format(script, result,HttpUtility.JavaScriptStringEncode(sb.ToString()));
			
				ltscript.Text = script;

                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(langth, 0);
			}
		}
		#endregion

		#region
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dg=(KDGrid)sender;
			// Rows are fetched from the service each time the grid asks for data; nothing is
			// cached on the page.
			dg.DataSource = GetDatasource();
			// Both the service table and the fallback table must contain FID for this key to
			// resolve.
			dg.DataKeyField = "FID";
		}
		#endregion

		#region OnInit
		/// <summary>页面初始化</summary>
		/// <param name="e"></param>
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
			this.lkbUpdate.Click += new System.EventHandler(this.lkbUpdate_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.imgBtn1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009019027757");
			this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009019027756");
		}
		#endregion
	}
}
