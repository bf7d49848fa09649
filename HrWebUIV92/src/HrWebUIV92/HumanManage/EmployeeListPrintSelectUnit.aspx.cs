/*
 * Lets a user pick an organisational unit for one employee, shows that unit's headcount for this
 * month and last month with the change and growth rate, and saves the choice. On first load,
 * Page_Load reads the employee from the query string, works out which unit codes the user may use,
 * and calls SetPageValue for a default unit. SetPageValue either recalculates the figures through
 * a stored procedure or reads figures already saved in HR_pubTmpDataStore. Postbacks from the
 * three link buttons re-check the chosen code against the range list kept in ViewState. Saving
 * upserts key/value rows inside a transaction, then emits script that returns the unit code to the
 * opener.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using System.EnterpriseServices;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// EmployeeListPrintSelectUnit 的摘要说明。
    /// </summary>
    public class EmployeeListPrintSelectUnit : KDBasePage
    {
        /// 雇员与部门关系表,选择部门算出值后先放入临时表中,当用户点击保存按钮后统一保存
        /// 否则不保存

        //常量
        protected const string EUR = "EmUnitRelation";
        /// <summary>
        /// FType value that marks the four statistic rows stored per unit, keyed by unit ID in
        /// FSourceID.
        /// </summary>
        protected const string UNITINDEX = "UnitIndex";
        /// <summary>
        /// FName of the employee-to-unit row; its FValue holds the unit ID.
        /// </summary>
        protected const string UNITIDNAME = "UnitID";

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_recalculation_1;
        /// <summary>
        /// The hidden fields carry the selected unit's code and ID across postbacks. The handlers
        /// and the save path read the unit from here, not from the text boxes.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitID;
        protected System.Web.UI.WebControls.TextBox UnitName;
        /// <summary>
        /// These four boxes hold the displayed statistics. Saving stores their trimmed Text as it
        /// is, so whatever they contain at postback is what gets persisted.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtLastMonthTotal;
        protected System.Web.UI.WebControls.TextBox txtThisMonthTotal;
        protected System.Web.UI.WebControls.TextBox txtAddRate;
        protected System.Web.UI.WebControls.TextBox txtRate;
        protected System.Web.UI.WebControls.TextBox EmpolyeeName;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbAction;
        protected System.Web.UI.WebControls.LinkButton lbRefreshData;
        protected System.Web.UI.WebControls.LinkButton lbSelectDept;

        /// <summary>
        /// The user's permitted unit codes as a comma-joined string, kept in ViewState so postback
        /// handlers can check permission without querying again. It reads as empty when never set.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set { ViewState["RangesCode"] = value; }
        }
        /// <summary>
        /// The employee ID from the query string, kept across postbacks; it is empty until the
        /// first load sets it.
        /// </summary>
        protected string EmID
        {
            get
            {
                if (ViewState["EmID"] == null)
                {
                    return string.Empty;
                }
                return ViewState["EmID"].ToString();
            }
            set { ViewState["EmID"] = value; }
        }
        protected string EmplyName
        {
            get
            {
                if (ViewState["EmplyName"] == null)
                {
                    return string.Empty;
                }
                return ViewState["EmplyName"].ToString();
            }
            set { ViewState["EmplyName"] = value; }
        }
        /// <summary>
        /// Records which page opened this one. GetMenuName uses it to choose the menu whose
        /// permission ranges apply.
        /// </summary>
        protected string ActionFrom
        {
            get
            {
                if (ViewState["ActionFrom"] == null)
                {
                    return string.Empty;
                }
                return ViewState["ActionFrom"].ToString();
            }
            set { ViewState["ActionFrom"] = value; }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that Load and the click handlers are
        /// wired before the page raises those events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbAction.Click += new EventHandler(lbAction_Click);
            this.lbRefreshData.Click += new EventHandler(lbRefreshData_Click);
            this.lbSelectDept.Click += new EventHandler(lbSelectDept_Click);

            imgOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            btn_recalculation_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("重算", "009019031668");
        }
        #endregion

        /// Page_Load 进入该用户控件页面后检查参数,获取部门权限
        /// 通常情况下,在换乘企业窗口选择在职人员时进入该页面,此时应提供一
        /// 个默认的部门代码.系统计算该默认部门的相关统计数值
        private void Page_Load(object sender, System.EventArgs e)
        {
            //国际化
            PrepareResources(typeof(EmployeeListPrintSelectUnit), true);

            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                // The page cannot work without an employee; a missing emid aborts the first
                // request with an exception.
                if (Request["emid"] == null)
                {
                    throw new Exception("emid is empty!");
                }
                EmID = Request["emid"].ToString();
                // The employee ID must parse as a Guid, or GetEmpName throws.
                EmplyName = GetEmpName(EmID);

                if (Request["ActionFrom"] != null)
                {
                    ActionFrom = Request["actionfrom"];
                }

                //取得管理范围
                string userName = WebUtils.GetCurrentUserName();
                string[] strAry;
                // The name "administrator", in any letter case, skips the permission lookup and
                // gets a single fixed range code.
                if (userName.ToLower() == "administrator")
                {
                    strAry = new string[] { "KD01" };
                }
                else
                {
                    string menuName = GetMenuName();
                    strAry = WebUtils.GetUserPermissionRanges(new Guid(menuName));
                }

                #region 填写默认值

                // Must run before RangesCode is stored, but it takes the array directly, so the
                // order between the two blocks does not affect it.
                SetPageValueByDefaultUnit(strAry);
                #endregion
                #region 存储到ViewState
                string permissionRangesCode = string.Empty;
                // Joins the codes with commas, for example {"A1","B2"} becomes "A1,B2".
                // IsUnitInRanges splits them again on every postback.
                foreach (string rangeCode in strAry)
                {
                    if (permissionRangesCode != string.Empty)
                        permissionRangesCode += ",";
                    permissionRangesCode += rangeCode;
                }
                RangesCode = permissionRangesCode;
                #endregion

            }
            //显示雇员名
            EmpolyeeName.Text = EmplyName;

        }
        private string GetEmpName(string emid)
        {
            string result = "";
            result = Employee.GetNameByEmployeeID(new Guid(emid));

            return result;
        }
        /// <summary>
        /// Returns the menu GUID string whose permission ranges the user gets. Only "employeeprint"
        /// (case and surrounding spaces ignored) selects the first; any other value, including an
        /// empty ActionFrom, selects the second.
        /// </summary>
        private string GetMenuName()
        {
            string result = "";

            string action = ActionFrom.ToLower().Trim();
            if (action == "employeeprint")
            { result = "8E786925-EC61-46ED-A4E4-532394E9C558"; }    //职员资料打印菜单号
            else
            {
                result = "D6388136-CC5E-43D9-B5A2-393FF0D2D10C";    //职员资料导入菜单号
            }

            return result;
        }

        /// 根据单位代码,查询单位记录表,将现存的值放入TEXT
        private void SetPageValue(string unitCode)
        {
            if (unitCode.Length < 0)
            {
                throw new Exception("SetPageValue() Error：unitCode is empty!");
            }

            //根据单位代码取该单位ID,ID用于查询记录表
            string unitid = "";
            string unitname = "";
            // Throws if the code matches no unit, so nothing below runs for an unknown code.
            GetUnitIdNameByUnitCode(unitCode, out unitid, out unitname);
            hdUnitID.Value = unitid;
            UnitName.Text = unitname;
            hdUnitCode.Value = unitCode;

            string rate = "";
            string thismonthtotal = "";
            string lastmonthtotal = "";
            string addrate = "";

            /// 先判断该职员下是否保存过部门关系('UnitID'),再判断该部门是否保存过
            /// 统计结果('UnitIndex'),任一没有则重新计算,否则取出已保存的记录显示

            if (!IsExitsEmIDRecord(EmID) || !IsExitsUnitIDRecord(unitid))
            {
                GetRefreshUnitData(unitCode, out rate, out thismonthtotal, out lastmonthtotal, out addrate);
            }
            else
            {
                GetUnitRecordValue(unitid, UNITINDEX, out rate, out thismonthtotal, out lastmonthtotal, out addrate);
            }
            txtLastMonthTotal.Text = lastmonthtotal;
            txtThisMonthTotal.Text = thismonthtotal;
            txtAddRate.Text = addrate;
            txtRate.Text = rate;
        }
        /// <summary>
        /// Looks up the unit by its exact code and takes the first matching row. Both out values
        /// are set only on a hit; no match throws.
        /// </summary>
        private void GetUnitIdNameByUnitCode(string unitCode, out string uintid, out string unitname)
        {

            uintid = "";
            unitname = "";

            DataTable dt = new DataTable();
            string sql = "Select [ID],[Name] From Org_Unit Where Code=?";
            IDbDataParameter[] param ={
									   DbUtils.MakeNVarCharInParam("Code",unitCode,200)
								   };
            DbUtils.RunSelectCommand(sql, out dt, param);
            if (dt.Rows.Count > 0)
            {
                uintid = dt.Rows[0]["ID"].ToString();
                unitname = dt.Rows[0]["Name"].ToString();
            }
            else
            {
                throw new Exception("Error!Can not find the unit by unitcode:" + unitCode + "!");
            }
        }

        /// <summary>
        /// Reads every row for this source and type, then maps each row's FName (lowercased and
        /// trimmed) to an output. Unknown names are ignored, and any of the four names that is
        /// absent stays as an empty string.
        /// </summary>
        private void GetUnitRecordValue(string uintid, string ftype, out string rate, out string thismonthtotal,
            out string lastmonthtotal, out string addrate)
        {

            rate = "";
            thismonthtotal = "";
            lastmonthtotal = "";
            addrate = "";

            DataTable dt = new DataTable();
            string sql = "select * from HR_pubTmpDataStore where FSourceID=? and FType=?";
            IDbDataParameter[] param ={
									   DbUtils.MakeNVarCharInParam("FSourceID",uintid,40),
									   DbUtils.MakeNVarCharInParam("FType",ftype,64)
								   };
            DbUtils.RunSelectCommand(sql, out dt, param);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string fname = dr["FName"].ToString().ToLower().Trim();
                    string fvalue = DbUtils.GetStringValue(dr["FValue"]).Trim();
                    switch (fname)
                    {
                        case "addrate":
                            addrate = fvalue;
                            break;
                        case "lastmonthtotal":
                            lastmonthtotal = fvalue;
                            break;
                        case "rate":
                            rate = fvalue;
                            break;
                        case "thismonthtotal":
                            thismonthtotal = fvalue;
                            break;
                    }
                }
            }
        }
        private void SetPageValueByDefaultUnit(string[] ranges)
        {
            //根据权限检查
            string defaultDeptCode = GetDefaultDeptCode(ranges);
            SetPageValue(defaultDeptCode);
        }
        /// <summary>
        /// With one range, returns it as is. With several, it prefers the current user's own unit
        /// code when that code matches a range exactly, ignoring case and outer spaces; otherwise
        /// it returns the first range. With no ranges it throws.
        /// </summary>
        private string GetDefaultDeptCode(string[] ranges)
        {
            //如果在职员管理权限内有该调用人自己的部门,那么首先选择它,
            //如果没有有权限的部门可用,抛出错误退出系统
            string retDeptCode = "";

            if (ranges.Length < 1)
            {
                throw new Exception("Error:no permission code!");
            }
            if (ranges.Length == 1)
            { retDeptCode = ranges[0]; }

            if (ranges.Length > 1)
            {
                // Only reached with two or more ranges, so the single-range and administrator
                // paths never read the current employee's unit.
                string ownDeptCode = GetUserOwerDeptCode();
                bool foundOwnDept = false;
                foreach (string ss in ranges)
                {
                    if (ss.ToLower().Trim() == ownDeptCode.ToLower().Trim())
                    {
                        // Returns the user's own code in its stored form, not the range entry it
                        // matched. For example, own code "B2" matches range " b2" and "B2" is
                        // returned.
                        retDeptCode = ownDeptCode;
                        foundOwnDept = true;
                        break;
                    }
                }
                if (foundOwnDept == false)
                {
                    retDeptCode = ranges[0];
                }
            }

            return retDeptCode;
        }
        private string GetUserOwerDeptCode()
        {
            return WebUtils.CurrentEmployee.OrganizationalUnit.Code;
        }

        /// <summary>
        /// Counts heads for the current and previous month and derives the outputs. With 4 last
        /// month and 5 this month: thismonthtotal 5, lastmonthtotal 4, addrate 1, and rate 0.25
        /// rounded to three places, shown as 25.
        /// </summary>
        private void GetRefreshUnitData(string unitCode, out string rate_, out string thismonthtotal_,
            out string lastmonthtotal_, out string addrate_)
        {

            if (unitCode.Length < 0)
            {
                throw new Exception("GetRefreshUnitData() Error:unitCode is emptye!");
            }

            string year_, month_;
            string lastyear_, lastmonth_;
            year_ = System.DateTime.Now.Year.ToString();
            month_ = System.DateTime.Now.Month.ToString();
            // AddMonths handles the wrap, so January gives 12. The year is adjusted separately
            // below.
            lastmonth_ = System.DateTime.Now.AddMonths(-1).Month.ToString();

            lastyear_ = year_;
            // In January the previous month belongs to the prior year, so lastyear_ is the current
            // year minus one.
            if (month_ == "1")
            {
                lastyear_ = int.Parse(year_) - 1 + "";
            }
            int thismonths = GetMonthTotal(unitCode, year_, month_);
            int lastmonths = GetMonthTotal(unitCode, lastyear_, lastmonth_);
            float ff = 0.0f;
            double rate_d = 0.0;
            if (lastmonths != 0)
            {
                // The cast to float makes this floating-point division. Integer division would
                // turn any change smaller than the base into 0.
                ff = ((float)thismonths - lastmonths) / lastmonths;  //小数格式

                rate_d = Math.Round(ff, 3);
            }
            else
            {
                // When there was no headcount last month, the growth rate is fixed at 1, which
                // shows as 100, whatever this month's count is.
                rate_d = 1;
            }
            string rate = GenRateString(rate_d);   //转换成百分比格式

            // This is a plain headcount difference, despite the name, and can be negative.
            int addratenum = thismonths - lastmonths;
            string adderrate = addratenum.ToString();

            rate_ = rate;
            thismonthtotal_ = thismonths.ToString();
            lastmonthtotal_ = lastmonths.ToString();
            addrate_ = adderrate;

        }
        /// <summary>
        /// Accepts any numeric object, converts it to float, and multiplies by 100 to give a
        /// percentage number as text. No percent sign is added.
        /// </summary>
        private string GenRateString(object rateNum)
        {
            float tmp;
            if (!(rateNum is float))
            {
                tmp = Convert.ToSingle(rateNum);
            }
            else
            {
                tmp = (float)rateNum;
            }
            string rateStr = Convert.ToString(tmp * 100);

            return rateStr;
        }
        /// <summary>
        /// Passes the unit code, year and month as strings to the stored procedure; the month is
        /// not zero-padded, so March is "3". It reads FHeadCount from the first result row, which
        /// must hold an int for the cast to succeed, and returns 0 when no row comes back.
        /// </summary>
        private int GetMonthTotal(string deptCode, string year_, string month_)
        {
            OleDbParameter[] parameters = new OleDbParameter[3];
            parameters[0] = new OleDbParameter();
            parameters[0].ParameterName = "@UnitCode";
            parameters[0].DbType = DbType.String;
            parameters[0].Size = 50;
            parameters[0].Value = deptCode;

            parameters[1] = new OleDbParameter();
            parameters[1].ParameterName = "@Year";
            parameters[1].DbType = DbType.String;
            parameters[1].Size = 4;
            parameters[1].Value = year_;

            parameters[2] = new OleDbParameter();
            parameters[2].ParameterName = "@Month";
            parameters[2].DbType = DbType.String;
            parameters[2].Size = 2;
            parameters[2].Value = month_;

            DataTable dt = new DataTable();

            int headCount = 0;
            string procedureName = "HR_P_HM_CountEmployeeOfMonth";
            DbUtils.RunStoredProcedure(procedureName, out dt, parameters);
            if (dt.Rows.Count > 0)
            {
                headCount = (int)(dt.Rows[0]["FHeadCount"]);
            }
            else
            {
                headCount = 0;
            }

            return headCount;
        }

        //检查职员是否已经保存部门ID
        private bool IsExitsEmIDRecord(string emid)
        {
            //查询指定职员是否已经保存了某一部门的结果,如果保存过,返回true ;如果没有返回false
            string sql = "select count(*) as total from HR_pubTmpDataStore where FSourceID=?";
            // Only the employee ID is a parameter; the FType and FName filters are the class
            // constants placed into the SQL text.
            sql += " and FType='" + EUR + "'";
            sql += " and fname='" + UNITIDNAME + "'";

            IDbDataParameter[] param ={
									   DbUtils.MakeNVarCharInParam("FSourceID",emid,40)
								   };
            object recordCount = DbUtils.RunScalarCommand(sql, param);
            bool exists = false;
            if (DbUtils.GetInt32Value(recordCount) > 0)
            {
                exists = true;
            }
            return exists;
        }
        //检查部门是否已经保存过计算结果
        private bool IsExitsUnitIDRecord(string unitid)
        {
            string sql = "select count(*) as total from HR_pubTmpDataStore where FSourceID=?";
            sql += " and FType='" + UNITINDEX + "'";

            IDbDataParameter[] param ={
									   DbUtils.MakeNVarCharInParam("FSourceID",unitid,40)
								   };
            object recordCount = DbUtils.RunScalarCommand(sql, param);
            bool exists = false;
            if (DbUtils.GetInt32Value(recordCount) > 0)
            {
                exists = true;
            }

            return exists;
        }
        /// <summary>
        /// Exact match on all three key columns. SaveValueToTempDB uses it to choose between update
        /// and insert.
        /// </summary>
        private bool IsExitsRecord(string fsourceid, string fname, string ftype)
        {
            string sql = "select count(*) as total from HR_pubTmpDataStore where FSourceID=? and FName=? and FType=?";
            IDbDataParameter[] param ={
									   DbUtils.MakeNVarCharInParam("FSourceID",fsourceid,40),
									   DbUtils.MakeNVarCharInParam("FName",fname,255),
									   DbUtils.MakeNVarCharInParam("FType",ftype,64)
								   };
            object recordCount = DbUtils.RunScalarCommand(sql, param);
            bool exists = false;
            if (DbUtils.GetInt32Value(recordCount) > 0)
            {
                exists = true;
            }
            return exists;
        }
        /// <summary>
        /// Writes the employee's single relation row pointing at unitid, then one row for each
        /// statistic. A statistic whose text is empty is skipped, so any value saved earlier for
        /// that name stays unchanged.
        /// </summary>
        private void SaveEditRusultToDB(string emid, string unitid, string rate, string thismonthtotal, string lastmonthtotal, string addrate)
        {
            if (emid.Length < 0 || unitid.Length < 0)
            {
                throw new Exception("SaveEditRusultToDB() Error:emid or unitid is empty!");
            }

            //保存人员与部门的关系记录
            SaveValueToTempDB(Guid.NewGuid(), emid, UNITIDNAME, unitid, EUR);

            //保存部门的统计信息
            if (rate.Length > 0)
                SaveValueToTempDB(Guid.NewGuid(), unitid, "rate", rate, UNITINDEX);
            if (thismonthtotal.Length > 0)
                SaveValueToTempDB(Guid.NewGuid(), unitid, "thismonthtotal", thismonthtotal, UNITINDEX);
            if (lastmonthtotal.Length > 0)
                SaveValueToTempDB(Guid.NewGuid(), unitid, "lastmonthtotal", lastmonthtotal, UNITINDEX);
            if (addrate.Length > 0)
                SaveValueToTempDB(Guid.NewGuid(), unitid, "addrate", addrate, UNITINDEX);
        }
        /// <summary>
        /// Upserts by (FSourceID, FName, FType). fid is used only when inserting, so an existing
        /// row keeps its original FID and the new Guid is discarded.
        /// </summary>
        private void SaveValueToTempDB(Guid fid, string fsourceid, string fname, string fvalue, string ftype)
        {
            if (IsExitsRecord(fsourceid, fname, ftype))
            {
                string sql = "update HR_pubTmpDataStore set FValue=? where FSourceID=? and FName=? and FType=?";

                IDbDataParameter[] param ={
                                              DbUtils.MakeNVarCharInParam("FValue",fvalue,255),
                                              DbUtils.MakeNVarCharInParam("FSourceID",fsourceid,40),
                                              DbUtils.MakeNVarCharInParam("FName",fname,255),
                                              DbUtils.MakeNVarCharInParam("FType",ftype,64)
                                          };
                DbUtils.RunCommand(sql, param);
            }
            else
            {
                string sql = "insert into HR_pubTmpDataStore (FID,FSourceID,FName,FValue,FType) values(?,?,?,?,?)";

                IDbDataParameter[] param ={
											  DbUtils.MakeGuidInParam("FID",fid),
											  DbUtils.MakeNVarCharInParam("FSourceID",fsourceid,40),
											  DbUtils.MakeNVarCharInParam("FName",fname,255),
											  DbUtils.MakeNVarCharInParam("FValue",fvalue,255),
											  DbUtils.MakeNVarCharInParam("FType",ftype,64)
										  };
                DbUtils.RunCommand(sql, param);
            }
        }

        /// <summary>
        /// Runs inside doTran. The script is set only after both saves return, so the window closes
        /// and hands back the unit code only when no save threw.
        /// </summary>
        private void doSaveEditRusultToDB()
        {
            SaveEditRusultToDB(EmID, hdUnitID.Value, txtRate.Text.Trim(), txtThisMonthTotal.Text.Trim(),
                txtLastMonthTotal.Text.Trim(), txtAddRate.Text.Trim());

            // The unit code is escaped for a JavaScript string literal before being placed in the
            // quoted script.
            ltscript.Text = "rtnValue='" + HttpUtility.JavaScriptStringEncode(hdUnitCode.Value) + "';window.close();";
        }

        /// <summary>
        /// Validates that a unit is selected and permitted before saving. Failures, including ones
        /// rethrown by doTran, are shown as an error message instead of ending the request.
        /// </summary>
        private void lbAction_Click(object sender, EventArgs e)
        {
            try
            {
                if (hdUnitCode.Value.Length < 1)
                {
                    throw new Exception("must select an unit!");
                }
                if (!IsUnitInRanges(hdUnitCode.Value))
                {
                    throw new Exception("no permission for the unit!");
                }

                RunInTransactionDelegate method = new RunInTransactionDelegate(doSaveEditRusultToDB);
                doTran(method);
            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", ex.Message, ""));
            }
        }
        /// <summary>
        /// Prefix match, ignoring case and outer spaces: with ranges "A1,B2", unit "B2.07" is
        /// allowed because "b2.07" starts with "b2", while "C3" is not. Empty entries, such as
        /// those from an empty RangesCode, are skipped, so no ranges means nothing is allowed.
        /// </summary>
        private bool IsUnitInRanges(string unitCode)
        {
            string code = unitCode.ToLower().Trim();
            foreach (string ss in RangesCode.Split(','))
            {
                string range = ss.ToLower().Trim();
                if (range.Length > 0 && code.StartsWith(range))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Used after the hidden unit code has been changed on the client. It reloads the name, ID
        /// and figures for that unit, using saved figures when SetPageValue finds them.
        /// </summary>
        private void lbSelectDept_Click(object sender, EventArgs e)
        {
            try
            {
                if (hdUnitCode.Value.Length < 1)
                {
                    throw new Exception("must select an unit!");
                }
                if (!IsUnitInRanges(hdUnitCode.Value))
                {
                    throw new Exception("no permission for the unit!");
                }
                SetPageValue(hdUnitCode.Value);
            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", ex.Message, ""));
            }
        }

        /// <summary>
        /// Always recalculates from the stored procedure and updates only the four boxes. Nothing
        /// is saved until lbAction is clicked.
        /// </summary>
        private void lbRefreshData_Click(object sender, EventArgs e)
        {
            try
            {
                if (hdUnitCode.Value.Length < 1)
                {
                    throw new Exception("must select an unit!");
                }
                if (!IsUnitInRanges(hdUnitCode.Value))
                {
                    throw new Exception("no permission for the unit!");
                }

                string rate = "";
                string thismonthtotal = "";
                string lastmonthtotal = "";
                string addrate = "";

                GetRefreshUnitData(hdUnitCode.Value, out rate, out thismonthtotal, out lastmonthtotal, out addrate);
                txtLastMonthTotal.Text = lastmonthtotal;
                txtThisMonthTotal.Text = thismonthtotal;
                txtAddRate.Text = addrate;
                txtRate.Text = rate;

            }
            catch (Exception ex)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("error", "", ex.Message, ""));
            }
        }

        /// 运行事务
        private void doTran(RunInTransactionDelegate funtionDelegate)
        {
            // RunInTransaction wraps the delegate. Dispose runs in finally, so it happens on both
            // success and failure.
            RunInTransaction tran = new RunInTransaction();
            try
            {
                tran.Run(funtionDelegate);
            }
            catch (Exception ex)
            {
                // A warning is registered and the exception rethrown, so lbAction_Click also
                // registers an error for the same failure and the user may see both messages.
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", ex.Message, ""));
                throw ex;
            }
            finally
            {
                tran.Dispose();
            }
        }
    }
}
