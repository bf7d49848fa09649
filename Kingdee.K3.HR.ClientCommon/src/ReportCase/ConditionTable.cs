/*
 * Collects report query conditions (employees, organization units, and a start and end date) and
 * converts them to and from two string forms. GetConditions writes a storable form of four
 * '~'-separated sections, each split by commas, and SetDataBind reads that same form back into the
 * editors. GetConditionsSql builds a WHERE fragment in which {0} is left for the caller to fill
 * with a date column. The two memo editors hold either typed text or a DataRow[] built by
 * SetF7EmployeeShema or SetF7UintShema, and every reader checks which of the two it has.
 * _curUnitCode is fetched once at construction and is used only to fill the default unit.
 */
using System;
using System.Data;
using Kingdee.K3.HR.Common;
using Kingdee.K3.HR.HRControl;
using Kingdee.K3.HR.ClientCommon.Public;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.BusinessFacade.Interface;

namespace Kingdee.K3.HR.ClientCommon.ReportCase
{
    /// <summary>
    /// 报表查询条件录入面板
    /// </summary>
    public partial class ConditionTable : DevExpress.XtraEditors.XtraUserControl, IAdvanceTab
    {
        public ConditionTable()
        {
            InitializeComponent();
            // InitData must run after InitializeComponent, because it decorates txtEmployee and
            // txtGroup, which InitializeComponent creates.
            InitData();
        }

        /// <summary>
        /// Holds the code of the logged-on user's unit, resolved once from the unit id. SetDataBind
        /// pairs it with that unit's id and name when it fills the default organization.
        /// </summary>
        private string _curUnitCode;
        private string _reportName;
        /// <summary>
        /// 设置报表名称
        /// </summary>
        public string reportName
        {
            set { _reportName = value; }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Attaches lookup behaviour to both memo editors, using the "employee" and "unit" keys
            // with tree-list display. The button handlers build the same decorators again to open
            // the dialog.
            new F7Decorator(txtEmployee, null, "employee", true, Public.DisplayMode.TreeList);
            new F7Decorator(txtGroup, null, "unit", true, Public.DisplayMode.TreeList);
            btnEmployee.Focus();

            // Makes one remote call per control instance. The user's unit id, as a string, is
            // turned into its unit code with the same service call that GetUnitCodes uses for each
            // id.
            IConditionOfSelect service = RemotingHelper.CreateProxy<IConditionOfSelect>();
            _curUnitCode = service.GetGroupKeyValue(ClientInfo.HRUser.UnitID.ToString());
        }

