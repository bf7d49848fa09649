/*
 * Searches members of performance appraisal solutions, either organization units (ExamType 1) or
 * employees (any other value). Page_Load reads the mode from the query string on every request, so
 * it must run before any binding. On the first request it also sets the headers, stores the
 * permission code for the mode and binds the grid. GetDatasource builds a SQL text from the mode
 * and the hidden fields: with hdRadio "0" it shows the chosen ids and their solutions, and
 * otherwise it lists active units or employees within the user's permission ranges that no
 * performer row covers. The confirm button either emits an alert script or rebinds.
 */
#region using
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
#endregion

namespace HrWebUIV92.Appraisal
{
    public class SolutionMemberSearch : KDBasePage
    {
        protected KDErpButton imgBtnCancel;
        protected TextBox txtEmployee;
        /// <summary>
        /// Holds the ids picked on the client as comma-separated text, which is placed directly
        /// into an IN list.
        /// </summary>
        protected HtmlInputHidden hdSelectedIds;
        /// <summary>
        /// The value "0" means show the selected ids with their solutions; any other value means
        /// list the members in range that are not yet assigned.
        /// </summary>
        protected HtmlInputHidden hdRadio;
        protected KDErpButton imgBtnSure;
        protected KDGrid dgItemList;
        /// <summary>
        /// Receives the script text rendered for the current response, such as an alert from the
        /// confirm button.
        /// </summary>
        protected Literal ltscript;

        //人员排除标志,0-人员选择，1组织单元选择
        public int intExamType;
        #region 属性
        /// <summary>
        /// This value is kept in ViewState, so the value set on the first request survives
        /// postbacks; it returns an empty string if it was never set.
        /// </summary>
        protected String RangesCode  //Solution的权限字符串
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return "";
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion
        #region 事件

