/*
 * Edits an existing collect solution named by the "id" request value: its name, code, comment,
 * validity dates and period, its members, and the formulas attached to it. IsEmpExamType is stored
 * in view state on the first request from the ExamType value. It decides whether the members are
 * employees or organizational units, and so which of the two actor grids is shown and bound. The
 * grids load their rows from CollectActor and CollectFormula through GetDataSource events. Each
 * button reads IDs from hidden fields, writes the change, then rebinds the affected grids. The
 * unit principal names are cached in session and refreshed whenever the solution's unit membership
 * changes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.WriteLog;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	public class CollectSolutionModify : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtComment;
		protected System.Web.UI.WebControls.TextBox txtCompany;
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedEmIds;
		protected System.Web.UI.HtmlControls.HtmlInputHidden tabIndex;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsEdit;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCollectStatus;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormulaId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCollectFormulaId;
		protected Kingdee.Web.UI.WebControls.KDGrid dgActorList;
		protected Kingdee.Web.UI.WebControls.KDGrid dgUnitActorList;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemFormula;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.LinkButton lbInsertFormula;
		protected System.Web.UI.WebControls.LinkButton lbDeleteFormula;
		protected System.Web.UI.WebControls.LinkButton lbAddEmployee;
		protected System.Web.UI.WebControls.LinkButton lbDropEmployee;
		protected System.Web.UI.WebControls.LinkButton lbAddUnit;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.TextBox txtPeriod;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodEndDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodStartDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedUnitIds;
		/// <summary>
		/// Set in Page_Load on every request. Load runs before the click handlers, so every handler
		/// and data source can use it.
		/// </summary>
		protected Guid CollectSolutionID;

		protected string RangeCode
		{
			get
			{
				// Empty string until the first load stores the code of the solution's
				// organizational unit.
				if(this.ViewState["RangeCode"] != null)
				{
					return this.ViewState["RangeCode"].ToString();
				}
				else
				{
					return "";
				}
			}
			set
			{
				this.ViewState["RangeCode"] = value;
			}
		}

		protected bool IsEmpExamType
		{
			get
			{
				// Unboxes with no null check, so it throws if read before setExamType has run on
				// the first request; view state carries the value across postbacks.
				return (bool)this.ViewState["IsEmpExamType"];
			}
			set
			{
				this.ViewState["IsEmpExamType"] = value;
			}
		}

		protected int ExamType
		{ 
			get
			{
				// The int form of the flag is what CollectActor.Insert receives.
				if(IsEmpExamType)
				{
					return (int)ExamTypeEnum.empType;
				}
				else
				{
					return (int)ExamTypeEnum.unitType;
				}
			}
		}

		private void setExamType()
		{
            ExamTypeEnum type;
			if(Request["ExamType"] != null && Request["ExamType"].Length > 0)
			{
                // A non-empty ExamType is converted with unitType as the fallback value. An absent
                // or empty one means empType. Only empType makes IsEmpExamType true.
                type = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], (int)ExamTypeEnum.unitType); //默认是机构类型
			}
			else
			{
				type =ExamTypeEnum.empType;	//默认是人员类型
			}
			if(type == ExamTypeEnum.empType)
			{
				IsEmpExamType = true;
			}
			else
			{
				IsEmpExamType = false;
			}
		}

		private void InitPage()
		{
			if(IsEmpExamType)
			{				
				dgActorList.Columns[1].HeaderText = HRResource.GetResource("职位","009036039567");
                dgActorList.Columns[2].HeaderText = HRResource.GetResource("姓名", "009036040054");
				// Only the grid for the current member type stays visible.
				dgUnitActorList.Visible = false;
			}
			else
			{
				dgUnitActorList.Columns[1].HeaderText = HRResource.GetResource("组织单元","009036041493");		
				dgUnitActorList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人","009036040835");		
				dgUnitActorList.Columns[3].HeaderText = HRResource.GetResource("组织单元全称","009036040860");		
				dgActorList.Visible = false;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(CollectSolutionModify));
			MyBanner1.text = HRResource.GetResource("汇总方案","009036041984");
			// A missing or empty id throws on every request, postbacks included.
			if(Request["id"] == null || Request["id"] == string.Empty)
			{
				throw new ArgumentNullException("id");
			}
			CollectSolutionID = new Guid(Request["id"]);
			
			// A Literal keeps its Text across postbacks in view state, so clearing it stops an
			// alert from a previous postback from showing again.
			this.ltscript.Text = "";

			if(!IsPostBack)
			{
				// Must run before InitPage and before anything else on this request reads
				// IsEmpExamType.
				setExamType();
				InitPage();

				this.RequiredFieldValidator1.ErrorMessage = HRResource.GetResource("不能为空","009036041989");
                dgItemFormula.Columns[1].HeaderText = HRResource.GetResource("统计项目", "009036041962");
                dgItemFormula.Columns[2].HeaderText = HRResource.GetResource("公式名称", "009036041963");

				//填充页面
				CollectSolution collect = CollectSolution.GetCollectSolution(CollectSolutionID);
				Guid id = collect.PeriodID;
				// Period fields are filled only when the solution has a period. Otherwise the
				// hidden dates stay empty and lbSave_Click falls back to the solution's ValidFrom
				// and ValidTo.
				if(id != Guid.Empty)
				{
					GatherPeriods gp = new GatherPeriods(id);
					// Written with ToShortDateString and read back with DateTime.Parse, both using
					// the current culture.
					hdPeriodStartDate.Value = gp.FStartDate.ToShortDateString();
					hdPeriodEndDate.Value = gp.FEndDate.ToShortDateString();
					hdPeriodId.Value = gp.FID.ToString();
					txtPeriod.Text = gp.FName;
				}
				txtCode.Text = collect.Code.ToString();
				txtComment.Text = collect.Comment;
				txtCompany.Text = collect.UnitName;
				txtName.Text = collect.Name;
				txtStatus.Text = collect.StatusString;

				RangeCode = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(collect.UnitId).Code;

				if(IsEmpExamType)
				{
                    dgActorList.RegisteRequireGenerateAttribute("employeeId", "EmployeeId");
                    dgActorList.RegisteRequireGenerateAttribute("employeeName", "EmployeeName");
                    dgActorList.RegisteRequireGenerateAttribute("isReference", "IsReference");
				}
				else
				{
                    dgUnitActorList.RegisteRequireGenerateAttribute("employeeId", "EmployeeId");
                    dgUnitActorList.RegisteRequireGenerateAttribute("UnitName", "UnitName");
                    dgUnitActorList.RegisteRequireGenerateAttribute("isReference", "IsReference");
                    // The session key does not include the solution ID, so the cache is refreshed
                    // here to hold this solution's data rather than another one's.
                    UpdateUnitPrincipalNameDT();
				}
                dgItemFormula.RegisteRequireGenerateAttribute("formulaId", "FormulaID");
                dgItemFormula.RegisteRequireGenerateAttribute("formulaName", "FormulaName");
				// Binding happens after the attributes are registered above.
				Init_Status(collect);
			}
		}

		private void Init_Status(CollectSolution collect)
		{
			this.hdCollectStatus.Value = ((int)collect.Status).ToString();
			txtStatus.Text = collect.StatusString;

			ReDataBindActorList();
			dgItemFormula.DataBind();
		}

		private void dgActorList_OnGetDataSource(object sender, System.EventArgs e)
		{
			// Both actor grids use the same list call; IsEmpExamType picks employee or unit rows.
			dgActorList.DataSource = CollectActor.List(CollectSolutionID, IsEmpExamType);
			dgActorList.DataKeyField = "EmployeeId";
		}

		private void dgUnitActorList_OnGetDataSource(object sender, System.EventArgs e)
		{
			dgUnitActorList.DataSource = CollectActor.List(CollectSolutionID, IsEmpExamType);
			dgUnitActorList.DataKeyField = "EmployeeId";
		}

		private void dgItemFormula_OnGetDataSource(object sender, System.EventArgs e)
		{
			dgItemFormula.DataSource = CollectFormula.ListDataTable(CollectSolutionID);
			dgItemFormula.DataKeyField = "ID";
		}

		#region Web Form Designer generated code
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
			this.lbAddEmployee.Click += new System.EventHandler(this.lbAddEmployee_Click);
            this.lbAddUnit.Click += new System.EventHandler(this.lbAddUnit_Click);
			this.lbDropEmployee.Click += new System.EventHandler(this.lbDropEmployee_Click);
			this.lbDeleteFormula.Click += new System.EventHandler(this.lbDeleteFormula_Click);
			this.lbInsertFormula.Click += new System.EventHandler(this.lbInsertFormula_Click);
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.dgItemFormula.GetDataSource+=new EventHandler(dgItemFormula_OnGetDataSource);
			this.dgActorList.GetDataSource+= new EventHandler(dgActorList_OnGetDataSource);
            this.dgUnitActorList.GetDataSource += new EventHandler(dgUnitActorList_OnGetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 保存方案
		/// </summary>
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			if(txtName.Text == null || txtName.Text == string.Empty)
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 请输入期间名称！ ","009036041966") + "');theForm.txtName.focus();";
				return;
			}

            CollectSolution collect = CollectSolution.GetCollectSolution(CollectSolutionID);
			// Duplicate names are checked only when the name has changed, so saving the current
			// name does not collide with itself.
			if(txtName.Text != collect.Name && CollectSolution.IsExist(txtName.Text))
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 方案名称已经存在，请修改名称！ ","009036041967") + "');theForm.txtName.focus();";
				return;
			}

			//没有汇总期间时，沿用方案已有的有效日期
			DateTime startdate = hdPeriodStartDate.Value == string.Empty ? collect.ValidFrom : DateTime.Parse(hdPeriodStartDate.Value);
			DateTime enddate = hdPeriodEndDate.Value == string.Empty ? collect.ValidTo : DateTime.Parse(hdPeriodEndDate.Value);

			// Equal start and end dates are rejected as well as reversed ones.
			if(DateTime.Compare(startdate,enddate)>=0)
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 方案有效开始日期应该小于截止日期 )","009036041968") + "')";
				return;
			}

			// Int32.Parse throws if the code text is not an integer.
			int code = Int32.Parse(txtCode.Text);
			Guid periodid = Guid.Empty;

			// Only a value longer than 12 characters is parsed as a Guid; an empty or shorter
			// value leaves Guid.Empty.
			if(hdPeriodId.Value.Length > 12)
			{
				periodid = new Guid(hdPeriodId.Value);
			}

            int contentType = 0; //人员
            if (!IsEmpExamType)
                contentType = 1; //机构
            
			collect.Update(txtName.Text,code, startdate,enddate, this.txtComment.Text, periodid, contentType);


		}

		private void lbInsertFormula_Click(object sender, System.EventArgs e)
		{
			// Both hidden IDs must be present. Each missing one stops the handler with its own
			// alert before any Guid is parsed.
			if(hdFormulaId.Value == null || hdFormulaId.Value == "")
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 新建公式失败，请重新建立！ ","009036041969") + "');";		
				return;
			}
			if(hdCollectFormulaId.Value == null || hdCollectFormulaId.Value == "")
			{
				ltscript.Text = "alert('" + HRResource.GetResource(" 请新建公式失败，请重新建立！ ","009036041970") + "');";		
				return;
			}

			Guid collectFormulaId = new Guid(hdCollectFormulaId.Value);
			Guid formulaId = new Guid(hdFormulaId.Value);
			CollectFormula collectFormula = CollectFormula.GetCollectFormula(collectFormulaId);
			// Puts the formula into the collect formula row, then rebinds the formula grid and the
			// actor grid for the current type.
			collectFormula.UpdateFormula(formulaId);

			dgItemFormula.DataBind();
			ReDataBindActorList();
		}

		/// <summary>
		/// 删除已添加公式
		/// </summary>
		private void lbDeleteFormula_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the handler returns quietly and nothing is rebound.
			if(hdCollectFormulaId.Value == null || hdCollectFormulaId.Value == string.Empty)
			{
				return;
			}
			Guid collectFormulaId = new Guid(hdCollectFormulaId.Value);
			CollectFormula collectFormula = CollectFormula.GetCollectFormula(collectFormulaId);
			collectFormula.DropFormula();
			dgItemFormula.DataBind();
			ReDataBindActorList();

		}

		private void ReDataBindActorList()
		{
			if(IsEmpExamType)
			{
				dgActorList.DataBind();
			}
			else
			{
				dgUnitActorList.DataBind();
			}
		}

		/// <summary>
		/// 添加人员
		/// </summary>
		private void lbAddEmployee_Click(object sender, System.EventArgs e)
		{
			if(hdSelectedEmIds.Value == null || hdSelectedEmIds.Value == string.Empty)
			{
				return;
			}
			string ids = hdSelectedEmIds.Value;
            // Takes a comma-separated list of Guids; blank entries, such as one left by a trailing
            // comma, are skipped.
            string[] splitstr = ids.Split(',');

			// Loaded once before the loop. An ID already present in EM_ID is not inserted again,
			// and rows inserted in this loop are not added to this table.
			DataTable actorDt = CollectActor.ListDataTable(CollectSolutionID, IsEmpExamType);
			for(int splitstrCount = 0; splitstrCount < splitstr.Length; splitstrCount++)
			{
				if(splitstr[splitstrCount].Trim()=="")
					continue;
				if(actorDt.Select("EM_ID = '" + splitstr[splitstrCount] + "'").Length <= 0)
				{
					CollectActor.Insert(CollectSolutionID, new Guid(splitstr[splitstrCount]),ExamType);
				}
			}
			// Always rebinds dgActorList, whatever the member type.
			dgActorList.DataBind();
			dgItemFormula.DataBind();
		}


        /// <summary>
        /// 添加组织单元
        /// </summary>
        private void lbAddUnit_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedUnitIds.Value == null || hdSelectedUnitIds.Value == string.Empty)
            {
                return;
            }
            string ids = hdSelectedUnitIds.Value;
            string[] splitstr = ids.Split(',');

            DataTable actorDt = CollectActor.ListDataTable(CollectSolutionID, IsEmpExamType);
            for (int splitstrCount = 0; splitstrCount < splitstr.Length; splitstrCount++)
            {
                if (splitstr[splitstrCount].Trim() == "")
                    continue;

                // Same duplicate check as for employees, against the list loaded once before the
                // loop.
                if (actorDt.Select(" EM_ID = '" + splitstr[splitstrCount] + "'").Length <= 0)
                {
                    CollectActor.Insert(CollectSolutionID, new Guid(splitstr[splitstrCount]), ExamType);
                }
            }

            if (IsEmpExamType)
            {
                dgActorList.DataBind();
            }
            else
            {
                // Refreshes the session cache before binding, so the principal names of the newly
                // added units appear.
                UpdateUnitPrincipalNameDT();
                dgUnitActorList.DataBind();
            }
            dgItemFormula.DataBind();
        }

       
        /// <summary>
		/// 删除人员
		/// </summary>
		private void lbDropEmployee_Click(object sender, System.EventArgs e)
		{
			if(hdSelectedEmIds.Value == null || hdSelectedEmIds.Value == string.Empty)
			{
				return;
			}
			string ids = hdSelectedEmIds.Value;
            string[] splitstr = ids.Split(',');

			for(int splitstrCount = 0; splitstrCount < splitstr.Length; splitstrCount++)
			{
				if(splitstr[splitstrCount].Trim()=="")
					continue;
			    // Called once for each non-blank ID, with no check that the ID is a current
			    // member.
			    CollectActor.DropActorAndGatherRecord(CollectSolutionID, new Guid(splitstr[splitstrCount]));
			}

            if (IsEmpExamType)
            {
                dgActorList.DataBind();
            }
            else
            {
                // After units are dropped the cache is refreshed before the grid is rebound.
                UpdateUnitPrincipalNameDT();
                dgUnitActorList.DataBind();
            }
            dgItemFormula.DataBind();
		}


        /// <summary>
        /// 获取组织单元负责人名称
        /// </summary>
        protected string GetUnitPrincipalName(object unitIdObj)
        {
            DataTable unitPrincipalName = GetUnitPrincipalNameDT();

            string unitPrincipalNames = "";
            // Joins the Name of every cached row for the unit with commas. Rows "A" and "B" give
            // "A,B"; no rows give "".
            DataRow[] rows = unitPrincipalName.Select("UnitID='" + unitIdObj.ToString() + "'");
            if (rows.Length > 0)
            {
                for (int j = 0; j < rows.Length; j++)
                {
                    if (unitPrincipalNames == "")
                    {

                        unitPrincipalNames = rows[j]["Name"].ToString();
                    }
                    else
                    {
                        unitPrincipalNames = unitPrincipalNames + "," + rows[j]["Name"].ToString();
                    }
                }

            }
            return unitPrincipalNames;

        }

        private DataTable GetUnitPrincipalNameDT()
        {
            // Filled lazily on first use. The key is shared by every solution in the session, so
            // UpdateUnitPrincipalNameDT must run whenever the solution or its units change.
            if (Session["CollectSolutionModif_UnitPrincipalNameDT"] == null)
            {
                Session["CollectSolutionModif_UnitPrincipalNameDT"] = CollectActor.GetUnitPrincipalName(CollectSolutionID);
            }
            return (DataTable)Session["CollectSolutionModif_UnitPrincipalNameDT"];
        }

        private void UpdateUnitPrincipalNameDT()
        {
            // Always replaces the cached table, whether or not one is already there.
            Session["CollectSolutionModif_UnitPrincipalNameDT"] = CollectActor.GetUnitPrincipalName(CollectSolutionID);
        }

	}
}
