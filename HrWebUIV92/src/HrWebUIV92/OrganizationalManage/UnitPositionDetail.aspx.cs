/*
 * Shows the details of one position: its name, unit, job, head count, direct superior with that
 * superior's holders, current holders and direct subordinate positions. Page_Load fills all of
 * these on the first request from the Position loaded by the positionid query value. The session
 * flag IsDisplayBusinessGroup decides in every part whether employee names are rendered as links
 * calling employee_onclick or as plain encoded text. DisplayEmployees, DisplayJobName and convert
 * build text for a single row, taking the row value as an object.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.CommonFacility;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// UnitPositionDetail 的摘要说明。
	/// </summary>
	public class UnitPositionDetail : Kingdee.HR.Base.KDBasePage
	{
		/// <summary>
		/// Hooks Page_Init in the constructor; Page_Init runs InitializeComponent, which attaches
		/// Page_Load.
		/// </summary>
		public UnitPositionDetail()
		{
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Guid.Empty until Page_Load sets it from the query string on the first request.
		/// </summary>
		protected Guid m_position = new Guid(); //岗位ID
		protected System.Web.UI.WebControls.Label lbname; //岗位名称
		protected System.Web.UI.WebControls.TextBox txtUnit; //岗位所属的组织结构
		protected System.Web.UI.WebControls.Label lbjob; //岗位职务
		protected System.Web.UI.WebControls.Label lbnum; //编制
		protected System.Web.UI.WebControls.Label lbnownum;//现有职员
		protected System.Web.UI.WebControls.Label lbup; // 直接上级
		protected System.Web.UI.WebControls.Label lbowners; // 岗位职员
		//新增直接下级
		protected System.Web.UI.WebControls.DataList dlNextPos;
		protected System.Web.UI.WebControls.Literal ltscript;
		//展现直接上级js
		protected OrganizationalSingletonInfoControl singletonview;
		//展现直接下级js
		protected OrganizationalMultiViewerControl MultiViewerControl;
		protected System.Web.UI.WebControls.Label lbInPositionNum;
		//岗位名称 任职资格查看页面中需要用到
		protected string m_positionName;
		/// <summary>
		/// Assigned only in the first-request branch of Page_Load; convert reads its ID.
		/// </summary>
		private Position _Position;
		private void DoDataSourceChange(object sender,System.EventArgs e)
		{
			OrganizationalSingletonInfoControl return_value= (OrganizationalSingletonInfoControl)sender;
		}
		public string tagName="";
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			PrepareResources(typeof(HrWebUIV92.OrganizationalManage.UnitPositionDetail));
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				this.m_position = new Guid(Request.QueryString["positionid"]);
				this._Position = new Position(m_position);
				this.lbname.Text = _Position.Name;
				m_positionName = _Position.Name;

				OrganizationalUnit unit = this._Position.OrganizationalUnit;
				this.txtUnit.Text = unit.FullName;
				if( this._Position.HasJob)
				{
					this.lbjob.Text = this._Position.Job.Name;
				}
				this.lbnum.Text = this._Position.Number.ToString();

				bool IsDisplayBusinessGroup;

				// A missing session flag means names are shown as links; a present one must hold a
				// bool for the cast to succeed.
				if (Session["IsDisplayBusinessGroup"] == null)
				{
					IsDisplayBusinessGroup = false;
				}
				else
				{
					IsDisplayBusinessGroup = (bool)Session["IsDisplayBusinessGroup"];
				}

				Position p = this._Position.HigherUp; // 上级
				if( p != null)
				{
					Guid temp_position = p.ID;
					string name = string.Empty;
					HigherUpInfo[] colletion = p.GetHigherUpList(temp_position);
					// Each holder of the superior position is added once: primary holders, or
					// those with TempTransferType "1", appear plainly, all others with a part-time
					// tag. The first name opens with "(" and later ones start with a comma, which
					// in link mode sits inside the link.
					foreach(HigherUpInfo info in colletion)
					{
						// 显示主任职职员
						if(info.IsPrimary||info.TempTransferType=="1")
						{
							if (!IsDisplayBusinessGroup)
							{
								if(name==string.Empty)
								{
									name="(<a href=javascript:employee_onclick('"+info.EmployeeID.ToString()+"')><font color=blue>"+HttpUtility.HtmlEncode(info.EmployeeName)+"</font></a>";
								}
								else
								{
									name=name+"<a href=javascript:employee_onclick('"+info.EmployeeID.ToString()+"')><font color=blue>,"+HttpUtility.HtmlEncode(info.EmployeeName)+"</font></a>";
								}
							}
							else
							{
								if(name==string.Empty)
								{
									name="("+HttpUtility.HtmlEncode(info.EmployeeName);
								}
								else
								{
									name=name+","+HttpUtility.HtmlEncode(info.EmployeeName);
								}
							}
						}
						else // 显示兼职职员
						{
							if (!IsDisplayBusinessGroup)
							{
								if(name==string.Empty)
								{
									name="(<a href=javascript:employee_onclick('"+info.EmployeeID.ToString()+"')><font color=blue>"+HttpUtility.HtmlEncode(info.EmployeeName)+"["+HRResource.GetResource("兼职","009019030853")+"]"+"</font></a>";
								}
								else
								{
									name=name+"<a href=javascript:employee_onclick('"+info.EmployeeID.ToString()+"')><font color=blue>,"+HttpUtility.HtmlEncode(info.EmployeeName)+"["+HRResource.GetResource("兼职","009019030853")+"]"+"</font></a>";
								}
							}
							else
							{
								if(name==string.Empty)
								{
									name ="("+HttpUtility.HtmlEncode(info.EmployeeName)+"["+HRResource.GetResource("兼职","009019030853")+"]";
								}
								else
								{
									name =name+","+HttpUtility.HtmlEncode(info.EmployeeName)+"["+HRResource.GetResource("兼职","009019030853")+"]";
								}
							}
						}
					}
					// Closes the list, or shows "( )" when the superior has no holders; e.g. in
					// plain mode a primary A and a part-time B give "(A,B[tag])".
					if(name == string.Empty)
					{
						name= "( )";
					}
					else
					{
						name=name+")";
					}
					// The superior's name links to positioninfo with its id and is followed by the
					// holder list.
					this.lbup.Text = "<a href=javascript:positioninfo('"+p.ID.ToString()+"')><font color=blue>"+ HttpUtility.HtmlEncode(p.Name) + "</font></a><font color=blue>"+name+"</font>";
				}
				// Owners and InNumberOwners are separate collections, so the two counts can
				// differ.
				this.lbnownum.Text = this._Position.Owners.Count.ToString();
                this.lbInPositionNum.Text = this._Position.InNumberOwners.Count.ToString();
				EmployeeCollection col = this._Position.Owners;
				// Builds a comma-separated list of all holders in lbowners, using its empty text
				// to recognise the first entry.
				foreach(Employee emp in col)
				{
					if (!IsDisplayBusinessGroup)
					{
						if(this.lbowners.Text==string.Empty)
						{
							this.lbowners.Text = "<a href=javascript:employee_onclick('"+emp.ID.ToString()+"')><font color =blue>"+HttpUtility.HtmlEncode(emp.Name)+"</font></a>";
						}
						else
						{
							this.lbowners.Text = this.lbowners.Text+",<a href=javascript:employee_onclick('"+emp.ID.ToString()+"')><font color=blue>"+HttpUtility.HtmlEncode(emp.Name)+"</font></a>";
						}
					}
					else
					{
						if(this.lbowners.Text==string.Empty)
						{
							this.lbowners.Text = HttpUtility.HtmlEncode(emp.Name);
						}
						else
						{
							this.lbowners.Text = this.lbowners.Text+","+HttpUtility.HtmlEncode(emp.Name);
						}
					}
				}
				//直接下级
				this.dlNextPos.DataSource=this._Position.NextPositions;
				this.dlNextPos.DataKeyField = "ID";
				this.dlNextPos.RepeatColumns=1;
				this.dlNextPos.DataBind();
			}
		}

		/// <summary>
		/// Returns name unchanged unless obj is an Employee; an employee whose primary position is
		/// another position gets a part-time tag in black, otherwise just the name. Reads
		/// _Position, which is set only on the first request.
		/// </summary>
		public string convert(string name,object obj)
		{
			Employee emp = null;
			if (obj is Employee)
			{
				emp =(Employee)obj;
				if(emp.PrimaryPosition.ID != this._Position.ID)
				{
					name = emp.Name+"<font color=black >["+HRResource.GetResource("兼职","009019030853")+"]</font>";
				}
				else
				{
					name = emp.Name;
				}
			}
			return name;
		}

		#endregion

		#region Web 窗体设计器生成的代码
		

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Only a boxed Guid is accepted; anything else, null included, gives an empty string. The
		/// names of the position's employees are joined by commas in row order, linked or plain
		/// according to the session flag, and an empty table gives an empty string.
		/// </summary>
		protected string DisplayEmployees(object id)
		{
			Guid gid;
			if (id is System.Guid)
			{
				gid =new Guid(id.ToString());
			}
			else
			{
				gid = System.Guid.Empty;
				return "";
			}


			System.Text.StringBuilder strbld=new System.Text.StringBuilder();

			bool IsDisplayBusinessGroup;

			if (Session["IsDisplayBusinessGroup"] == null)
			{
				IsDisplayBusinessGroup = false;
			}
			else
			{
				IsDisplayBusinessGroup = (bool)Session["IsDisplayBusinessGroup"];
			}

			DataTable dt=Position.GetEmpByPositionId(gid);
			for(int i=0; i<dt.Rows.Count; i++)
			{
				if (!IsDisplayBusinessGroup)
				{
					strbld.Append("<a href=javascript:employee_onclick('"+dt.Rows[i]["EmID"].ToString()+"')><font color=blue>");

					if(i !=0)
					{
						strbld.Append(","+HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString())+"</font></a>");
					}
					else
					{
						strbld.Append(HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString())+"</font></a>");
					}
				}
				else
				{
					if(i !=0)
					{
						strbld.Append(","+HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()));
					}
					else
					{
						strbld.Append(HttpUtility.HtmlEncode(dt.Rows[i]["Name"].ToString()));
					}

				}

			}

			if (dt.Rows.Count >0)
			{
				return strbld.ToString(0,strbld.Length);
			}
			else
			{
				return string.Empty;
			}
			
		}


		/// <summary>
		/// Returns the job name wrapped in a localized label with brackets, or an empty string when
		/// the position has no job name. On any exception, such as an id not in GUID format, it
		/// returns the name read so far.
		/// </summary>
		protected string DisplayJobName(object id)
		{
			string name=string.Empty;
			try
			{
				Guid gid = new Guid(id.ToString());
				Position post = new Position(gid);
				name =post.JobName;
				if(name != string.Empty)
				{
					string msg= HRResource.GetResource("职务","009019028129") + "[" + name + "]";
					return msg;
				}
			}
			catch
			{
				return name;
			}
			return name;
		}
	}
}