        private void ConditionTable_Load(object sender, EventArgs e)
        {
            // The Delete-key handlers are attached when the control loads. Neither is wired in
            // InitializeComponent.
            this.txtEmployee.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEmployee_KeyDown);
            this.txtGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtGroup_KeyDown);
        }

        private void txtGroup_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                // Delete clears the whole selection rather than one entry. With EditValue null,
                // GetConditionsSql and GetConditions then emit no unit condition.
                this.txtGroup.EditValue = null;
            }
        }

        private void txtEmployee_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                this.txtEmployee.EditValue = null;
            }
        }

        private void btnEmployee_Click(object sender, EventArgs e)
        {
            // A new decorator is created on every click and opens its selection dialog for
            // txtEmployee with the same settings that InitData uses.
            F7Decorator decorator = new F7Decorator(txtEmployee, null, "employee", true, Public.DisplayMode.TreeList);
            decorator.ShowF7Dialog();
        }

        private void btnGroup_Click(object sender, EventArgs e)
        {
            F7Decorator decorator = new F7Decorator(txtGroup, null, "unit", true, Public.DisplayMode.TreeList);
            decorator.ShowF7Dialog();
        }

        /// <summary>
        /// 设置人员F7的schema
        /// </summary>
        /// <param name="strF7emid"></param>
        /// <param name="strF7name"></param>
        /// <returns></returns>
        private DataRow[] SetF7EmployeeShema(string strF7emid, string strF7name)
        {
            // Builds the row shape that GetConditionsSql and GetConditions read back from
            // txtEmployee: an EM_ID Guid column and a NAME string column.
            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn();
            dc1.DataType = Type.GetType("System.Guid");
            dc1.AllowDBNull = true;
            dc1.ColumnName = "EM_ID";
            DataColumn dc2 = new DataColumn();
            dc2.DataType = Type.GetType("System.String");
            dc2.AllowDBNull = true;
            dc2.ColumnName = "NAME";
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            // Ids and names are '|'-separated and paired by position. For example, "g1|g2" with
            // "Li|Wang" gives two rows. The loop runs over the id count, so the name list needs at
            // least that many entries.
            string[] glist = strF7emid.Split(new char[] { '|' });
            string[] clist = strF7name.Split(new char[] { '|' });
            for (int i = 0; i < glist.Length; i++)
            {
                DataRow dr = dt.NewRow();
                // An entry whose id or name is empty produces no row.
                if (glist[i] != "" && clist[i] != "")
                {
                    // If an id does not parse as a Guid, or has no matching name, an exception is
                    // thrown and silently swallowed, so only that entry is dropped.
                    try
                    {
                        dr["EM_ID"] = new Guid(glist[i]);
                        dr["NAME"] = clist[i];
                        dt.Rows.Add(dr);
                    }
                    catch { }
                }
            }
            // The filter "1=1" selects every row, and Select returns them as the DataRow[] that
            // the editors and readers expect.
            return dt.Select("1=1");
        }
        /// <summary>
        /// 设置组织F7的schema
        /// </summary>
        /// <param name="strUnitCode"></param>
        /// <param name="strUnitId"></param>
        /// <param name="strF7name"></param>
        /// <returns></returns>
        private DataRow[] SetF7UintShema(string strUnitCode, string strUnitId, string strF7name)
        {
            // Builds unit rows with Name, Code and id columns. Readers use dr["code"]; that works
            // because DataColumnCollection finds a single column by name ignoring case.
            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn();
            dc1.DataType = Type.GetType("System.String");
            dc1.AllowDBNull = true;
            dc1.ColumnName = "Code";
            DataColumn dc2 = new DataColumn();
            dc2.DataType = Type.GetType("System.Guid");
            dc2.AllowDBNull = true;
            dc2.ColumnName = "id";
            DataColumn dc3 = new DataColumn();
            dc3.DataType = Type.GetType("System.String");
            dc3.AllowDBNull = true;
            dc3.ColumnName = "Name";
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            // The three lists are paired by position. If the code list is shorter than the id
            // list, the index error is caught and that unit is dropped.
            string[] glist = strUnitId.Split(new char[] { '|' });
            string[] cdlist = strUnitCode.Split(new char[] { '|' });
            string[] clist = strF7name.Split(new char[] { '|' });
            for (int i = 0; i < glist.Length; i++)
            {
                if (glist[i] != "" && clist[i] != "")
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        dr["id"] = new Guid(glist[i]);
                        dr["Name"] = clist[i];
                        dr["Code"] = cdlist[i];
                        dt.Rows.Add(dr);
                    }
                    catch { }
                }
            }
            return dt.Select("1=1");
        }

        /// <summary>
        /// 按组织ID取组织编码，以'|'分隔并与ID位置对应
        /// </summary>
        private string GetUnitCodes(string strUnitIds)
        {
            // Makes one remote lookup per non-empty id. A blank id keeps a blank slot, so
            // positions still match the id list: "a| |b" becomes "codeA||codeB".
            IConditionOfSelect service = RemotingHelper.CreateProxy<IConditionOfSelect>();
            string[] glist = strUnitIds.Split(new char[] { '|' });
            string[] cdlist = new string[glist.Length];
            for (int i = 0; i < glist.Length; i++)
            {
                cdlist[i] = glist[i].Trim() == "" ? "" : service.GetGroupKeyValue(glist[i].Trim());
            }
            return string.Join("|", cdlist);
        }



        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="strConditions"></param>
        private void SetDataBind(string strConditions, bool isDefaultCase)
        {
            // Every editor is reset first, so a section that is missing from the input string
            // leaves its editor empty and its date at today.
            txtEmployee.EditValue = null;
            txtEmployee.Text = "";
            txtGroup.EditValue = null;
            txtGroup.Text = "";
            dateStart.EditValue = DateTime.Today;
            dateEnd.EditValue = DateTime.Today;

            // An empty string, as Reset passes, keeps these defaults and goes straight to the
            // default-unit check.
            if (strConditions != "")
            {
                // Sections are expected in the order employee, unit, start date, end date. With
                // fewer than four sections, none of them is applied.
                string[] cooperationArry = strConditions.Split(new char[] { '~' });
                if (cooperationArry.Length >= 4)
                {
                    // The employee section is "tag,ids,names". The tag in list[0] is not read, and
                    // the ids and names inside it are '|'-separated.
                    string[] list = (cooperationArry[0]).Split(new char[] { ',' });
                    if (list.Length > 1)
                    {
                        // Switches the display and edit formats to CustomDataRowsFormat with the
                        // "NAME" format string, so the editor can format a DataRow[] EditValue
                        // rather than text.
                        txtEmployee.Properties.DisplayFormat.Format = new CustomDataRowsFormat();
                        txtEmployee.Properties.DisplayFormat.FormatString = "NAME";
                        txtEmployee.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        txtEmployee.Properties.EditFormat.Format = new CustomDataRowsFormat();
                        txtEmployee.Properties.EditFormat.FormatString = "NAME";
                        txtEmployee.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        if (list[1].Trim() != "" && list[2].Trim() != "")
                        {
                            this.txtEmployee.EditValue = SetF7EmployeeShema(list[1], list[2]);
                        }
                    }

                    // The unit section is "tag,ids,names[,codes]", with the same format switch as
                    // the employee section. When the codes field is absent, the codes are fetched
                    // from the server.
                    list = (cooperationArry[1]).Split(new char[] { ',' });
                    if (list.Length > 1)
                    {
                        txtGroup.Properties.DisplayFormat.Format = new CustomDataRowsFormat();
                        txtGroup.Properties.DisplayFormat.FormatString = "NAME";
                        txtGroup.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        txtGroup.Properties.EditFormat.Format = new CustomDataRowsFormat();
                        txtGroup.Properties.EditFormat.FormatString = "NAME";
                        txtGroup.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        if (list[1].Trim() != "" && list[2].Trim() != "")
                        {
                            string strUnitCode = "";
                            // The unit code is the optional fourth field. Without it the codes
                            // are looked up from the unit ids.
                            if (list.Length > 3)
                                strUnitCode = list[3];
                            else
                                strUnitCode = GetUnitCodes(list[1]);
                            this.txtGroup.EditValue = SetF7UintShema(strUnitCode, list[1], list[2]);
                        }
                    }

                    // The date section has the shape " {0},2006-12-15". A blank second field gives
                    // a null date, which GetConditionsSql later treats as an open bound. Text that
                    // Convert.ToDateTime cannot parse throws.
                    list = (cooperationArry[2]).Split(new char[] { ',' });
                    if (list.Length >= 2)
                    {
                        if (list[1].Trim() == "")
                            dateStart.EditValue = null;
                        else
                            dateStart.EditValue = Convert.ToDateTime(list[1]);
                    }


                    list = (cooperationArry[3]).Split(new char[] { ',' });
                    if (list.Length >= 2)
                    {
                        if (list[1].Trim() == "")
                            dateEnd.EditValue = null;
                        else
                            dateEnd.EditValue = Convert.ToDateTime(list[1]);
                    }
                }
            }
            //设置默认组织
            if (this.txtGroup.EditValue == null || this.txtGroup.EditValue.ToString() == "")
            {
                // Applies only when no unit was restored and the caller asked for default
                // behaviour. The user's own unit then becomes a single preselected row. Reset
                // passes false, so after a reset the unit stays empty.
                if (isDefaultCase)
                {
                    txtGroup.Properties.DisplayFormat.Format = new CustomDataRowsFormat();
                    txtGroup.Properties.DisplayFormat.FormatString = "NAME";
                    txtGroup.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                    txtGroup.Properties.EditFormat.Format = new CustomDataRowsFormat();
                    txtGroup.Properties.EditFormat.FormatString = "NAME";
                    txtGroup.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                    this.txtGroup.EditValue = SetF7UintShema(_curUnitCode, ClientInfo.HRUser.UnitID.ToString(), ClientInfo.HRUser.UnitName);
                }
            }
        }
        /// <summary>
        /// 获取条件的Sql语句
        /// </summary>
        /// <returns></returns>
        private string GetConditionsSql()
        {
            // Moving focus to the button takes it off any editor that has it, which raises that
            // editor's Validating and posts its input before EditValue is read. GetConditions and
            // CheckData do the same.
            btnEmployee.Focus();
            string strEmSql = "";
            string strwhereEm = "";
            string strWhereSql = "";
            string strWhereTime = "";
            string strWhereTime2 = "";
            if (this.txtEmployee.EditValue != null)
            {
                // A string EditValue means typed input and is taken as a single employee Guid.
                // Text that is not a Guid makes new Guid throw a FormatException.
                if (this.txtEmployee.EditValue.GetType().Name == "String")
                {
                    string strEmValue = this.txtEmployee.EditValue.ToString();
                    if (strEmValue != "")
                    {
                        strwhereEm = "Hm_Employees.EM_ID in ('" + new Guid(strEmValue).ToString() + "')";
                    }
                }
                else
                {
                    DataRow[] zmList = (DataRow[])this.txtEmployee.EditValue;
                    string strEmid = "";
                    if (zmList != null)
                    {
                        foreach (DataRow dr in zmList)
                        {
                            // Each id is quoted and followed by a comma, and the trailing comma is
                            // then removed. Two rows give "'g1','g2'".
                            strEmid += "'" + dr["EM_ID"].ToString() + "',";
                        }
                        if (strEmid != "")
                        {
                            strEmid = strEmid.Substring(0, strEmid.Length - 1);
                        }
                    }
                    if (strEmid != "")
                    {
                        strwhereEm = "Hm_Employees.EM_ID in (" + strEmid + ")";
                    }
                }
            }

            if (this.txtGroup.EditValue != null)
            {
                if (this.txtGroup.EditValue.GetType().Name == "String")
                {
                    string strGroupValue = this.txtGroup.EditValue.ToString();
                    if (strGroupValue != "")
                    {
                        // Typed unit text is used as a code prefix, and single quotes are doubled
                        // inside the literal.
                        strWhereSql = "( Org_Unit.code like '" + strGroupValue.Replace("'", "''") + "%') ";
                    }
                }
                else
                {
                    DataRow[] zmList = (DataRow[])this.txtGroup.EditValue;
                    if (zmList != null)
                    {
                        foreach (DataRow dr in zmList)
                        {
                            // Each code becomes a prefix LIKE joined by "or". Removing the last
                            // three characters drops the final "or ". Codes 10 and 20 give "(
                            // Org_Unit.code like '10%' or  Org_Unit.code like '20%' ) ", which
                            // matches every code that starts with either value.
                            strWhereSql += " Org_Unit.code like '" + dr["code"].ToString().Replace("'", "''") + "%' or ";
                        }
                        if (strWhereSql != "")
                        {
                            strWhereSql = "(" + strWhereSql.Substring(0, strWhereSql.Length - 3) + ") ";
                        }
                    }
                }
            }

            //设置日期条件
            if (this.dateStart.EditValue != null)
            {
                // {0} is left in place for the caller's date column. A missing start date becomes
                // Environment.MINDATE, and a missing end date below becomes Environment.MAXDATE,
                // so both bounds are always present.
                strWhereTime = " {0} >= '" + DateTimeUtil.ToDateString(Convert.ToDateTime(dateStart.EditValue)) + "' ";
            }
            else
            {
                strWhereTime = " {0} >= '" + Kingdee.K3.HR.Common.Environment.MINDATE + "' ";
            }
            if (this.dateEnd.EditValue != null)
            {
                strWhereTime2 = " {0}<='" + DateTimeUtil.ToDateString(Convert.ToDateTime(dateEnd.EditValue)) + "'";
            }
            else
            {
                strWhereTime2 = " {0}<='" + Kingdee.K3.HR.Common.Environment.MAXDATE + "'";
            }
            // The employee and unit conditions are joined with "and" when both exist. Otherwise,
            // whichever one is non-empty is used alone.
            strEmSql += strwhereEm;
            if (strEmSql != "")
            {

                if (strWhereSql != "")
                {
                    strEmSql += " and " + strWhereSql;
                }
            }
            else
                strEmSql = strWhereSql;

            // The date bounds are never empty, so the result always ends with both date
            // conditions. The else branches run only when there is no employee or unit condition.
            if (strEmSql != "")
            {
                strEmSql = strEmSql + " and " + strWhereTime;
            }
            else
                strEmSql = strWhereTime;
            if (strEmSql != "")
            {
                strEmSql = strEmSql + " and " + strWhereTime2;
            }
            else
                strEmSql = strWhereTime2;

            return strEmSql;
        }
        /// <summary>
        /// 获取条件
        /// </summary>
        /// <returns></returns>
        private string GetConditions()
        {
            // Produces the storable form that SetDataBind parses. The header comment of
            // SetAdvanceTabValue describes its layout.
            string strConditons = "";
            string cooperationStr = "";
            string strGroupSql1 = "";
            string strGroupSql2 = "";
            string strWhereTime = "";
            string strWhereTime2 = "";

            btnEmployee.Focus();

            #region 人员条件
            if (this.txtEmployee.EditValue != null)
            {
                if (this.txtEmployee.EditValue.GetType().Name == "String")
                {
                    if (this.txtEmployee.EditValue.ToString() != "")
                    {
                        // A typed employee value is stored as "Hm_Employees,guid,displayed text".
                        // A non-Guid value throws here, just as it does in GetConditionsSql.
                        cooperationStr = "Hm_Employees," + new Guid(this.txtEmployee.EditValue.ToString())
                            + "," + this.txtEmployee.Text;
                    }
                }
                else
                {
                    DataRow[] zmList = (DataRow[])this.txtEmployee.EditValue;
                    string strEmid = "";
                    if (zmList != null)
                    {
                        foreach (DataRow dr in zmList)
                        {
                            // Row ids are joined with '|' and the trailing separator is removed,
                            // matching the split in SetF7EmployeeShema.
                            strEmid += dr["EM_ID"].ToString() + "|";
                        }
                        if (strEmid != "")
                        {
                            strEmid = strEmid.Substring(0, strEmid.Length - 1);
                        }
                    }
                    // Commas in the displayed text become '|'. This keeps the comma split in
                    // SetDataBind at three fields and uses the same separator as the id list.
                    cooperationStr = "Hm_Employees, " + strEmid + "," + this.txtEmployee.Text.Replace(',', '|');
                }
            }
            #endregion

            #region 组织条件
            if (this.txtGroup.EditValue != null)
            {
                if (this.txtGroup.EditValue.GetType().Name == "String")
                {
                    if (this.txtGroup.EditValue.ToString() != "")
                    {
                        // 手输的字符串是组织编码（GetConditionsSql 按编码过滤），记在第4段编码处，不当作组织ID解析
                        strGroupSql1 = " Org_Unit,," + this.txtGroup.Text
                            + "," + this.txtGroup.EditValue.ToString();
                    }
                }
                else
                {
                    // Collects the ids and codes of the selected units into two parallel
                    // '|'-joined lists. The codes go in the fourth field, so SetDataBind can
                    // restore them without remote lookups.
                    DataRow[] zmList = (DataRow[])this.txtGroup.EditValue;
                    string strEmid = "";
                    if (zmList != null)
                    {
                        foreach (DataRow dr in zmList)
                        {
                            strEmid += dr["id"].ToString() + "|";
                            if (dr["code"] != null)
                            {
                                strGroupSql2 += dr["code"].ToString() + "|";
                            }
                        }
                        if (strEmid != "")
                        {
                            strEmid = strEmid.Substring(0, strEmid.Length - 1);
                        }
                        if (strGroupSql2 != "")
                        {
                            strGroupSql2 = strGroupSql2.Substring(0, strGroupSql2.Length - 1);
                        }
                    }
                    // The unit section is tagged "Org_Unit.Code" and has four fields. The
                    // single-string branch above writes the typed code in the fourth field, with no id.
                    strGroupSql1 = "Org_Unit.Code," + strEmid + "," + this.txtGroup.Text.Replace(',', '|') + "," + strGroupSql2;
                }
            }
            #endregion

            #region 日期条件
            if (this.dateStart.EditValue != null)
            {
                // Stores " {0}," followed by the date, or " {0}, " with a blank field when no date
                // is set. SetDataBind reads the blank back as a null date.
                strWhereTime = " {0}," + DateTimeUtil.ToDateString(Convert.ToDateTime(dateStart.EditValue));
            }
            else
            {
                strWhereTime = " {0}, ";
            }
            if (this.dateEnd.EditValue != null)
            {
                strWhereTime2 = " {0}," + DateTimeUtil.ToDateString(Convert.ToDateTime(dateEnd.EditValue));
            }
            else
            {
                strWhereTime2 = " {0},";
            }
            #endregion

            // Sections are joined with '~' in a fixed order, even when they are empty. With no
            // employee, section 0 is "", which splits into a single field, so SetDataBind skips
            // it.
            strConditons = cooperationStr + "~" + strGroupSql1;
            strConditons = strConditons + "~" + strWhereTime;
            strConditons = strConditons + "~" + strWhereTime2;

            return strConditons;
        }

        #region IAdvanceTab 成员

        /// <summary>
        /// 设置查询条件值，外部传入数据的格式为：人员条件~组织条件~开始日期条件~结束日期条件，
        /// 各条件内以逗号分隔，例如：Hm_Employees,人员ID,姓名~Org_Unit.Code,组织ID,组织名称,组织编码~ {0},2006-12-15~ {0},2009-12-31
        /// </summary>
        /// <param name="strAdvanceTabValue"></param>
        public void SetAdvanceTabValue(string strAdvanceTabValue, bool isDefaultCase)
        {
            // Delegates to SetDataBind. isDefaultCase decides whether the user's unit is filled in
            // when the string restores no unit.
            SetDataBind(strAdvanceTabValue, isDefaultCase);
        }

        /// <summary>
        /// 获取查询条件值，供调用者使用
        /// 返回格式：Hm_Employees.EM_ID in ('id1','id2') and ( Org_Unit.code like '10%') and  {0} >= '2007-12-12'  and  {0}<='2009-12-31'
        /// </summary>
        /// <returns></returns>
        public string GetAdvanceTabValue()
        {
            // Returns the SQL fragment, in which {0} must still be replaced by the caller.
            return GetConditionsSql();
        }

        /// <summary>
        /// 校验数据
        /// </summary>
        /// <returns></returns>
        public string CheckData()
        {
            // Returns "" when the data is valid, or a localized message otherwise. The order check
            // runs only when both dates are set.
            btnEmployee.Focus();
            string strCheck = "";
            if ((dateEnd.EditValue != null) && (dateStart.EditValue != null))
            {
                if (Convert.ToDateTime(dateStart.EditValue) > Convert.ToDateTime(dateEnd.EditValue))
                {
                    strCheck = ResManager.LoadKDString("结束日期不得小于开始日期！", "005034000381", SubSystemType.HR);
                }
            }
            return strCheck;
        }

        /// <summary>
        ///获取查询条件数据，考勤处理查询界面存取数据使用
        /// </summary>
        /// <returns></returns>
        public string GetAdvanceTabData()
        {
            // Returns the storable '~'-separated form that SetAdvanceTabValue accepts.
            return GetConditions();
        }

        public void Reset()
        {
            // Clears both selections, sets both dates to today and leaves out the default unit.
            SetDataBind("", false);
        }
        #endregion

        /// <summary>
        /// InitializeComponent wires this handler to the InvalidValue event of both date editors.
        /// NoAction stops the editor from raising its own error response to invalid input.
        /// </summary>
        private void dateEnd_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
        }

        /// <summary>
        /// InitializeComponent wires this handler to the Validating event of both date editors.
        /// When the end date is before the start date and both are set, focus stays on the editor
        /// being validated and leaving it is cancelled.
        /// </summary>
        private void dateStart_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            HRDateEdit tempCtrl = sender as HRDateEdit;
            if (tempCtrl == null) { return; }
            if (dateEnd.DateTime < dateStart.DateTime)
            {
                if (dateStart.EditValue == null || dateEnd.EditValue == null)
                {
                    return;
                }
                tempCtrl.Focus();
                e.Cancel = true;
            }
        }
    }
}
