/*
 * Shows, for one position, each required competency beside the level actually held by an employee
 * or applicant and the resulting match. On the first request Page_Load reads EmployeeID,
 * PositionID, EmployeeIDs and ApplicantID from the request, fills the two drop-downs and stores
 * the chosen ids in ViewState-backed properties. The grid gets its rows through its GetDataSource
 * event, where GetSqlString builds one query from those ids, each normalized by SqlGuid before
 * being put into the SQL text. Changing either drop-down updates the matching id and rebinds the
 * grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// EmployeeCompetencySuit 的摘要说明。
	/// </summary>
	public class EmployeeCompetencySuit : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.HtmlControls.HtmlInputHidden PageRtnValue;
		protected System.Web.UI.WebControls.DropDownList drpEmp;
		protected System.Web.UI.WebControls.DropDownList drpPos;
	
	
		#region 属性
      /// <summary>
      /// 保存Sql语句
      /// </summary>
		protected string SqlString
		{
			// Kept in ViewState so it survives postbacks; null until assigned.
			get{return (string)ViewState["SqlString"];}
			set{ViewState["SqlString"]=value;}
		}
		protected string EmpId
		{
			// Employee id whose competency levels fill the grid; survives postbacks through
			// ViewState and is null until set.
			get{return (string)ViewState["EmpId"];}
			set{ViewState["EmpId"]=value;}
		}
    
		protected string ApplicantId
		{
			// Applicant id used instead of an employee in GetSqlString; null when no applicant was
			// passed.
			get{return (string)ViewState["ApplicantId"];}
			set{ViewState["ApplicantId"]=value;}
		}
		protected string PositionID
		{
			// Position whose required competencies form the grid rows; drpPos changes replace it.
			get{return (string)ViewState["PositionID"];}
			set{ViewState["PositionID"]=value;}
		}
		
		#endregion

		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			ltscript.Text="";
			PrepareResources(typeof(HrWebUIV92.HumanManage.EmployeeCompetencySuit));
			MyBanner1.text = HRResource.GetResource("人职素质符合度列表","009019031571");

			if(!IsPostBack)
			{
				//传入员工
				if(Request["EmployeeID"]!=null&&Request["EmployeeID"]!=string.Empty)
				{
					EmpId = Request["EmployeeID"];
					Employee em = Employee.GetEmployee(new Guid(EmpId));
					ListItem li = new ListItem();
					li.Text = em.Name;
					li.Value = EmpId;
					drpEmp.Items.Add(li);
					// An employee passed in is fixed: the list holds just that one entry and
					// cannot be changed.
					drpEmp.Enabled = false;
					
					//初始哈职位列表
					DataTable dt = Employee.GetPositionByEmid(new System.Guid(EmpId));
					drpPos.DataValueField = "PositionID"; 
					drpPos.DataTextField = "PositionName"; 
					drpPos.DataSource =dt ;
					drpPos.DataBind();
					
					//设置初始选择的职位-----在有传入职位时已经在传入职位中进行了处理了。

					PositionID = em.PrimaryPosition.ID.ToString();
					// Selects the primary position if the employee's position list contains it;
					// otherwise the default selection stays.
					for(int i=0;i<drpPos.Items.Count;i++)
					{
						if(PositionID== this.drpPos.Items[i].Value)
						{
							drpPos.SelectedIndex = i;
							break;
						}
					}
				}
					//传入职位
				if(Request["PositionID"]!=null&&Request["PositionID"]!=string.Empty)
				{
					// A passed position overrides the primary position set above, and its item is
					// appended and selected, so it wins even after the employee's positions were
					// bound.
					PositionID = Request["PositionID"];
					Position pos = Position.GetPosition(new Guid(PositionID));
					ListItem li = new ListItem();
					li.Text = pos.Name;
					li.Value = PositionID;
					drpPos.Items.Add(li);
					drpPos.SelectedIndex = drpPos.Items.Count-1;
					drpPos.Enabled = false;
					//初始化员工  职位任职人员
					if(Request["EmployeeIDs"]!=null&&Request["EmployeeIDs"]!=string.Empty)
					{
						string ids = "";
						foreach(string id in Request["EmployeeIDs"].Split(','))
						{
							if(ids.Length>0)
								ids+=",";
							// Each entry loses spaces and single quotes and is normalized to a
							// Guid, so "a, 'b'" becomes "'a','b'"; a non-Guid entry throws.
							ids+="'"+SqlGuid(id.Trim().Trim('\''))+"'";
						}

						string sql = "Select EM_ID,Name from HM_Employees where EM_ID  IN ("+ids+")";
						DataTable dt;
						DbUtils.RunSelectCommand(sql,out dt);
						drpEmp.DataValueField = "EM_ID";
						drpEmp.DataTextField = "Name";
						drpEmp.DataSource = dt;
						// Binding replaces any items in drpEmp, and the first row becomes the
						// employee shown.
						drpEmp.DataBind();
						EmpId = dt.Rows[0]["EM_ID"].ToString();
					}
						//传入Applicant
					else if(Request["ApplicantID"]!=null&&Request["ApplicantID"]!=string.Empty)
					{
						// An applicant takes the employee's place in the list, and GetSqlString
						// switches to applicant competencies when EmpId is empty.
						ApplicantId = Request["ApplicantID"];
						
						Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant app = Kingdee.ERP.HRMS.BusinessFacade.RCSystem.Applicant.GetApplicant(new Guid(ApplicantId));
						ListItem li1 = new ListItem();
						li1.Text = app.Name;
						li1.Value = ApplicantId;
						drpEmp.Items.Add(li1);
						drpEmp.Enabled = false;
					}
						//传入职位 没有传员工
					else if(EmpId==null||EmpId==string.Empty)
					{
						//加载drpEmp中的职位对应的所有员工--如果没有提示该职位没有任职人
						if(pos.Owners.Count<=0)
						{
							// Returning here skips the grid binding; the script shows the alert
							// and closes the window.
							ltscript.Text = "alert('"+HRResource.GetResource(" 该职位没有任职人，无法查看符合度！","009019031582")+"');window.close();";
							return;
						}
						else
						{
							drpEmp.DataValueField = "ID"; 
							drpEmp.DataTextField = "Name"; 
							drpEmp.DataSource =pos.Owners ;
							drpEmp.DataBind();
							// The position's first holder is the initial selection, matching the
							// first bound item.
							EmpId = pos.Owners[0].ID.ToString();
						}
					}
				}
				
				//初始化表格
				InitGrid();

				dgItemList.DataBind();
				}

		}
		// DataGrid表头资源赋值
		private void InitGrid()
		{ 

			// Headers for columns 1 to 9 come from resources; column 0 gets none from here.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("指标编号","009019031574");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("素质指标类型","009019031575");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("素质指标内容","009019031576");
			this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("职位素质要求级别","009019031577");
			this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("素质级别说明","009019031578");
			this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("级别备注","009019031579");
			this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("重要性","009019030104");
			this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("人员实际素质级别","009019031580");
			this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("符合度","009019031581");
        }

		/// <summary>
		/// 将标识规范为Guid格式，防止拼接到SQL中的非法内容
		/// </summary>
		private static string SqlGuid(string value)
		{
			// Null and empty pass through unchanged, so a missing id appears in the SQL as ''.
			if(value==null||value==string.Empty)
				return value;
			// Reformats to the hyphenated 36-character Guid form and throws for text that does not
			// parse as a Guid.
			return new Guid(value).ToString();
		}

		/// <summary>
		/// 组织SQL语句
		/// </summary>
		/// <returns></returns>
		private string GetSqlString()
		{
			string sql;
			bool isApplicant = false;
			// ApplicantId is compared only with string.Empty, so a null ApplicantId also passes;
			// applicant mode holds whenever EmpId is null or empty and ApplicantId is not exactly
			// empty.
			if(ApplicantId!=string.Empty)
			{
				if(EmpId==null||EmpId==string.Empty)
					isApplicant = true;
			}
			sql = @"SELECT A.positionID,";
			if(isApplicant)
			{
				sql+=@" G.ApplicantID,";
			}
			else 
			{
				sql+=@" G.em_id,";
			}
			// Every required competency of the position yields a row through the inner joins on
			// level, competency, category and the standard for that competency and level;
			// importance is optional.
			sql+=@"         C.Code As CmpCode,
                                D.FullName as CmpCategory,
                                C.Content as Cmp,
                                B.Name As PositionCmp,
                                E.LevelDescription ,
                                E.Comment ,
					            F.Name As Importance,
                                H.name as EmpCmp,
                                J.name as Suit
					            FROM HR_CMP_PositionCompetency A 
					            Inner Join HR_CMP_CompetencyLevel B On A.LevelID = B.ID
					            Inner Join HR_CMP_Competency C On A.CompetencyID = C.ID
					            Inner Join HR_CMP_CompetencyCategory D On C.CategoryID = D.ID
					            Inner Join HR_CMP_CompetencyStandard E On E.CompetencyID = A.CompetencyID And A.LevelID = E.LevelID			
					            Left Join HR_CMP_PositionCompetencyImport F On A.ImportID = F.ID";
			//根据是否为Applicant选择人员素质视图
			if(isApplicant)
			{
				// The person filter sits in the join condition, so competencies with no record for
				// this person still appear with empty EmpCmp and Suit.
				sql+=" left Join HR_CMP_ApplicantCompetency G on G.CompetencyID = A.CompetencyID AND (G.ApplicantID ='"+SqlGuid(ApplicantId)+"') ";
			}
			else
			{
				sql+=" left Join HR_CMP_EmployeeCompetency G on G.CompetencyID = A.CompetencyID AND (G.em_id ='"+SqlGuid(EmpId)+"') ";
			}
			// The rule table maps a required level plus an actual level to a match entry whose
			// name fills the Suit column; rows are ordered by competency code, then by the
			// required level's Index_.
			sql+=@"         left Join HR_CMP_CompetencyLevel H on G.LevelID = H.ID
					            left Join HR_CMP_CompetencyRule I on I.CompetencyID=G.CompetencyID and I.CompetencyLevelID = A.LevelID and I.RealLevelID = G.LevelID
					            left Join HR_CMP_Match J on J.ID = I.matchID
                           where (A.positionid = '"+SqlGuid(PositionID)+"') Order by C.Code,B.Index_ "; 
			return sql;
		}

		/// <summary>
		/// 返回数据源
		/// </summary>
		/// <returns></returns>
		private DataTable GetDataSource()
		{
			DataTable dt;
			//获取数据
			DbUtils.RunSelectCommand(GetSqlString(),out dt);
			return dt;
		}
		
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.dgItemList.GetDataSource  += new System.EventHandler(this.dgItemList_GetDataSource);
			this.drpEmp.SelectedIndexChanged += new System.EventHandler (this.drpEmp_SelectedIndexChanged );
			this.drpPos.SelectedIndexChanged += new System.EventHandler (this.drpPos_SelectedIndexChanged );
 
        }


		/// <summary>
		/// The new selection takes effect through the grid rebind, which asks GetDataSource for a
		/// fresh query.
		/// </summary>
		private void drpEmp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EmpId = this.drpEmp.SelectedItem.Value;
			dgItemList.DataBind();
		}

		private void drpPos_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PositionID = this.drpPos.SelectedItem.Value;
			dgItemList.DataBind();
		}
        //----------------
		//数据值绑定
		//----------------
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			// Rebuilds the query from the current ViewState ids on every request for data, so it
			// follows the latest drop-down choice.
			Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			//DataSource 
			dg.DataSource = GetDataSource();
			// positionID is the first column of the SELECT, so each row's key is its position id.
			dg.DataKeyField ="positionID";
		}  
	}
}
