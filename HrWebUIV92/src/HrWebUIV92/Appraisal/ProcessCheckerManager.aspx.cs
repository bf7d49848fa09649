/*
 * A popup for managing the evaluators of one evaluated employee in a given period and survey
 * group. The "flag" query value picks the mode: 0 adds evaluators, several at a time, from the
 * searchable, paged dgCheckerList, and 1 changes the evaluation relation of one existing evaluator
 * shown in dgCheckerList1. On first load the query values are copied into properties backed by
 * ViewState, so postbacks keep them without reading the request again. Both grids get their data
 * from one GetDataSource handler that branches on Flag. lkbAdd_Click reads the chosen relation
 * from ddlSurvey and the chosen rows from hdSelectItemIDs, calls the add or modify method, and
 * reports the result through client script.
 */
#region Head

using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using  Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

#endregion Head
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 处理评价人添加
    /// </summary>
    public class ProcessCheckerManager : Kingdee.HR.Base.KDBasePage
    {
        #region Property

        /// <summary>
        /// Like the other ViewState-backed properties here, this returns Guid.Empty (or 0 for the
        /// int ones) when it was never set, for example after Page_Load returned early for missing
        /// parameters. The value is round-tripped through ToString.
        /// </summary>
        protected Guid EmpID//被考核对象  
        {
            get
            {
                if (ViewState["empID"] != null)
                {
                    return new Guid(ViewState["empID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["empID"] = value;
            }
        }
        protected Guid PeriodID //考核周期
        {
            get
            {
                if (ViewState["periodID"] != null)
                {
                    return new Guid(ViewState["periodID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["periodID"] = value;
            }
        }
        protected Guid GroupID   //分组ID
        {
            get
            {
                if (ViewState["groupID"] != null)
                {
                    return new Guid(ViewState["groupID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["groupID"] = value;
            }
        }
        /// <summary>
        /// 考核单主准ID 修改状态时使用
        /// </summary>
        protected Guid CheckMainID
        {
            get
            {
                if (ViewState["checkMainID"] != null)
                {
                    return new Guid(ViewState["checkMainID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["checkMainID"] = value;
            }
        }
        /// <summary>
        /// The existing evaluator whose relation is being changed; it is set only when Flag is 1.
        /// </summary>
        protected Guid CheckerID   //修改是使用
        {
            get
            {
                if (ViewState["checkerID"] != null)
                {
                    return new Guid(ViewState["checkerID"].ToString());
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set
            {
                ViewState["checkerID"] = value;
            }
        }
        /// <summary>
        /// The relation sequence the record currently has. It is passed to ModifyEmpSurveyType as
        /// the old value and used to preselect the matching ddlSurvey item.
        /// </summary>
        protected int Sequence //修改时使用
        {
            get
            {
                if (ViewState["sequence"] != null)
                {
                    return int.Parse(ViewState["sequence"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["sequence"] = value;
            }
        }
        /// <summary>
        /// If it is never set, the getter returns 0, so the page behaves as in add mode.
        /// </summary>
        protected int Flag  //页面控制标志 0：添加 1：修改
        {
            get
            {
                if (ViewState["flag"] != null)
                {
                    return int.Parse(ViewState["flag"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["flag"] = value;
            }
        }
        
        #endregion

        #region WEBControl
        protected global::System.Web.UI.WebControls.Literal ltscript;
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgCheckerList;
        protected global::Kingdee.Web.UI.WebControls.KDGrid dgCheckerList1;
        protected global::System.Web.UI.WebControls.LinkButton lkbAdd;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btnAddSurveyType;
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIDs;
        protected global::System.Web.UI.WebControls.DropDownList ddlSurvey;
        #endregion

        #region Page_Load
        protected string _titleInfo;
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ProcessCheckerManager));
            if (!IsPostBack)
            {
                // The mode is read first because InitialGrid, the data source and
                // InitialSurveyType all branch on it.
                Flag = int.Parse(Request["flag"]);
                // All three IDs are required. If any is missing, the page shows an alert and
                // closes before any ViewState property is set.
                if (Request["empID"] == null || Request["empID"].ToString().Length == 0 || Request["periodID"] == null || Request["periodID"].ToString().Length == 0
                    || Request["groupID"] == null || Request["groupID"].ToString().Length == 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036041068") + "');window.close();";
                    return;
                }
                EmpID = new Guid(Request["empID"]);
                PeriodID = new Guid(Request["periodID"]);
                GroupID = new Guid(Request["groupID"]);

                //显示被评价人信息
                Employee emp = new Employee(EmpID);
                // The formatted heading is kept in ViewState under "titleInfo".
                ViewState["titleInfo"] = string.Format(HRResource.GetResource("被评价人【{0}】的评价人列表", "009036043256"), emp.Name);
                
                if (Flag == 1)
                {
                    // Modify mode also needs checkMainID, checkerID and sequence in the query
                    // string.
                    CheckMainID = new Guid(Request["checkMainID"]);
                    CheckerID = new Guid(Request["checkerID"]);
                    Sequence = int.Parse(Request["sequence"]);
                }
                
                // Column headers are set before the grid for the current mode is bound; the other
                // grid is never bound.
                InitialGrid();

                //dataGrid绑定
                if (Flag == 0)
                {
                    dgCheckerList.DataBind();
                }
                else
                {
                    dgCheckerList1.DataBind();
                }
                //初始化评价关系类型下拉选框
                InitialSurveyType();
            }
        }
        //初始化dataGrid
        private void InitialGrid()
        {
            if (Flag == 0)
            {
                // Add mode has four data columns starting at index 1, and it has search and
                // paging.
                dgCheckerList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036041600");
                dgCheckerList.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009036041848");
                dgCheckerList.Columns[3].HeaderText = HRResource.GetResource("职位", "009036041849");
                dgCheckerList.Columns[4].HeaderText = HRResource.GetResource("职员代码", "009036041850");
                dgCheckerList.RegisteRequireGenerateAttribute("name", "EName");
                dgCheckerList.ShowSearchTextBox = true;
                dgCheckerList.PageSize = 15;
            }
            else
            {
                // Modify mode has an extra relation column at index 5 and hides the grid footer.
                dgCheckerList1.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036041600");
                dgCheckerList1.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009036041848");
                dgCheckerList1.Columns[3].HeaderText = HRResource.GetResource("职位", "009036041849");
                dgCheckerList1.Columns[4].HeaderText = HRResource.GetResource("职员代码", "009036041850");
                dgCheckerList1.Columns[5].HeaderText = HRResource.GetResource("评价关系", "009036041852");
                dgCheckerList1.RegisteRequireGenerateAttribute("name", "EName");
                dgCheckerList1.ShowKDGridFooter = false;
            }
        }
        #endregion
        #region InitialSurveyType
        /// <summary>
        /// 初始化评价关系类型下拉选框
        /// </summary>
        private void InitialSurveyType()
        {
            // The list starts with a blank item whose value is "-1". Each relation after it shows
            // the description column for the current culture and uses its sequence as the value.
            DataTable dtSurvey = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Survey.GetSurveyListByGroupID(GroupID);
            ddlSurvey.Items.Add(new ListItem("", "-1"));
            string descColumn = "Description";
            // Example: a CultureName of "EN" becomes "en" and selects Description_EN, while any
            // culture other than zh-cht or en uses Description.
            switch (CultureName.ToLower())
            {
                case "zh-cht":
                    descColumn = "Description_Cht";
                    break;
                case "en":
                    descColumn = "Description_EN";
                    break;
                default:
                    descColumn = "Description";
                    break;
            }
            for (int i = 0; i < dtSurvey.Rows.Count; i++)
            {
                ddlSurvey.Items.Add(new ListItem(dtSurvey.Rows[i][descColumn].ToString(), dtSurvey.Rows[i]["sequence"].ToString()));
            }
            if (Flag == 1)
            {
                // Preselects the relation whose value equals the stored Sequence.
                ddlSurvey.SelectedIndex = ddlSurvey.Items.IndexOf(ddlSurvey.Items.FindByValue(Sequence.ToString()));
            }
        }
        #endregion

        #region dgCheckerList_GetDataSource
        private void dgCheckerList_GetDataSource(object sender, EventArgs e)
        {
            if (Flag == 0)
            {
                Kingdee.Web.UI.WebControls.KDGrid currentgrid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
                DataTable dt = dgCheckerList_DataSource();
                //姓名，职位，职员代码模糊查询
                string searchKeyword = "";
                // The keyword typed into the grid is turned into a filter expression over EName,
                // FullName, PName and ECode. Single quotes are doubled first, so O'Li gives "EName
                // like'%O''Li%' or ...".
                searchKeyword = dgCheckerList.SearchKeyword == "" ? "" : dgCheckerList.SearchKeyword;
                searchKeyword = searchKeyword.Replace("'", "''");
                searchKeyword = searchKeyword == "" ? "" : "EName like'%" + searchKeyword + "%' "
                    + "or FullName like'%" + searchKeyword + "%' "
                    + "or PName like'%" + searchKeyword + "%' "
                    + "or ECode like'%" + searchKeyword + "%'";
                // The expression is written back to SearchKeyword only when there are rows; an
                // empty or missing table clears it.
                if (dt != null && dt.Rows.Count > 0)
                {
                    dgCheckerList.SearchKeyword = searchKeyword;
                }
                else 
                {
                    dgCheckerList.SearchKeyword = "";
                }
                if (dt != null)
                {
                    try
                    {
                        currentgrid.DataSource = dt;
                    }
                    catch (Exception)
                    {
                        throw new Exception("dgCheckerList_GetDataSource is error!");
                    }
                }
                // Rows are keyed by the ID column.
                currentgrid.DataKeyField = "ID";
            }
            else
            {
                dgCheckerList1.DataSource = dgCheckerList_DataSource();
                dgCheckerList1.DataKeyField = "ID";
            }
        }
        /// <summary>
        /// dataGrid数据绑定
        /// </summary>
        /// <returns></returns>
        private DataTable dgCheckerList_DataSource()
        {
            // Stays null for any Flag other than 0 or 1.
            DataTable dtCheckerList = null;
            if (Flag == 0)//添加
            {
                dtCheckerList = SurveyGroupChecker.GetCheckerBySolutionSurveyGroup(PeriodID, GroupID, EmpID);
            }
            else if (Flag == 1)//修改
            {
                dtCheckerList = SurveyEmployee.GetCheckerByEmpCheckMainID(CheckMainID);
            }
            return dtCheckerList;
        }
        #endregion
        #region lkbAdd_Click
        private void lkbAdd_Click(object sender, EventArgs e)
        {
            StringBuilder strErrorSB = new StringBuilder();
            SurveyEmployee objSurveyEmp = SurveyEmployee.GetSurveyEmployee(EmpID, PeriodID, 0);
            // Parses the selected sequence; the blank first item gives -1.
            int surveySeq = int.Parse(ddlSurvey.SelectedValue);
            string surveyName = ddlSurvey.SelectedItem.Text;
            string hidValue = hdSelectItemIDs.Value;
            // Each selected row arrives as "id~name", with rows separated by '|'. The id part is
            // parsed as a Guid, and the name part is used only in messages.
            string[] selectItems = hidValue.Split('|');
            string strResult;
            if (Flag == 0)//添加评价关系
            {
                int count = selectItems.Length;
                int successCnt = 0;
                int failCnt = 0;
                for (int i = 0; i < count; i++)
                {
                    string[] idAndName = selectItems[i].Split('~');
                    strResult = objSurveyEmp.AddSurveyType(4, surveySeq,
                        new Guid(idAndName[0]), false);
                    // Only "2" (duplicate) and "0" (added) are counted and reported; any other
                    // result is neither counted nor shown.
                    if (strResult == "2")
                    {//如果评价关系重复
                        failCnt++;
                        strErrorSB.Append(string.Format(HRResource.GetResource("评价人[{0}]是被评价人[{1}]的评价关系[{2}]已经存在。", "009036043263"),
                            idAndName[1], objSurveyEmp.EmployeeName, surveyName));
                        strErrorSB.Append("\n");
                    }
                    else if (strResult == "0")
                    {//添加成功
                        successCnt++;
                        strErrorSB.Append(string.Format(HRResource.GetResource("评价人[{0}]是被评价人[{1}]的评价关系[{2}]添加成功！", "009036043258"),
                            idAndName[1], objSurveyEmp.EmployeeName, surveyName));
                        strErrorSB.Append("\n");
                    }
                }
                ltscript.Text = "m_dictReturn=true;";
                ddlSurvey.SelectedIndex = 0;
                // Example: with three rows selected, two added and one duplicate, the user sees a
                // summary of 2 succeeded and 1 failed, with the per-evaluator lines as detail.
                // With one row selected, that single line is shown directly.
                if (strErrorSB.Length != 0)
                {
                    if (count == 1)
                    {
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                            ShowMessage.ShowMsg("warn", HRResource.GetResource("添加评价人", "009036043259"), strErrorSB.ToString(), ""));
                    }
                    else
                    {
                        string strInfo = string.Format(HRResource.GetResource("添加成功{0}位，添加失败{1}位。详情请查看高级信息！", "009036043264"), successCnt, failCnt);
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                            ShowMessage.ShowMsg("warn", HRResource.GetResource("添加评价人", "009036043259"), strInfo, strErrorSB.ToString()));
                    }
                }
                ltscript.Text = "m_dictReturn = true;";
                // The candidate grid is bound again after the adds.
                dgCheckerList.DataBind();
            }
            else  //修改评价关系
            {
                // Only the first selected entry is used, and its name appears only in the
                // duplicate message. The change itself is keyed by CheckerID and CheckMainID.
                string[] idAndName = selectItems[0].Split('~');
                strResult = objSurveyEmp.ModifyEmpSurveyType(surveySeq, Sequence, CheckerID, CheckMainID);
                if (strResult == "2")
                {//如果评价关系重复
                    strErrorSB.Append(string.Format(HRResource.GetResource("评价人[{0}]是被评价人[{1}]的评价关系[{2}]已经存在。", "009036043263"),
                        idAndName[1], objSurveyEmp.EmployeeName, surveyName));
                    ltscript.Text = "alert('" + HttpUtility.JavaScriptStringEncode(strErrorSB.ToString()) + "');m_dictReturn = true;";
                }
                else if (strResult == "3")
                {
                    //评价关系修改成功，需按新问卷重新评价
                    strErrorSB.Append(HRResource.GetResource("修改后的评价关系将更换引用的评价问卷，请按照新的问卷重新评价！", "009036043260"));
                    // Result "3" is treated as a successful change that switches the referenced
                    // questionnaire. After "3" or "0" the window closes, while after "2" it stays
                    // open.
                    ltscript.Text = "alert('" + strErrorSB.ToString() + "');m_dictReturn = true;window.close();";
                }
                else if (strResult == "0")
                {
                    //评价关系修改成功
                    strErrorSB.Append(HRResource.GetResource("修改评价关系成功！", "009036043261"));
                    ltscript.Text = "alert('" + strErrorSB.ToString() + "');m_dictReturn = true;window.close();";
                }
                // The existing-evaluator grid is bound again so the changed relation shows.
                dgCheckerList1.DataBind();
            }
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the grid, button and Load handlers
        /// are attached before those events fire.
        /// </summary>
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
            dgCheckerList.GetDataSource += new EventHandler(this.dgCheckerList_GetDataSource);
            dgCheckerList1.GetDataSource += new EventHandler(this.dgCheckerList_GetDataSource);
            lkbAdd.Click += new EventHandler(this.lkbAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnAddSurveyType.Text = HRResource.GetResource("确定", "009036040611");
            this.btnCancel.Text = HRResource.GetResource("取消", "009036040612");
        }
        #endregion
    }
}
