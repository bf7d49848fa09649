/*
 * Edits the employees a solution excludes from appraisal, plus a restriction date on that
 * solution. The solution is loaded from the SolutionId query parameter on every request, and the
 * grid is bound to its excluded-employees collection. Adding takes employees from one hidden field
 * and refuses those already used in the solution's survey groups, naming them in an alert.
 * Removing takes ids from another hidden field and refuses an employee when an owner of that
 * employee's position is being appraised in the requested period, then reports both lists.
 * ltscript is cleared on each load, so a script only appears on the request that set it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BaseData;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.KDWebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System.Text;


namespace HrWebUIV92.Appraisal
{
    public class SolutionNotIncludeEmployeeSetting : Kingdee.HR.Base.KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// Reads the string "false" until an add or remove sets "true"; ViewState keeps it on later
        /// postbacks.
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if (this.ViewState["IsRefresh"] != null)
                    return this.ViewState["IsRefresh"].ToString();
                else
                    return "false";
            }
            set
            {
                this.ViewState["IsRefresh"] = value;
            }
        }
        private void InitialGrid()
        {
            // Relabels columns 1 and 2 only.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036040054");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658");
        }
        #region DataBind
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(SolutionNotIncludeEmployeeSetting));
            this.MyBanner1.text = HRResource.GetResource("不参评人员设置", "009036044059");
            // Reloaded on every request, so each handler works on a fresh solution; a missing or
            // non-Guid SolutionId makes the Guid constructor throw.
            solution = Solution.GetSolution(new Guid(Request.QueryString["SolutionId"]));
            // A Literal keeps its text across postbacks, so an earlier alert would render again
            // without this reset.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                InitialGrid();

                // DateTime.MinValue stands for no date and is shown as an empty field.
                if (this.solution.RestricTo != DateTime.MinValue)
                {
                    // ToShortDateString follows the current culture, the same culture
                    // DateTime.Parse in lbSaveSetting_Click reads it back with.
                    this.restric_from.Value = this.solution.RestricTo.ToShortDateString();
                }
                else
                {
                    this.restric_from.Value = "";
                }

                dgItemList.DataBind();
            }
        }

        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Solution solution;
        protected ICollection GetDatasource()
        {
            return this.solution.ExcludedEmployees;
        }
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Binds the solution's collection directly, so adds and removes made on the solution
            // appear at the next DataBind.
            this.dgItemList.DataSource = GetDatasource();
            this.dgItemList.DataKeyField = "Id";
        }

        protected System.Web.UI.WebControls.LinkButton lbAdd;
        protected System.Web.UI.WebControls.LinkButton lbRemove;
        protected System.Web.UI.WebControls.LinkButton lbSaveSetting;
        protected System.Web.UI.HtmlControls.HtmlInputHidden addEmployeeText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden removeEmployeeText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden restric_from;
        private void lbSaveSetting_Click(object sender, EventArgs e)
        {
            // An empty field stores DateTime.MinValue, the same no-date value Page_Load turns back
            // into an empty field.
            string restric_from1 = restric_from.Value;
            if (restric_from1 != null && restric_from1.Length != 0)
            {
                // Text that is not a date in the current culture makes Parse throw.
                this.solution.RestricTo = DateTime.Parse(restric_from1);

            }
            else
            {
                this.solution.RestricTo = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Names of rejected employees, joined by lbAdd_Click into the alert text.
        /// </summary>
        private string _strSurveyGroupEmployee; 

        private void lbAdd_Click(object sender, EventArgs e)
        {
            string value = addEmployeeText.Value;
            // Stays true until the first rejected employee; "A" starts the list and a later "B"
            // gives "A、B".
            bool Flag_ = true;
            if (value != null && value.Length != 0)
            {
                ArrayList employees = EmployeeListDeserialize(value);
                foreach (Employee employee in employees)
                {
                    // An employee already in one of this solution's survey groups is named in the
                    // alert instead of being excluded.
                    if (SurveyGroupEmployee.IsExistEmployeeInSotutionSurveyGroup(solution.Id, employee.ID))
                        if (Flag_)
                        {
                            _strSurveyGroupEmployee = employee.Name;
                            Flag_ = false;
                        }
                        else
                            _strSurveyGroupEmployee += "、" + employee.Name;
                    else
                        solution.AddExcludeEmployee(employee);
                }
                // Marks that the list changed and rebinds so the grid shows the new exclusions.
                IsRefresh = "true";
                this.dgItemList.DataBind();
            }

            // Cleared so the same selection is not posted again.
            addEmployeeText.Value = "";
            if (!Flag_)
            {
                // JavaScriptStringEncode escapes quotes and backslashes so the names stay inside
                // the single-quoted alert string.
                this.ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(HRResource.GetResource(" 职员：", "009036043686") + _strSurveyGroupEmployee + HRResource.GetResource("已经在360度评价分组中引用，不能添加！ ", "009036043687")) + "')";
            }
        }
        private void lbRemove_Click(object sender, EventArgs e)
        {
            // A comma-separated list of employee Guids; periodID comes from the request and may be
            // absent.
            string value = removeEmployeeText.Value;
            Guid employeeId;
            string periodID = Request["periodID"];
            string strRemove = "";
            string strNonRemove = "";
            string strTitle = HRResource.GetResource("部分考核对象正在考核中，无法删除，详细信息请查看高级：", "009036044023");
            StringBuilder strContent = new StringBuilder();
            if (value != null && value.Length != 0)
            {
                ArrayList employees = EmployeeListDeserialize2(value);
                foreach (Employee employee in employees)
                {
                    // The check runs on the employee's primary position, not on the employee
                    // alone.
                    Guid positionId = employee.PrimaryPosition.ID;
                    bool bIsNonRemove = false;//标识：是否能删除
                    Position p = new Position(positionId);
                    EmployeeCollection excludeEmployees = solution.ExcludedEmployees;
                    EmployeeCollection empls = p.Owners;
                    // Finds the first owner whose primary position is this one and who is not
                    // excluded; only that owner is checked, then the loop stops.
                    for (int i = 0; i < empls.Count; i++)
                    {
                        if (empls[i].PrimaryPosition.ID == positionId)
                        {
                            bool isInclude = false;
                            foreach (Employee ee in excludeEmployees)
                            {
                                if (ee.ID == empls[i].ID)
                                {
                                    isInclude = true;
                                    break;
                                }
                            }
                            if (!isInclude)
                            {
                                employeeId = empls[i].ID;
                                //职位没有在不参评列表中，判断是否正在考核中
                                if (periodID != null && periodID.Length > 0 && AppraiseGather.GetGatherId(employeeId, new Guid(periodID)) != "")
                                {
                                    bIsNonRemove = true;
                                }
                                break;
                            }
                        }
                    }
                    // Blocked names and removed names are collected separately, each joined by
                    // commas.
                    if (bIsNonRemove)
                    {
                        if (strNonRemove == "")
                            strNonRemove += employee.Name;
                        else
                            strNonRemove += "," + employee.Name;
                    }
                    else
                    {
                        solution.RemoveExcludeEmployee(employee);
                        if (strRemove == "")
                            strRemove += employee.Name;
                        else
                            strRemove += "," + employee.Name;
                    }
                }

                // The title stays the partial-failure text whenever any name was blocked.
                if (strNonRemove == "")
                {//没有无法删除的
                    strTitle = HRResource.GetResource("考核对象已从不参评人员列表中删除成功！", "009036044062");
                }
                // Both sentences are always added, even when one of the lists is empty.
                strContent.Append(HRResource.GetResource("下列考核对象未在考核中，已从不参评人员列表中删除成功：", "009036044063"));
                strContent.Append(strRemove);
                strContent.Append("\n");
                strContent.Append(HRResource.GetResource("下列考核对象所在职位正在考核中，无法从不参评人员列表中删除：", "009036044064"));
                strContent.Append(strNonRemove);

                // A new Guid as key means each message block is registered under its own key.
                RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice",strTitle,strContent.ToString()));

                IsRefresh = "true";
                this.dgItemList.DataBind();
            }

            // Cleared whether or not anything was posted.
            removeEmployeeText.Value = "";

        }

        private ArrayList EmployeeListDeserialize(string pram_value)
        {
            // Items are separated by '|' and only the part before the first '~' is read as the
            // Guid: "g1~x|g2~y" gives g1 and g2. Ids with no employee are dropped.
            String[] array = pram_value.Split('|');
            ArrayList result = new ArrayList(array.Length);

            for (int i = 0; i < array.Length; i++)
            {
                String item = array[i];
                String id = item.Split('~')[0];
                Employee e = Employee.GetEmployee(new Guid(id));
                if (e != null) result.Add(e);
            }

            return result;
        }

        private ArrayList EmployeeListDeserialize2(string pram_value)
        {
            // Plain comma-separated Guids; ids that return no employee are dropped.
            String[] array = pram_value.Split(',');
            ArrayList result = new ArrayList(array.Length);

            for (int i = 0; i < array.Length; i++)
            {
                String id = array[i];
                Employee e = Employee.GetEmployee(new Guid(id));
                if (e != null) result.Add(e);
            }

            return result;
        }

        #endregion

        #region OnInit and InitialComponent
        override protected void OnInit(EventArgs e)
        {
            // Handlers are attached before base.OnInit so Load and the button events reach this
            // page's methods.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSaveSetting.Click += new System.EventHandler(this.lbSaveSetting_Click);
            this.lbAdd.Click += new System.EventHandler(this.lbAdd_Click);
            this.lbRemove.Click += new System.EventHandler(this.lbRemove_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected System.Web.UI.WebControls.Literal ltscript;
        #endregion
    }
}
