/*
 * Shows the employees not included in an appraisal solution, filtered by a client condition and an
 * optional report filter document from the session. On the first request, the Condition query
 * value "initial" makes the grid bind to an empty table. Every postback clears Condition, so the
 * grid then runs the real query. lbSave_Click only rebinds, so a postback from it reloads the list
 * with the current filter.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;


namespace HrWebUIV92.Appraisal
{
	public class SolutionNotIncludeEmployeeChoose : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		private string _strSurveyGroupEmployee;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.HtmlControls.HtmlInputHidden addEmployeeText;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Solution solution;
		/// <summary>
		/// Read from the request on every load and reset to an empty string on postback, so only
		/// the first render can see "initial".
		/// </summary>
		protected string Condition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCondition;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;        
        /// <summary>
        /// Required request value; the Guid constructor throws when it is missing or malformed.
        /// </summary>
        protected string SolutionId;

        private void InitialGrid()
        {
            ((DataGrid)(dgItemList)).Columns[1].HeaderText = HRResource.GetResource("姓名", "009036040054");
			((DataGrid)(dgItemList)).Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658");
			((DataGrid)(dgItemList)).Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009036044054");
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SolutionNotIncludeEmployeeChoose));

           
            this.MyBanner1.text = HRResource.GetResource("不参评人员选择列表", "009036044053"); 
            Condition=Request["Condition"];
            SolutionId = Request["SolutionId"];
            ltscript.Text ="";
			// The solution is reloaded on every request, postbacks included.
			solution = Solution.GetSolution(new Guid(SolutionId));
			if (!IsPostBack)
			{
                InitialGrid();
               
				dgItemList.DataBind();
			}
			else
			{
				Condition="";
			}

		}
		#region 获取员工信息
		/// <summary>
		/// Returns an empty table while Condition is "initial". Otherwise the filter text from
		/// hdCondition and the Report node matching the current culture name (e.g. "zh-CN") go to
		/// the query. The node is null when the session holds no filter document.
		/// </summary>
		protected DataTable GetDatasource()
		{
			if(Condition == "initial")
			{
				return new DataTable();
			}
            DataTable dt;
            string strFilter=string.Empty;          
            strFilter=this.hdCondition.Value;
          
         
            XmlDocument doc = null;
            doc = (XmlDocument)Session["ReportFilterDocument"];
            XmlNode xnCurrent = doc == null ? null : doc.SelectSingleNode("descendant::Report[@currentInfo='" + HRResource.GetCultureInfo().Name + "']");

            dt = SolutionPerformer.GetSolutionNotIncludeEmployee(xnCurrent, SolutionId, strFilter);

            return dt;
		}
		#endregion
		#region Grid事件处理事件
		/// <summary>
		/// Rows are keyed by their Id column, which the query result must contain.
		/// </summary>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = GetDatasource();
            dgItemList.DataKeyField = "Id";
		}
		#endregion

		#region 事件处理
		/// <summary>
		/// Rebinding re-runs GetDatasource with the hidden filter value as posted.
		/// </summary>
		private void lbSave_Click(object sender, System.EventArgs e)
		{


			dgItemList.DataBind();		
			
		}
		private void lbAdd_Click(object sender, System.EventArgs e)
		{
			//添加员工
			string pram_value = addEmployeeText.Value;
			bool blIsStatus = true;
			if (pram_value != null && pram_value.Length > 0)
			{
				//判断是否在360度评价分组中，如果已经在360度评价分组中，不能添加
				ArrayList listEmployees = EmployeeListDeserialize(pram_value);
				foreach (Employee emp in listEmployees)
				{
					if (SurveyGroupEmployee.IsExistEmployeeInSotutionSurveyGroup(solution.Id, emp.ID))
					{
						if (blIsStatus)
						{
							this._strSurveyGroupEmployee = emp.Name;
							blIsStatus = false; 
						}
						else
						{
							this._strSurveyGroupEmployee = this._strSurveyGroupEmployee  + "、" + emp.Name;
						}
					}
					else
					{
						solution.AddExcludeEmployee(emp);
					}
				}

				dgItemList.DataBind();
				
			}
			addEmployeeText.Value = "";
			if (!blIsStatus)
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 职员：","009036043686")  + this._strSurveyGroupEmployee  + HRResource.GetResource("已经在360度评价分组中引用，不能添加！ ","009036043687")+"')";
			}
		}

		private ArrayList EmployeeListDeserialize(string pram_value)
		{
			string[] outstring = pram_value.Split('|');
			ArrayList outresult = new ArrayList(outstring.Length);
			for (int i = 0;i<outstring.Length;i++)
			{
				string strTemp = outstring[i];
				string[] strTemp1 = strTemp.Split('~');
				string strId = strTemp1[0];
				Employee employee = Employee.GetEmployee(new Guid(strId));
				if (!(employee == null))
				{
					outresult.Add(employee);
				}
			}
			return outresult;
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent also sets the two button captions from resources. It runs before
		/// base.OnInit, so the handlers are attached before the Load event.
		/// </summary>
		override protected void OnInit(EventArgs e)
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
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text=HRResource.GetResource("确定","009036039732");
            this.imgBtnCancel.Text=HRResource.GetResource("取消","009036039579");
			
		}
		#endregion
    }
}
