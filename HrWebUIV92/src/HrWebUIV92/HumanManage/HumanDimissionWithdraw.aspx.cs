/*
 * Lets a user withdraw the dimission of one employee, whose id arrives in the hdEmpId hidden
 * field. On the first request the page checks the session connection string and runs the CheckDog
 * call. It then stores permitted department code prefixes in ViewState and binds the grid.
 * GetDataSource loads the employee's last record and empties it when the record's department code
 * matches no permitted prefix. The select button only re-binds and warns. The save button re-reads
 * the same data and checks each row by its IsValidStatus. It then saves each row that passes and
 * shows one combined warning or notice.
 */
using Kingdee.ERP.HRMS.Base;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HRBusinessBill;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Human;
using Kingdee.ERP.HRMS.Human.Workflow;
using Kingdee.Web.UI.WebControls;
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 辞职撤消
    /// </summary>
    public class HumanDimissionWithdraw : KDBasePage
    {
        /// <summary>
        /// Rows come from GetDataSource through the GetDataSource event, keyed by the ID column.
        /// </summary>
        protected KDGrid dgItemList;
        protected System.Web.UI.WebControls.TextBox txtReason;

        /// <summary>
        /// Holds the selected employee's Guid as text. Empty means no employee, and GetDataSource
        /// then returns an empty table. Non-Guid text makes new Guid throw.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;

        /// <summary>
        /// Cleared together with hdEmpId after a save that reports no errors.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpList;
        /// <summary>
        /// Comma-separated department code prefixes, computed on the first request only and kept in
        /// ViewState across postbacks. When nothing is stored it returns an empty string, and then
        /// no record passes the range filter in GetDataSource.
        /// </summary>
        protected string RangesCode
        {
            set { ViewState["RangesCode"] = value; }
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return String.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
        }
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        /// <summary>
        /// Set only when hdEmpId is non-empty.
        /// </summary>
        protected int recordCount;
        /// <summary>
        /// The last table built by GetDataSource. lbSelect_Click reads it right after DataBind, so
        /// it depends on DataBind raising the GetDataSource event that assigns it.
        /// </summary>
        protected DataTable dataSource;
        protected System.Web.UI.WebControls.Literal ltscript;


        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //

            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load and the grid and button
            // handlers are attached before the base class raises later events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

            this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.lbSave.Click += new System.EventHandler(this.lbSave_click);
        }
        #endregion


        /// <summary>
        /// Loads the page and does all setup on the first request; postbacks rely on ViewState for
        /// the grid and RangesCode.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //系统资源初始化
            base.PrepareResources(typeof(HumanDimissionWithdraw));


            if (!IsPostBack)
            {
                String sql = "";
                // Without a session connection string an alert script is written and Response.End
                // stops the request, so nothing below runs.
                if (Session.Contents["ConnectionString"] == null)
                {
                    sql = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    Response.Write(sql);
                    Response.End();
                }
                else
                {
                    try
                    {
                        // A failure here throws; the exception goes to RedirectErrorPage and the
                        // load stops before the grid is set up.
                        Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception exp)
                    {
                        //系统授课验证,或TomCat切换失败
                        RedirectErrorPage(this, exp);
                        return;
                    }
                }

                // Headers must be set before DataBind so the first render is localized.
                InitialGrid();
                ltscript.Text = "";

                //设置权限
                String sGuid = "9104EDCE-15E6-4CDE-A9A4-7CBFEB4789BC";
                // The permission code list is looked up by a fixed Guid. It is stored through the
                // RangesCode setter so later postbacks can filter without recomputing it.
                RangesCode = Kingdee.ERP.HRMS.WebUI.WebUtils.GetPermissionCodeString(new Guid(sGuid));
                dgItemList.ShowKDGridFooter = false;

                //绑定页面 
                dgItemList.MaxReturn = 1000;
                // MaxReturn and PageSize are both 1000, so the result fits on one page.
                dgItemList.PageSize = 1000;

                // Raises GetDataSource; while hdEmpId is empty this binds an empty table.
                dgItemList.DataBind();
            }
        }

        #region 网格初始化
        /// <summary>
        /// Column 0 gets no header. Indexes 1 to 12 must match the column order of dgItemList, or
        /// headers land on the wrong columns.
        /// </summary>
        private void InitialGrid()
        {
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("状态", "009019031893");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("职员代码", "009019028741");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("姓名", "009019027988");
            dgItemList.Columns[4].HeaderText = HRResource.GetResource("组织单元", "009019027990");
            dgItemList.Columns[5].HeaderText = HRResource.GetResource("职位", "009019027989");
            dgItemList.Columns[6].HeaderText = HRResource.GetResource("职称", "009019028216");
            dgItemList.Columns[7].HeaderText = HRResource.GetResource("入司日期", "009019029169");
            dgItemList.Columns[8].HeaderText = HRResource.GetResource("入职日期", "009019031877");
            dgItemList.Columns[9].HeaderText = HRResource.GetResource("辞职类别", "009019031883");
            dgItemList.Columns[10].HeaderText = HRResource.GetResource("辞职日期", "009019031881");
            dgItemList.Columns[11].HeaderText = HRResource.GetResource("辞职原因", "009019031882");
            dgItemList.Columns[12].HeaderText = HRResource.GetResource("辞职后管理部门", "009019031886");
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// Supplies the grid on every DataBind and sets ID as the key field so rows map to record
        /// ids.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            ((KDGrid)sender).DataSource = GetDataSource();
            ((KDGrid)sender).DataKeyField = "ID";
        }
        /// <summary>
        /// Builds the table for the grid and the save. With no employee id it returns a new empty
        /// table.
        /// </summary>
        private DataTable GetDataSource()
        {
            DataTable dtEmp = new DataTable();
            if (hdEmpId.Value != String.Empty)
            {
                DimissionWithdraw withdraw = new DimissionWithdraw();
                string sEmpId = hdEmpId.Value;
                // Only row 0 is checked against the permission range, but an out-of-range result
                // clears every row.
                dtEmp = withdraw.GetEmpLastRecord(new Guid(sEmpId));
                //辞职前部门不在权限范围内的职员，不予列出和撤消
                if (dtEmp.Rows.Count > 0)
                {
                    // The department code comes from the Dimission object loaded by row 0's ID,
                    // not from a column of the table.
                    string sDeptCode = OrganizationalUnit.GetCode(new Dimission(new Guid(dtEmp.Rows[0]["ID"].ToString())).DepartmentID);
                    bool isInRange = false;
                    // Prefix match. For example, with RangesCode "01,0203" the code "020301"
                    // matches "0203" and is kept, while "0301" matches nothing and is cleared.
                    // Empty entries, such as after a trailing comma, are skipped.
                    foreach (string sCode in RangesCode.Split(','))
                    {
                        if (sCode != String.Empty && sDeptCode.StartsWith(sCode))
                        {
                            isInRange = true;
                        }
                    }
                    if (!isInRange)
                    {
                        dtEmp.Rows.Clear();
                    }
                }
                recordCount = dtEmp.Rows.Count;
            }
            // Cached so lbSelect_Click can inspect the rows after DataBind.
            dataSource = dtEmp;
            return dtEmp;

        }
        #endregion

        #region 撤消判断
        /// <summary>
        /// Only re-binds and validates. It shows a warning when there is no record or the employee
        /// is in another workflow, and shows nothing when both checks pass.
        /// </summary>
        private void lbSelect_Click(object sender, EventArgs e)
        {
            dgItemList.DataBind();
            if (dataSource.Rows.Count == 0)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", "", HRResource.GetResource("职员不处于离职状态！", "009019031905"),
                    HRResource.GetResource("该职员不处于离职状态，不予撤消！", "009019031902")));
                return;
            }
            string errMess = GetInOtherFlow();

            // Both tests check for a non-empty message; GetInOtherFlow returns "" when nothing was
            // found.
            if (errMess != String.Empty && errMess.Length != 0)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", "", HRResource.GetResource("该职员处在其它业务流程中！", "009019031921"),
                      errMess));
                return;
            }

        }

        /// <summary>
        /// 原职员处在其他流程检查检查
        /// </summary>
        private string GetInOtherFlow()
        {
            // Returns "" when hdEmpId is empty or no other workflow rows exist. Otherwise it names
            // the employee from row 0 and lists every row's flow name, each followed by a space.
            // For example, types "4" and "8" give two names with a trailing space. An unknown type
            // contributes only the space.
            string errMessage = "";
            if (hdEmpId.Value != String.Empty)
            {
                string sEmpId = hdEmpId.Value;
                bool isError = false;//false=没有处在其他流程，true=处在其他流程
                DimissionWithdraw withdraw = new DimissionWithdraw();
                DataTable dt = withdraw.GetOtherStatusOfWorkflowByEmpId(new Guid(sEmpId));
                string yName = "";//职员名称
                int flowCount = dt.Rows.Count;//当前流程数目
                string sFlowName = "";//流程名称
                if (flowCount > 0)
                {
                    yName = dt.Rows[0]["EmployeeName"].ToString();
                    string sType = "";//当前流程类型
                    for (int i = 0; i < flowCount; i++)
                    {
                        sType = dt.Rows[i]["Type"].ToString();
                        sFlowName = sFlowName + GetOtherFlowName(sType) + " ";
                    }
                    isError = true;
                }
                if (isError)
                {
                    errMessage = string.Format(HRResource.GetResource("职员[{0}]处在离职以外的业务流程[{1}]中！", "009019031878"), yName, sFlowName);
                }

            }
            return errMessage;

        }
        /// <summary>
        /// Maps the type codes "1" to "10" to localized flow names. Any other value, including
        /// empty, gives "".
        /// </summary>
        private string GetOtherFlowName(string sType)
        {
            string sResult = "";
            switch (sType)
            {
                case "1":
                    sResult = HRResource.GetResource("辞职", "009019031884");
                    break;
                case "2":
                    sResult = HRResource.GetResource("辞退", "009019031895");
                    break;
                case "3":
                    sResult = HRResource.GetResource("在职转不在职", "009019031896");
                    break;
                case "4":
                    sResult = HRResource.GetResource("异动", "009019031897");
                    break;
                case "5":
                    sResult = HRResource.GetResource("离退休", "009019031898");
                    break;
                case "6":
                    sResult = HRResource.GetResource("借调调回", "009019031899");
                    break;
                case "7":
                    sResult = HRResource.GetResource("借调调出", "009019031900");
                    break;
                case "8"://职级变动
                    sResult = HRResource.GetResource("职级变动", "009019031901");
                    break;
                case "9":
                    sResult = HRResource.GetResource("不在职转在职", "009019031926");
                    break;
                case "10":
                    sResult = HRResource.GetResource("返聘", "009019031927");
                    break;
                default:
                    sResult = "";
                    break;
            }
            return sResult;
        }
        #endregion

        #region 保存
        /// <summary>
        ///保存按钮事件 
        /// </summary>
        private void lbSave_click(object sender, System.EventArgs e)
        {
            //获取数据源
            DataTable dt = GetDataSource();

            //没有可撤消的数据
            if (dt.Rows.Count <= 0)
            {
                // Same warning as lbSelect_Click, shown when the filtered data has no rows,
                // including when hdEmpId is empty.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", "", HRResource.GetResource("职员不处于离职状态！", "009019031905"),
                    HRResource.GetResource("该职员不处于离职状态，不予撤消！", "009019031902")));
                return;

            }           
            // The three accumulators gather output across rows: sovalue gets each failed row's
            // short note, sovalue1 its detail and any save exception text, and svalue the success
            // lines. notValue and errMessage are reused per row.
            string sovalue = "";	//剩余错误值
            string sovalue1 = "";	//剩余错误值
            string svalue = "";		//成功信息   
            string errMessage = "";	//错误信息
            string notValue = "";	//错误值
            //撤消
            int validStatus;
            Guid gDimId;
            string reason = txtReason.Text;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A value that is not an integer throws here, outside the try block. Rows whose
                // value is neither 0 nor 1 skip both checks and go straight to saving.
                validStatus = int.Parse(dt.Rows[i]["IsValidStatus"].ToString());
                gDimId = new Guid(dt.Rows[i]["ID"].ToString());
                bool isValidate = true;
                if (validStatus == 0)
                {
                    isValidate = WithdrawCheckUnEfficent(gDimId, ref notValue, ref errMessage);
                }
                if (validStatus == 1)
                {
                    isValidate = WithdrawCheckEfficent(gDimId, ref notValue, ref errMessage);
                }
                if (!isValidate)//撤消失败
                {
                    // Every false return from both check methods assigns both ref strings first,
                    // so these hold this row's values and not a previous row's.
                    sovalue = sovalue + notValue;
                    sovalue1 = sovalue1 + errMessage;
                }
                else//已经通过合法性检查，开始撤消
                {
                    //撤消合法，记录主表记录――辞职撤消记录
                    DimissionWithdraw withdraw = new DimissionWithdraw(gDimId, validStatus, reason);

                    //事务
                    try
                    {
                        // If the save throws, only the message is kept and the loop moves on to
                        // the next row, so earlier successes still appear in svalue.
                        withdraw.SaveWithTrans();

                        Employee employee = new Employee();
                        // The account is looked up by the row's EM_ID and shown in the success
                        // line.
                        string resultAccount =
                        employee.getAccountByEmid(new Guid(dt.Rows[i]["EM_ID"].ToString()));//得到撤消的职员数据库的用户名
                        svalue = svalue
                              + string.Format(HRResource.GetResource("职员[{0}]（组织单元[{1}]， 职位[{2}]，用户名[{3}]）辞职撤消成功！", "009019031923"),
                              dt.Rows[i]["EmployeeName"].ToString(),
                              dt.Rows[i]["DeptName"].ToString(),
                              dt.Rows[i]["PositionName"].ToString(),
                              resultAccount);
                    }
                    catch (Exception hException)
                    {
                        sovalue1 = sovalue1 + hException.Message;
                    }

                }
            }
            // If any row failed, the warning uses the notes as its title and the errors followed
            // by the successes as its text. It returns before re-binding, so the grid, reason and
            // hidden fields stay as they were.
            if (sovalue1 != string.Empty && sovalue1.Length != 0)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", "", sovalue,
                    sovalue1 + svalue));
                return;
            }
            else
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("notice", "", HRResource.GetResource("辞职撤消成功！", "009019031880"), svalue));
            }

            // Re-binds while hdEmpId still holds the employee, so the grid shows the record
            // reloaded after the save. The inputs are cleared only afterwards.
            dgItemList.DataBind();
            this.txtReason.Text = "";
            hdEmpId.Value = "";
            hdEmpList.Value = "";
        }
        #endregion

        #region 处理方法
        /// <summary>
        /// 离职无效合法性检查
        /// </summary>
        private bool WithdrawCheckUnEfficent(Guid id, ref string sNote, ref string errMessage)
        {
            // GetInOtherFlow reads hdEmpId, not the id parameter, so this check is about the
            // page's selected employee.
            errMessage = GetInOtherFlow();
            if (errMessage != String.Empty && errMessage.Length != 0)
            {
                sNote = HRResource.GetResource("撤消失败，该职员处在其它业务流程中！", "009019031906");
                return false;
            }

            Dimission withDraw = new Dimission(id);
            DateTime dNow = DateTime.Now;

            // When IsLost returns false, a dimission date of today or earlier fails. For example,
            // yesterday gives Compare ≤ 0 and rejects, while tomorrow falls through to
            // ValidateOtherFlow.
            if (!Dimission.IsLost(withDraw.EM_ID, withDraw.PositionID, withDraw.DimissionDate))
            {
                DateTime effectDate = withDraw.DimissionDate;
                if (DateTime.Compare(effectDate.Date, DateTime.Now.Date) <= 0)
                {
                    sNote = HRResource.GetResource("撤消失败！", "009019031922");
                    errMessage = String.Format(HRResource.GetResource("职员离职记录生效日期:[{0}]为当天或以前某时间,且处于生效流程中，不允许撤消", "009019031907"), withDraw.DimissionDate.ToLongDateString());
                    return false;
                }
            }
            // Operations recorded after the dimission date also block the withdrawal.
            return ValidateOtherFlow(withDraw.EM_ID, withDraw.DimissionDate, ref sNote, ref errMessage);

        }

        /// <summary>
        /// 离职生效合法性检查
        /// </summary>
        private bool WithdrawCheckEfficent(Guid id, ref string sNote, ref string errMessage)
        {
            // Runs four checks in order and returns at the first failure: other workflows, later
            // operations, the position and department from before the dimission, then position
            // capacity.
            Dimission withDraw = new Dimission(id);

            string setNumber = "";

            Guid empId = withDraw.EM_ID;
            //1.原职员处在其它业务流程中检查
            errMessage = GetInOtherFlow();
            if (errMessage != String.Empty && errMessage.Length != 0)
            {
                sNote = HRResource.GetResource("撤消失败，该职员处在其它业务流程中！", "009019031906");
                return false;
            }
            //2.离职后职员发生其他业务流程检查 
            if (!ValidateOtherFlow(empId, withDraw.DimissionDate
                , ref sNote, ref errMessage))
            {
                return false;
            }
            //3.离职后职位，组织单元存在性检查 
            DimissionWithdraw dmWithudraw = new DimissionWithdraw();
            // No row here means the position does not belong to the department.
            DataTable dt = dmWithudraw.getPositionInUnitInfo(withDraw.PositionID, withDraw.DepartmentID);

            if (dt.Rows.Count > 0)
            {
                // Lowercased so "False" and "false" both pass. Any other text, including empty,
                // counts as deleted.
                string sIsDelete = dt.Rows[0]["IsDelete"].ToString().ToLower();
                string sStatus = dt.Rows[0]["StatusID"].ToString();//是否生效
                if (sIsDelete != "false")
                {
                    sNote = HRResource.GetResource("撤消失败，职位不存在!", "009019031911");
                    errMessage = String.Format(HRResource.GetResource("离职前职位：[{0}]不存在", "009019031912"), withDraw.PositionName);
                    return false;
                }
                // Any StatusID other than "1" is reported as the department not existing.
                if (sStatus != "1")
                {
                    sNote = HRResource.GetResource("撤消失败，组织单元不存在！", "009019031913");
                    errMessage = String.Format(HRResource.GetResource("离职前组织单元：[{0}]不存在", "009019031914"), withDraw.DeptName);
                    return false;
                }

            }
            else
            {
                sNote = HRResource.GetResource("撤消失败，离职前的职位不属于离职前组织单元!", "009019031915");
                errMessage = string.Format(HRResource.GetResource("离职前的职位：[{0}]不属于离职前组织单元[{1}]，不能撤消!", "009019031916"), withDraw.PositionName, withDraw.DeptName);
                return false;
            }

            //4 检查离职后职位容量
            dt.Clear();

            // setNumber stays "" when no setting row exists for this position, employee and date.
            DataTable setDt = Position.getPosUnitSettingByempId(withDraw.PositionID, withDraw.EM_ID, withDraw.DimissionDate);
            if (setDt.Rows.Count > 0)
            {
                setNumber = setDt.Rows[0]["IsInludedInPositionSetting"].ToString();
            }

            // A non-empty result from IsEnableToAddEmp is the capacity error and becomes the row's
            // detail message.
            errMessage = Position.IsEnableToAddEmp(withDraw.PositionID, "", "", setNumber);
            if (errMessage != String.Empty && errMessage.Length != 0)
            {
                sNote = HRResource.GetResource("撤消失败，职位超编！", "009019031917");
                //人事调动后职位容量可能会小于该职位超编人数，所以此时需要做容量判断
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails when GetEmpOperationAfterTime returns any row. The employee name is taken from row
        /// 0, and each operation is listed on its own line as bracketed flow name, label and
        /// approve date, which the user must undo first.
        /// </summary>
        private bool ValidateOtherFlow(Guid EM_ID, DateTime dApproveDate, ref string sNote, ref string errMessage)
        {
            DimissionWithdraw dmWithudraw = new DimissionWithdraw();
            DataTable dt = dmWithudraw.GetEmpOperationAfterTime(EM_ID, dApproveDate);
            if (dt.Rows.Count > 0)
            {
                string yName = dt.Rows[0]["EmployeeName"].ToString();
                string sType = "";//流程类型
                string sDate = "";//离职后流程生效日期
                string sFlowName = "";//流程名称
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sType = dt.Rows[i]["Type"].ToString();
                    sDate = dt.Rows[i]["ApproveDate"].ToString();
                    sFlowName = sFlowName + "[" + GetOtherFlowName(sType) + "],";
                    sFlowName = sFlowName + "[" + HRResource.GetResource("生效日期：", "009019031908")
                        + "]：" + sDate + "\n";
                }
                sNote = HRResource.GetResource("撤消失败，离职后发生了其他业务！", "009019031909");
                errMessage = String.Format(HRResource.GetResource("离职后该职员[{0}]发生以下其他业务，须依次撤消:", "009019031910"), yName);
                errMessage += "\n" + sFlowName + HRResource.GetResource("再次撤消该业务！", "009019031924");
                return false;
            }
            return true;
        }
        #endregion



    }
}