        /// <summary>
        /// 页面加载事件
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SolutionMemberSearch));
            // When ExamType is missing or empty, intExamType stays 0 and the employee mode is
            // used; a non-numeric value makes Convert.ToInt32 throw.
            if (Request.QueryString["ExamType"] != null && Request.QueryString["ExamType"] != "")
            {
                intExamType = Convert.ToInt32(Request.QueryString["ExamType"]);
            }
            if (!IsPostBack)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("职员姓名", "009036042036");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("部门", "009036040129");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位", "009036039567");
                dgItemList.Columns[4].HeaderText = HRResource.GetResource("所属绩效评估方案", "009036043734");
                Guid[] functionId = new Guid[1];
                // The unit queries return empty EName and PName, so mode 1 hides the name and
                // position columns.
                switch (intExamType)
                {
                    case 1:
                        dgItemList.Columns[1].Visible = false;
                        dgItemList.Columns[3].Visible = false;
                        // The same function ids are passed again in GetDatasource to fetch the
                        // user's permission ranges for the mode.
                        functionId[0] = new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1");
                        RangesCode = WebUtils.GetPermissionCode(functionId);
                        break;
                    default:
                        functionId[0] = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");
                        RangesCode = WebUtils.GetPermissionCode(functionId);
                        break;
                }
                this.dgItemList.DataBind();
            }

            // The script is cleared on each load so that an alert only renders once;
            // imgBtnSure_Click runs after Page_Load and can overwrite the cleared value.
            ltscript.Text = "";
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设置事件
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.imgBtnSure.Click += new EventHandler(imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }

        #endregion
        #region 


        /// <summary>
        /// 确定按钮事件
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // Show-selected mode with nothing chosen gets an alert and no rebind; in every other
            // case the grid is rebound with the posted hidden values.
            if (hdRadio.Value == "0" && hdSelectedIds.Value.Trim() == "")
            {
                switch (intExamType)
                {
                    case 1:
                        ltscript.Text = "alert('" + HRResource.GetResource("请选择组织单元！", "009036043737") + "');";
                        break;
                    default:
                        ltscript.Text = "alert('" + HRResource.GetResource("请选择员工！", "009036040828") + "');";
                        break;
                }
            }
            else
            {
                this.dgItemList.DataBind();
            }
        }
        #endregion

        #region 

        /// <summary>
        /// 检查选中的ID列表只含ID字符
        /// </summary>
        private static bool IsSafeIdList(string ids)
        {
            // This accepts comma-separated tokens made of letters, digits, braces and hyphens,
            // each optionally in single quotes, with whitespace around commas and ends, and
            // rejects "--" anywhere; for example "'{A1-B2}', 'C3'" passes while "1;2" and null
            // fail.
            return ids != null && !ids.Contains("--")
                && Regex.IsMatch(ids, @"^\s*'?[0-9A-Za-z{}\-]+'?(\s*,\s*'?[0-9A-Za-z{}\-]+'?)*\s*$");
        }

        protected DataTable GetDatasource()
        {
            string strSql = "";
            DataTable dt;
            switch (intExamType)
            {
                case 1:
                    if (hdRadio.Value == "0")
                    {
                        // The default condition "1= 2" is never true, so when no valid ids were
                        // posted the query returns no rows.
                        string strTemp = " And 1= 2 ";
                        if (hdSelectedIds.Value != "" && IsSafeIdList(hdSelectedIds.Value))
                        {
                            // The posted text goes into the IN list verbatim, so any quoting the
                            // ids need must already be present in it.
                            strTemp = " And A.position_id IN(" + hdSelectedIds.Value + ")";
                        }
                        // The inner joins restrict the rows to chosen active units that are
                        // performers of some solution, one row per unit and solution pair.
                        strSql = @"Select '' As EName,C.FullName As UName,'' As PName,B.Name As SolutionName
											From AP_Solution_Performers A
											Inner Join AP_Solutions B On A.Solution_id = B.ID
											Inner Join ORG_Unit C On A.position_id = C.ID
											Where C.StatusID = 1 " + strTemp;
                    }
                    else
                    {
                        // The placeholders @@UnitCode and @@Code2 are replaced below with range
                        // conditions on the outer ORG_Unit alias and the inner B alias.
                        strSql = @"Select distinct '' As EName,ORG_Unit.FullName As UName,'' As PName,'' As SolutionName
											From ORG_Unit 
											Where  ORG_Unit.StatusID = 1
											And @@UnitCode
											And ORG_Unit.ID Not In(
												Select A.Position_id
												From AP_Solution_Performers A
												Inner Join ORG_Unit B On A.Position_id = B.ID
												Where B.StatusID = 1
												And @@Code2
												)";
                    	string[] tArrUnitRanges;
                        switch (intExamType)
                        {
                            case 1:
                                tArrUnitRanges = WebUtils.GetUserPermissionRanges(new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1"));
                                break;
                            default:
                                tArrUnitRanges = WebUtils.GetUserPermissionRanges(new Guid("14f020ee-ee09-4333-81ea-76d3d1507161"));
                                break;
                        }

                        string tStrUnitCode = string.Empty;
                        string tStrUnitCode2 = string.Empty;

                        // The ranges become OR-joined code-prefix LIKE tests; for example, ranges
                        // {"01","0203"} give "( (ORG_Unit.Code Like '01%') OR  (ORG_Unit.Code Like
                        // '0203%'))". With no ranges, both strings stay empty and the placeholders
                        // are replaced by nothing.
                        for (int i = 0; i < tArrUnitRanges.Length; i++)
                        {
                            if (i != 0)
                            {
                                tStrUnitCode = tStrUnitCode + " OR ";
                                tStrUnitCode2 = tStrUnitCode2 + " OR ";
                            }
                            tStrUnitCode = tStrUnitCode + " (ORG_Unit.Code Like '" + tArrUnitRanges[i] + "%')";
                            tStrUnitCode2 = tStrUnitCode2 + " (B.Code Like '" + tArrUnitRanges[i] + "%')";
                        }
                        if (tStrUnitCode != string.Empty)
                        {
                            tStrUnitCode = "(" + tStrUnitCode + ")";
                        }
                        if (tStrUnitCode2 != string.Empty)
                        {
                            tStrUnitCode2 = "(" + tStrUnitCode2 + ")";
                        }
                        // The two placeholder names are distinct and neither contains the other,
                        // so the order of the two Replace calls does not matter.
                        strSql = strSql.Replace("@@UnitCode", tStrUnitCode);
                        strSql = strSql.Replace("@@Code2", tStrUnitCode2);
                    }
                    break;
                default:
                    if (hdRadio.Value == "0")
                    {
                        string strTemp = " And 1= 2 ";
                        if (hdSelectedIds.Value != "" && IsSafeIdList(hdSelectedIds.Value))
                        {
                            strTemp = " And E.EM_ID IN (" + hdSelectedIds.Value + ")";
                        }
                        // The first half matches performer rows by position, links them to each
                        // position's primary active holder and drops employees on that solution's
                        // exclusion list. The second half matches performer rows whose Position_Id
                        // equals an employee id. Union removes duplicate rows, and strTemp filters
                        // both halves.
                        strSql = @"Select E.Name As EName,F.Name As UName,C.Name As PName,B.Name As SolutionName
									From AP_Solution_Performers A
									Inner Join AP_Solutions B On A.Solution_id = B.ID
									Inner Join ORG_Position C On A.Position_id = C.ID
									Inner Join ORG_Position_employee D On A.Position_Id = D.positionId
									Inner Join HM_Employees E On D.EmID = E.EM_ID
									Inner Join ORG_Unit F On C.UnitID = F.ID
									Left Join AP_Solution_NotIncludeEmpList G On G.Solution_id = B.ID And E.EM_ID=G.Employee_id
									Where C.IsDelete = 0
									And D.IsPrimary = 1
									And E.Status = 1
									And F.StatusID = 1
									And G.Employee_id is null " + strTemp + @"
								   Union
									Select E.Name As EName,F.Name As UName,C.Name As PName,B.Name As SolutionName
									From AP_Solution_Performers A
									Inner Join AP_Solutions B On A.Solution_id = B.ID
									Inner Join ORG_Position_employee D On A.Position_Id = D.EmID
									Inner Join ORG_Position C On D.PositionID = C.ID
									Inner Join HM_Employees E On D.EmID = E.EM_ID
									Inner Join ORG_Unit F On C.UnitID = F.ID
									Where C.IsDelete = 0
									And D.IsPrimary = 1
									And E.Status = 1
									And F.StatusID = 1 " + strTemp;
                    }
                    else
                    {
                        // This lists active primary-position employees in units within range,
                        // leaving out anyone that either half of the performer query returns for
                        // units within range.
                        strSql = @"Select distinct J.Name As EName,K.Name As UName,H.Name As PName,'' As SolutionName
										From ORG_Position H
										Inner Join ORG_Position_employee I On H.ID = I.positionId
										Inner Join HM_Employees J On I.EmID = J.EM_ID
										Inner Join ORG_Unit K On H.UnitID = K.ID
										Where  H.IsDelete = 0
										And I.IsPrimary = 1
										And J.Status = 1
										And K.StatusID = 1
										And @@UnitCode
										And J.EM_ID Not In(
											Select E.EM_ID
											From AP_Solution_Performers A
											Inner Join AP_Solutions B On A.Solution_id = B.ID
											Inner Join ORG_Position C On A.Position_id = C.ID
											Inner Join ORG_Position_employee D On A.Position_Id = D.positionId
											Inner Join HM_Employees E On D.EmID = E.EM_ID
											Inner Join ORG_Unit F On C.UnitID = F.ID
											Left Join AP_Solution_NotIncludeEmpList G On G.Solution_id = B.ID And E.EM_ID=G.Employee_id
											Where C.IsDelete = 0
											And D.IsPrimary = 1
											And E.Status = 1
											And F.StatusID = 1
											And G.Employee_id is null
											And @@Code2
										Union
											Select E.EM_ID
											From AP_Solution_Performers A
											Inner Join AP_Solutions B On A.Solution_id = B.ID
											Inner Join ORG_Position_employee D On A.Position_Id = D.EmID
											Inner Join ORG_Position C On D.PositionID = C.ID
											Inner Join HM_Employees E On D.EmID = E.EM_ID
											Inner Join ORG_Unit F On C.UnitID = F.ID
											Where C.IsDelete = 0
											And D.IsPrimary = 1
											And E.Status = 1
											And F.StatusID = 1
											And @@Code2
											)";
                        string[] tArrUnitRanges;
                        switch (intExamType)
                        {
                            case 1:
                                tArrUnitRanges = WebUtils.GetUserPermissionRanges(new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1"));
                                break;
                            default:
                                tArrUnitRanges = WebUtils.GetUserPermissionRanges(new Guid("14f020ee-ee09-4333-81ea-76d3d1507161"));
                                break;
                        }

                        string tStrUnitCode = string.Empty;
                        string tStrUnitCode2 = string.Empty;

                        for (int i = 0; i < tArrUnitRanges.Length; i++)
                        {
                            if (i != 0)
                            {
                                tStrUnitCode = tStrUnitCode + " OR ";
                                tStrUnitCode2 = tStrUnitCode2 + " OR ";
                            }
                            tStrUnitCode = tStrUnitCode + " (K.Code Like '" + tArrUnitRanges[i] + "%')";
                            // @@Code2 appears in both halves of the inner union; Replace
                            // substitutes every occurrence, and both halves use the alias F for
                            // the unit.
                            tStrUnitCode2 = tStrUnitCode2 + " (F.Code Like '" + tArrUnitRanges[i] + "%')";
                        }
                        if (tStrUnitCode != string.Empty)
                        {
                            tStrUnitCode = "(" + tStrUnitCode + ")";
                        }
                        if (tStrUnitCode2 != string.Empty)
                        {
                            tStrUnitCode2 = "(" + tStrUnitCode2 + ")";
                        }
                        strSql = strSql.Replace("@@UnitCode", tStrUnitCode);
                        strSql = strSql.Replace("@@Code2", tStrUnitCode2);
                    }
                    break;
            }

            // The query is sent with an empty parameter array, because every value is already
            // embedded in the SQL text.
            Kingdee.ERP.HRMS.Data.DbUtils.RunSelectCommand(strSql, out dt, new IDbDataParameter[0]);
            return dt;
        }

        #endregion

        #region KDGrid事件

        /// <summary>
        /// DataGrid数据源绑定事件
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid sendgrid = (KDGrid)sender;
            // The whole query is rebuilt and run each time the grid asks for data, using the mode
            // and hidden fields of the current request.
            sendgrid.DataSource = GetDatasource();
        }

        #endregion
    }
}
