/*
 * Popup that lists appraisal objects (employees, positions or organizational units) of a solution
 * and assigns the selected ones to a process. Each request reads the solution and process ids from
 * the query string into ViewState and reloads the solution, whose exam type picks the column
 * headers. With exam type 0 the first load shows the filter and leaves the grid empty until the
 * query button binds it. The grid's rows come from SolutionPerformer as MyTriplet objects: First
 * is the row key, Second the object, Four its type code and Six a Guid for the manager lookup, and
 * the formatting methods below build column text from them. The select button assigns each
 * selected key to the process and closes the window through a script.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Xml;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BaseData;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebUI.KDWebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.Appraisal
{
    public class SolutionProcessAddPosition : Kingdee.HR.Base.KDBasePage
    {
        #region Controls
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIds;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilterSQL;
        #endregion

        #region Protected
        /// <summary>
        /// 方案编号（ViewState）
        /// </summary>
        protected System.Guid SolutionId
        {
            get
            {
                // Reads Guid.Empty when no id has been stored.
                if (this.ViewState["SolutionID"] != null)
                    return new Guid(this.ViewState["SolutionID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                this.ViewState["SolutionID"] = value;
            }
        }

        /// <summary>
        /// 程序编号（ViewState）
        /// </summary>
        protected System.Guid ProcessId
        {
            get
            {
                if (this.ViewState["ProcessId"] != null)
                    return new Guid(this.ViewState["ProcessId"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                this.ViewState["ProcessId"] = value;
            }
        }
        #endregion

        #region Private
        private void InitialGrid()
        {
            // Exam type 0 labels position and member columns, any other value unit name and
            // manager columns; column 3 is relabeled in both cases.
            if (this.examtype == 0)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("职位", "009036039567");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("人员列表", "009036043698");
            }
            else
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040842");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
            }
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("评估对象类型", "009036043945");
        }
        #endregion

        #region DataBind
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(SolutionProcessAddPosition));
            this.ltscript.Text = "";

            // Runs on every request; an id is only overwritten when the query string carries a
            // non-empty value.
            if (Request["solutionId"] != null && Request["solutionId"] != String.Empty)
            {
                SolutionId = new Guid(Request["solutionId"]);
            }

            if (Request["processId"] != null && Request["processId"] != String.Empty)
            {
                ProcessId = new Guid(Request["processId"]);
            }

            // Reloaded on every request because solution, _excludeEmployees and examtype are plain
            // fields that are not kept across postbacks.
            solution = Solution.GetSolution(SolutionId);
            _excludeEmployees = solution.ExcludedEmployees;
            examtype = (int)(solution.ExamType);
            if (!IsPostBack)
            {
                InitialGrid();
                // Returns before DataBind, so with exam type 0 the grid stays empty until
                // lbQuery_Click binds it with a filter.
                if (examtype == 0)
                {
                    this.isDisplayFilter = true;
                    return;
                }

                dgItemList.DataBind();
            }
        }

        protected EmployeeCollection _excludeEmployees;
        protected Solution solution;
        protected int examtype;

        protected ArrayList GetDatasource()
        {
            // Names of performers already on this process, passed into the performer query.
            string sPositionNames = SolutionPerformer.PerformersNameByProcessID(SolutionId, ProcessId);
            string str_where = string.Empty;
            string str_sort = string.Empty;
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external entities or DTDs.
            doc.XmlResolver = null;
            try
            {
                // Empty or malformed XML throws here and is ignored, leaving an empty document, so
                // the where and sort text stay empty and no filter is applied.
                doc.LoadXml(this.hdFilterSQL.Value);
            }
            catch
            {

            }
            // Takes the first where and sort elements at any depth:
            // <f><where>a=1</where><sort>b</sort></f> gives " a=1 " and " b ", padded with spaces.
            XmlNode nodeWhere = doc.SelectSingleNode("//where");
            if (nodeWhere != null)
            {
                str_where = " " + nodeWhere.InnerText + " ";
            }
            XmlNode nodeSort = doc.SelectSingleNode("//sort");
            if (nodeSort != null)
            {
                str_sort = " " + nodeSort.InnerText + " ";
            }

            ArrayList AL = SolutionPerformer.GetPerformersBySolution(SolutionId, sPositionNames, str_where, str_sort);
            return AL;
        }
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // Rows are keyed by the triplet's First value, which lbSelect_Click later reads back
            // as Guids.
            dgItemList.DataKeyField = "First";
        }
        protected string GetPositionMemberListString(MyTriplet triplet)
        {
            string result = string.Empty;
            // Four holds the object type code, the same codes GetTypeString uses; any other value
            // yields an empty string.
            switch ((int)triplet.Four)
            {
                case 0:
                    Employee e = (Employee)triplet.Second;
                    result = e.Name;
                    break;
                case 1:
                    Position p = (Position)triplet.Second;
                    EmployeeCollection excludeEmployees = solution.ExcludedEmployees;
                    EmployeeCollection employees = p.Owners;
                    // Lists owners whose primary position is this one and who are not excluded,
                    // joined by ", ": with Ann and Cid holding it as primary and Cid excluded, and
                    // Bob holding it as secondary, the result is "Ann".
                    for (int i = 0; i < employees.Count; i++)
                    {
                        if (employees[i].PrimaryPosition.ID == p.ID)
                        {
                            bool isInclude = false;
                            foreach (Employee ee in excludeEmployees)
                            {
                                if (ee.ID == employees[i].ID)
                                {
                                    isInclude = true;
                                    break;
                                }
                            }
                            if (!isInclude)
                            {
                                if (result.Length != 0)
                                    result += ", ";
                                result += employees[i].Name;
                            }
                        }
                    }
                    break;
                case 2:
                    OrganizationalUnit ou = (OrganizationalUnit)triplet.Second;
                    result = ou.Name;
                    break;
            }
            return result;
        }

        protected string GetUnitManagerName(MyTriplet triplet)
        {
            // Employees and positions get a manager name only when the appraise method is
            // byManagerSelf or byManagerAndOther; organizational units also accept byOtherSelf.
            switch ((int)triplet.Four)
            {
                case 0:
                    if (solution.AppraiseMethod == AppraiseMethod.byManagerSelf || solution.AppraiseMethod == AppraiseMethod.byManagerAndOther)
                    {
                        // Unit manager names from Six come first, with each "," widened to ", ";
                        // an empty result falls through to the higher-up lookup.
                        string managerNames = Solution.GetUnitManagerNames((Guid)triplet.Six);
                        if (managerNames != "") return managerNames.Replace(",", ", ");
                        try
                        {
                            Employee e = (Employee)triplet.Second;
                            // Uses the first owner of the employee's higher-up position followed
                            // by resource 498353; a blank name, or any exception such as a missing
                            // higher-up or no owners, gives resource 498354.
                            if (e.PrimaryPosition.HigherUp.Owners[0].Name.Trim() == "")
                                return base.Resources["498354"];
                            else
                                return e.PrimaryPosition.HigherUp.Owners[0].Name + base.Resources["498353"];
                        }
                        catch { return base.Resources["498354"]; }
                    }
                    else
                    {
                        return base.Resources["498354"];
                    }
                case 1:
                    if (solution.AppraiseMethod == AppraiseMethod.byManagerSelf || solution.AppraiseMethod == AppraiseMethod.byManagerAndOther)
                    {
                        string managerNames = Solution.GetUnitManagerNames((Guid)triplet.Six);
                        if (managerNames != "") return managerNames.Replace(",", ", ");
                        try
                        {
                            Position p = (Position)triplet.Second;
                            // Same lookup as the employee case, starting from the position itself
                            // rather than a primary position.
                            if (p.HigherUp.Owners[0].Name.Trim() == "")
                                return base.Resources["498354"];
                            else
                                return p.HigherUp.Owners[0].Name + base.Resources["498353"];
                        }
                        catch { return base.Resources["498354"]; }
                    }
                    else
                    {
                        return base.Resources["498354"];
                    }
                case 2:
                    if (solution.AppraiseMethod == AppraiseMethod.byManagerSelf || solution.AppraiseMethod == AppraiseMethod.byManagerAndOther || solution.AppraiseMethod == AppraiseMethod.byOtherSelf)
                    {
                        string managerNames = Solution.GetUnitManagerNames((Guid)triplet.Six);
                        if (managerNames != "") return managerNames.Replace(",", ", ");
                        // Units have no higher-up fallback; an empty manager list gives resource
                        // 498349.
                        return base.Resources["498349"];
                    }
                    else
                    {
                        return base.Resources["498349"];
                    }
                default:
                    return string.Empty;
            }
        }

        protected string GetTypeString(int objectType)
        {
            string result = "";
            // Codes 0, 1 and 2 map to employee, position and unit type text; any other code
            // returns an empty string.
            switch (objectType)
            {
                case 0:
                    {
                        result = HRResource.GetResource("职员类型", "009036043978");
                        break;
                    }
                case 1:
                    {
                        result = HRResource.GetResource("职位类型", "009036043979");
                        break;
                    }
                case 2:
                    {
                        result = HRResource.GetResource("组织单元类型", "009036044065");
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return result;
        }

        #endregion


        #region OnInit and InitialComponent
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Set only on the first load with exam type 0; as a plain field it reads false on every
        /// postback.
        /// </summary>
        protected bool isDisplayFilter;
        #region lbSelect_Click
        protected void lbSelect_Click(object sender, EventArgs e)
        {
            string selectedIds = hdSelectItemIds.Value;
            string[] arrStr = selectedIds.Split(',');
            // A local solution loaded fresh for the assignment; it hides the field of the same
            // name.
            Solution solution = Solution.GetSolution(SolutionId);
            for (int i = 0; i < arrStr.Length; i++)
            {
                // Every key must be a Guid; an empty selection gives one empty string and new Guid
                // throws.
                solution.SetProcess(new Guid(arrStr[i]), ProcessId);
            }
            Window_Close();
        }

        private void Window_Close()
        {
            // The script sets m_dictReturn to true and closes the popup; Page_Load clears ltscript
            // on the next request.
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }
        #endregion

        #region lbQuery_Click
        private void lbQuery_Click(object sender, EventArgs e)
        {
            // Rebinding reruns GetDatasource, which reads the current hdFilterSQL value.
            this.dgItemList.DataBind();
        }
        #endregion
    }
}
