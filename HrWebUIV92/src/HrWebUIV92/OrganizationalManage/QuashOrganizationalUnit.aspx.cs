/*
 * Shows a confirmation prompt for deleting the organizational unit named by the "unitid" query
 * value, then performs the deletion when the hidden refresh link posts back. On first load,
 * Page_Load reads the unit and picks a prompt based on its category and on whether it has child
 * units. lbRefresh_Click re-reads the unit and runs blocking checks: staff, part-time staff, staff
 * pending in a redeployment workflow, and administrators. The first failure redirects to the
 * shared error page. If every check passes, it quashes the unit and its children, records history
 * for each, and writes script that closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// Holds no state between requests except what the controls keep, so m_unitid is parsed again
	/// from the query string on every request, including postbacks.
	/// </summary>
	public class QuashOrganizationalUnit : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Label lbQuashMsg;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Unit under deletion; set at the top of every Page_Load, which runs before the lbRefresh
		/// click handler.
		/// </summary>
		protected System.Guid m_unitid;

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
		/// <summary>
		/// Carries a value parsed from the HRPay reply back to the client; it is cleared on each
		/// request and filled only after a successful deletion of a unit that is not UnknowUnit.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSalarySyn;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(QuashOrganizationalUnit));

			// The query string must hold a valid GUID; the Guid constructor throws on a missing or
			// malformed value before any other work is done.
			m_unitid = new Guid(Request.QueryString["unitid"]);
			hdSalarySyn.Value = "";
			if (!IsPostBack)
			{
				string strMsg;
				// Each category is cast to its concrete type so the right child collection can be
				// read: SubTeams for Team, SubUnits for the others.
				OrganizationalUnit uho = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
				OrganizationalUnitCategory category = uho.Category;
				switch (category)
				{
					case OrganizationalUnitCategory.Team:
						// 功能部门
						Team team = (Team)uho;
						if(team.SubTeams.Count > 0)
						{
							// Units with children get the longer prompt, which names the unit kind
							// and warns that children are included; for example, a department with
							// two child units shows the department wording plus the unit name in
							// brackets.
							strMsg = HRResource.GetResource("团队" , "009019030880" ) + "[" + uho.Name + "]" + 
								HRResource.GetResource("包括下级，是否全部删除？" , "009019030889" );
						}
						else
						{
							strMsg = HRResource.GetResource("是否删除" , "009019030891" ) + "[" + uho.Name + "]?";
						}
						break;

					case OrganizationalUnitCategory.Company:
						// 公司
						Company company = (Company)uho;
						if(company.SubUnits.Count > 0)
						{
							strMsg = HRResource.GetResource("公司" , "009019030229" )  + "[" + uho.Name + "]" + 
								HRResource.GetResource("包括下级，是否全部删除？" , "009019030889" );
						}
						else
						{
							strMsg = HRResource.GetResource("是否删除" , "009019030891" ) + "[" + uho.Name + "]?";
						}
						break;

					case OrganizationalUnitCategory.Department:
						// 部门
						Department department = (Department)uho;
						if(department.SubUnits.Count > 0)
						{
							strMsg = HRResource.GetResource("部门" , "009019029659" ) + "[" + uho.Name + "]" + 
								HRResource.GetResource("包括下级，是否全部删除？" , "009019030889" );
						}
						else
						{
							strMsg = HRResource.GetResource("是否删除" , "009019030891" ) + "[" + uho.Name + "]?";
						}
						break;

					case OrganizationalUnitCategory.UnknowUnit:
						// 未知机构
						UnknowUnit unknowUnit = (UnknowUnit)uho;
						if(unknowUnit.SubUnits.Count > 0)
						{
							strMsg = HRResource.GetResource("单元" , "009019030890" ) + "[" + uho.Name + "]" + 
								HRResource.GetResource("包括下级，是否全部删除？" , "009019030889" );
						}
						else
						{
							strMsg = HRResource.GetResource("是否删除" , "009019030891" ) + "[" + uho.Name + "]?";
						}
						break;
					// Any other category always gets the plain prompt, without checking for
					// children.
					default:
						strMsg = HRResource.GetResource("是否删除" , "009019030891" ) + "[" + uho.Name + "]?";
						break;
				}
				this.lbQuashMsg.Text = strMsg;
			}
		}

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
			this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

			// 组件资源
			this.btnOK.Text = HRResource.GetResource("确定" , "009019027594" );
			this.imgCancel.Text = HRResource.GetResource("取消" , "009019027595" );
		}

		/// <summary>
		/// The checks run before anything is changed, and each failure ends with
		/// redirect-then-return, so only the first problem found is reported. Team and UnknowUnit
		/// check only members of the unit and its direct sub-collection. All other categories also
		/// check part-time members, redeployment workflow members and administrators, for the unit
		/// first and then for each sub unit.
		/// </summary>
		private void lbRefresh_Click(object sender, System.EventArgs e)
		{
			string strMsg, strURL;
			OrganizationalUnit uho = OrganizationalUnit.GetOrganizationalUnit(m_unitid);
			OrganizationalUnitCategory category = uho.Category;
			switch (category)
			{
				case OrganizationalUnitCategory.Team:
					Team team = (Team)uho;
					// 检查基础数据依赖性
					if(team.Members.Count > 0)
					{
						strMsg = Server.UrlEncode(HRResource.GetResource("删除团队失败！" , "009019030892" ));
						string tmpMsg = Server.UrlEncode(HRResource.GetResource("团队" , "009019030880" ) + team.Name + 
							HRResource.GetResource("已有人员，请将人员调离后再删除！" , "009019030894" ));
						// The error page receives a title and a detail, each URL-encoded
						// separately and joined by '~' in the single ErrMsg parameter.
						strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
						Response.Redirect(strURL);
						return;
					}
					else
					{
						// Reached only when the team itself has no members; the first sub team
						// with members stops the deletion.
						foreach(Team subteam in team.SubTeams)
						{
							if(subteam.Members.Count > 0)
							{
								strMsg = Server.UrlEncode(HRResource.GetResource("删除团队失败！" , "009019030892" ));
								string tmpMsg = Server.UrlEncode(HRResource.GetResource("团队" , "009019030880" ) + subteam.Name + 
									HRResource.GetResource("已有人员，请将人员调离后再删除！" , "009019030894" ));
								strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
								Response.Redirect(strURL);
								return;
							}
						}
					}
					break;

				case OrganizationalUnitCategory.UnknowUnit:
					UnknowUnit unknowUnit = (UnknowUnit)uho;
					// 检查基础数据依赖性
					if(unknowUnit.Members.Count > 0)
					{
						strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
						string tmpMsg = Server.UrlEncode(unknowUnit.Name + 
							HRResource.GetResource("已有人员，请将人员调离后再删除！" , "009019030894" ));
						strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
						Response.Redirect(strURL);
						return;
					}
					else
					{
						foreach(UnknowUnit subunknowUnit in unknowUnit.SubUnknowUnits)
						{
							if(subunknowUnit.Members.Count > 0)
							{
								strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
								string tmpMsg = Server.UrlEncode(subunknowUnit.Name + 
									HRResource.GetResource("已有人员，请将人员调离后再删除！" , "009019030894" ));
								strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
								Response.Redirect(strURL);
								return;
							}
						}
					}
					break;

				default:
					// 检查基础数据依赖性
					if(uho.Members.Count > 0)
					{
						strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
						string tmpMsg = Server.UrlEncode(uho.Name + 
							HRResource.GetResource("已有人员，请将人员调离后再删除！" , "009019030894" ));
						strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
						Response.Redirect(strURL);
						return;
					}
					else if(uho.MembersWithPartTime.Count > 0)
					{
						strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
						string tmpMsg = Server.UrlEncode(uho.Name + 
							HRResource.GetResource("已有兼职人员，请将人员调离后再删除！" , "009019030895" ));
						strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
						Response.Redirect(strURL);
						return;
					}
					else
					{
						// A null table is treated the same as an empty one, meaning no one is
						// pending in a workflow.
						DataTable workflowMembers = OrganizationalUnit.GetMembersInRedeployeeWorkflow(m_unitid);
						if(workflowMembers != null && 
							workflowMembers.Rows.Count > 0)
						{
							strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
							string tmpMsg = Server.UrlEncode(uho.Name + 
								HRResource.GetResource("已经分配职员，但此职员仍在异动工作流中，尚未入职。在该工作流生效以前，不能删除该部门！" , "009019030897" ));
							strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
							Response.Redirect(strURL);
							return;
						}
						else
						{
							if(SysManager.IsExistAdmin(uho.ID))
							{
								strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
								string tmpMsg = Server.UrlEncode(uho.Name + 
									HRResource.GetResource("已存在管理员，请将管理员调离后再删除！" , "009019030896" ));
								strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
								Response.Redirect(strURL);
								return;
							}
							else
							{
								// 检查下级机构是否有人员没被删除
								foreach(OrganizationalUnit subunit in uho.SubUnits)
								{
									if(subunit.Members.Count > 0)
									{
										strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
										string tmpMsg = Server.UrlEncode(subunit.Name + 
											HRResource.GetResource("已有人员，请将人员调离后再删除！" , "009019030894" ));
										strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
										Response.Redirect(strURL);
										return;
									}
									else if(subunit.MembersWithPartTime.Count > 0)
									{
										strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
										string tmpMsg = Server.UrlEncode(subunit.Name + 
											HRResource.GetResource("已有兼职人员，请将人员调离后再删除！" , "009019030895" ));
										strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
										Response.Redirect(strURL);
										return;
									}
									else
									{
										DataTable subWorkflowMembers = OrganizationalUnit.GetMembersInRedeployeeWorkflow(subunit.ID);
										if(subWorkflowMembers != null && 
											subWorkflowMembers.Rows.Count > 0)
										{
											strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
											string tmpMsg = Server.UrlEncode(subunit.Name + 
												HRResource.GetResource("已经分配职员，但此职员仍在异动工作流中，尚未入职。在该工作流生效以前，不能删除该部门！" , "009019030897" ));
											strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
											Response.Redirect(strURL);
											return;
										}
										else
										{
											if(SysManager.IsExistAdmin(subunit.ID))
											{
												strMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
												string tmpMsg = Server.UrlEncode(subunit.Name + 
													HRResource.GetResource("已存在管理员，请将管理员调离后再删除！" , "009019030896" ));
												strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strMsg + "~" + tmpMsg;
												Response.Redirect(strURL);
												return;
											}
										}
									}
								}
							}
						}
					}
					break;
			}

			try
			{
				// The sub-unit table is read before any deletion step; the history loop below uses
				// these rows after the units have been quashed.
				DataTable table = uho.SubUnitsDT;
				string strsyn = string.Empty;
				// UnknowUnit is quashed directly; it gets no OrgUnitRecoder record and no HRPay
				// sync, so hdSalarySyn stays empty.
				if (category == OrganizationalUnitCategory.UnknowUnit)
					uho.QuashAllSubUnit(DateTime.Parse(DateTime.Now.ToShortDateString()));
				else
				{
					OrgUnitRecoder unitRecoder = new OrgUnitRecoder();
					unitRecoder.OperatorID = WebUtils.CurrentUser.ID;
					// The recorder is given the unit before the quash and told to Record after it,
					// with the current user as operator.
					unitRecoder.Delete(uho);
					uho.QuashAllSubUnit(DateTime.Parse(DateTime.Now.ToShortDateString()));
					unitRecoder.Record();
					//调动数据自动归位
					strsyn = HRPay.SaveAutoMatchHrDataRetEmpty("ImpType~2|ImpID~" + m_unitid.ToString() + "|OperationType~3");
					string[] aryStrs = strsyn.Split(new char[] { '|' });
					string[] aryStrss = aryStrs[1].Split(new char[] { '~' });
					hdSalarySyn.Value = aryStrss[1];
				}
				// History is written for the deleted unit first, then once for each row captured
				// in table, using its "id" column.
				HistoryControl hc = new HistoryControl();
				hc.RecordOrgunit(m_unitid, HistoryControl.DeleteOrgUnitType, WebUtils.CurrentUser.ID);

				int cnt = table.Rows.Count;
				for (int i = 0; i < cnt; i++)
				{
					hc.RecordOrgunit(new Guid(table.Rows[i]["id"].ToString()), HistoryControl.DeleteOrgUnitType, WebUtils.CurrentUser.ID);
				}
				// Once rendered, this client script flags a successful result to the opener and
				// closes the dialog window.
				ltscript.Text = "m_dictReturn=true;window.close()";
			}
			catch (Exception ex)
			{
				string strErrMsg = Server.UrlEncode(HRResource.GetResource("删除单元失败！" , "009019030893" ));
				string strTemp = Server.UrlEncode(ex.Message);
				strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strTemp;
				Response.Redirect(strURL);
			}
		}
	}
}
