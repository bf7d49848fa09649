/*
 * Shows and edits one statistics target: its flags, serial code, recalculation mode, execution
 * schedule, storage rule and description, plus a grid of the parameter-binding schemas attached to
 * it. The target's ID comes from the query string on the first request and is kept in ViewState
 * through Target_ID, so postback handlers can reload the target. InitFormControls fills the week,
 * day, hour and minute lists before it selects items in them. doSave reloads the target, copies
 * the form values onto it and saves it in a transaction. doDeleteSchema deletes the selected
 * schemas that belong to the target and rebinds the grid, whose rows GetDatasource builds.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.WebSalary
{
    public class WebSalaryTargetInfo : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close_1;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.DropDownList ddlweek;
        protected System.Web.UI.WebControls.DropDownList ddlWhichDay;
        protected System.Web.UI.WebControls.TextBox txtTargetNumber;
        protected System.Web.UI.WebControls.TextBox txtTargetType;
        protected System.Web.UI.WebControls.TextBox txtTargetName;
        protected System.Web.UI.WebControls.TextBox SysOrderNum;
        protected System.Web.UI.WebControls.TextBox ReportName;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.DropDownList ddl_hour;
        protected System.Web.UI.WebControls.DropDownList ddl_Minu;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbReCalculate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden m_dictReturn;
        protected System.Web.UI.WebControls.RadioButton SysDefaultTargetY;
        protected System.Web.UI.WebControls.RadioButton SysDefaultTargetN;
        protected System.Web.UI.WebControls.RadioButton TimeRecalculation;
        protected System.Web.UI.WebControls.RadioButton HandRecalculation;
        protected System.Web.UI.WebControls.RadioButton rbn_day;
        protected System.Web.UI.WebControls.RadioButton rbn_week;
        protected System.Web.UI.WebControls.RadioButton rbn_month;
        protected System.Web.UI.WebControls.DropDownList ddlDataSaveRule;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtDeletedParameterSchemaIDs;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtSerialCode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden blnSerialCodeChanged;
        protected System.Web.UI.WebControls.LinkButton lbDeleteSchema;
        /// <summary>
        /// Set only inside InitFormControls and read only during that call.
        /// </summary>
        private Target tar;

        /// <summary>
        /// Returns Guid.Empty when nothing was stored, and doSave and doReCalculate treat that as
        /// no target and return at once. The setter stores the Guid, and the getter parses its
        /// string form.
        /// </summary>
        public Guid Target_ID
        {
            get
            {
                if (ViewState["Target_ID"] != null)
                    return new Guid(ViewState["Target_ID"].ToString());
                else
                    return Guid.Empty;
            }
            set
            {
                this.ViewState["Target_ID"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.WebSalary.WebSalaryTargetInfo));
            // Without a non-empty Target_ID in the query string nothing is loaded and Target_ID
            // stays Guid.Empty, so the save and recalculate buttons do nothing.
            if(!IsPostBack)
                if (Request["Target_ID"] != null && Request["Target_ID"] != string.Empty)
                {
                    // A value that is not a GUID string throws a FormatException here.
                    Target_ID = new Guid(Request["Target_ID"]);
                    InitFormControls();
                }


        }
        /// <summary>
        /// The dropdowns must be filled before the SelectedIndex assignments further down, or those
        /// indexes would point past empty lists.
        /// </summary>
        private void InitFormControls()
        {
            //执行频率页面初始化
            initWeek();
            initMonth();
            initTime();
            initHour();
            initMinu();
            tar = new Target(Target_ID);
            // Zero means not default and any other value means default. doSave writes back 1 or 0.
            if (tar.IsDefault == 0)
            {
                this.SysDefaultTargetY.Checked = false;
                this.SysDefaultTargetN.Checked = true;
            }
            else
            {
                this.SysDefaultTargetY.Checked = true;
                this.SysDefaultTargetN.Checked = false;
            }
            this.SysDefaultTargetY.Text = HRResource.GetResource("是", "009019028241");
            this.SysDefaultTargetN.Text = HRResource.GetResource("否", "009019028242");
            this.txtTargetName.Text = tar.Name;
            this.txtTargetName.Enabled = false;
            this.txtTargetNumber.Text = tar.OrderNumber.ToString();
            this.txtTargetNumber.Enabled = false;
            TargetType tt = new TargetType(tar.TargetTypeID);
            if (tt != null)
                this.txtTargetType.Text = tt.TypeName;
            else
                this.txtTargetType.Text = "";
            this.txtTargetType.Enabled = false;
            this.SysOrderNum.Text = tar.SerialCode;
            // The hidden field keeps the loaded serial code, and doSave compares the edited text
            // against it to set the changed flag to "1".
            this.txtSerialCode.Value = tar.SerialCode;
            this.blnSerialCodeChanged.Value = "0";
            this.ReportName.Text = tar.ReportName;
            this.ReportName.Enabled = false;
            //重算方式
            if (tar.ReCalculateType == 1)
            {
                // ReCalculateType 1 selects timed recalculation and any other value selects
                // manual. doSave writes back 1 or 0.
                TimeRecalculation.Checked = true;
                HandRecalculation.Checked = false;
            }
            else
            {
                TimeRecalculation.Checked = false;
                HandRecalculation.Checked = true;
            }
            TimeRecalculation.Text = HRResource.GetResource("定时重算", "009019029098");
            HandRecalculation.Text = HRResource.GetResource("手工重算", "009019029099");
            //执行频率
            switch (tar.Regular.ExecuteType)
            {
                // The month and week cases store 1-based positions that are turned into 0-based
                // list indexes. For an ExecuteType not listed, no frequency radio button is
                // changed.
                case RegularExecuteType.EveryDay:
                    this.rbn_day.Checked = true;
                    this.rbn_week.Checked = false;
                    this.rbn_month.Checked = false;
                    break;
                case RegularExecuteType.EveryMonth:
                    this.rbn_month.Checked = true;
                    this.rbn_day.Checked = false;
                    this.rbn_week.Checked = false;
                    // WhichDay 15 gives index 14, which is the item "15" because initMonth lists
                    // days 1 to 31 in order.
                    ddlWhichDay.SelectedIndex = tar.Regular.WhichDay - 1;
                    break;
                case RegularExecuteType.EveryWeek:
                    rbn_week.Checked = true;
                    rbn_month.Checked = false;
                    rbn_day.Checked = false;
                    // WhichWeekDay 1 gives index 0, the first weekday entry. The item's value "0"
                    // is not used, only its position.
                    ddlweek.SelectedIndex = tar.Regular.WhichWeekDay - 1;
                    break;
            }
            rbn_day.Text = HRResource.GetResource("每天执行一次", "009019029101");
            rbn_month.Text = HRResource.GetResource("每个月", "009019029105");
            rbn_week.Text = HRResource.GetResource("每个", "009019029102");
            //执行时刻
            ddl_hour.SelectedIndex = tar.Regular.ExecuteTime.Hour;
            // Both lists hold their numbers in order from 0, so the index equals the value, e.g.
            // an execution time of 08:30 selects index 8 and index 30.
            ddl_Minu.SelectedIndex = tar.Regular.ExecuteTime.Minute;
            //数据保存规则
            iniDataStoreRule(tar);
            //备注

            txtRemark.Text = tar.Description;
            // The SchemaID attribute is registered and the headers are set before DataBind, which
            // pulls rows through dgItemList_GetDataSource.
            dgItemList.RegisteRequireGenerateAttribute("SchemaID", "SchemaID");
            InitialGrid();
            this.dgItemList.DataBind();



        }
        /// <summary>
        /// Lists the 24 hours 0 to 23, so each item's index equals its hour, as the hour selection
        /// and doSave rely on.
        /// </summary>
        private void initHour()
        {
            ddl_hour.Items.Clear();
            for (int i = 0; i < 24; i++)
            {
                ddl_hour.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
        }
        /// <summary>
        /// The five items have values 0 to 4 in list order. The numeric value of StoreType is used
        /// directly as the index, so it must lie between 0 and 4.
        /// </summary>
        private void iniDataStoreRule(Target tg)
        {
            ddlDataSaveRule.Items.Clear();
            ddlDataSaveRule.Items.Add(new ListItem(HRResource.GetResource("每天", "009019029114"), "0"));
            ddlDataSaveRule.Items.Add(new ListItem(HRResource.GetResource("每周", "009019029115"), "1"));
            ddlDataSaveRule.Items.Add(new ListItem(HRResource.GetResource("每月", "009019029116"), "2"));
            ddlDataSaveRule.Items.Add(new ListItem(HRResource.GetResource("每季度", "009019029117"), "3"));
            ddlDataSaveRule.Items.Add(new ListItem(HRResource.GetResource("每年", "009019029118"), "4"));
            ddlDataSaveRule.SelectedIndex = (int)tg.Regular.StoreType;
        }
        /// <summary>
        /// Lists the 60 minutes 0 to 59, so each index equals its minute.
        /// </summary>
        private void initMinu()
        {
            ddl_Minu.Items.Clear();
            for (int i = 0; i < 60; i++)
            {
                ddl_Minu.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
        }
        /// <summary>
        /// Only columns 1 to 3 get localized headers, and column 0 is left as it is.
        /// </summary>
        private void InitialGrid()
        {
            #region 设置字段抬头
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("参数绑定方案名", "009019029110");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元名", "009019029111");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("是否在编", "009019029112");
            #endregion
        }
        /// <summary>
        /// Rows are keyed by SchemaID, the first column GetDatasource creates. A null table leaves
        /// the existing data source unchanged.
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
  
            KDGrid grid;
            DataTable dt = GetDatasource();
            grid = (KDGrid)sender;
            if (dt != null)
            {
                try
                {
                    grid.DataSource = dt;
                }
                catch (Exception)
                {
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            grid.DataKeyField = "SchemaID";
   
        }

        private void initTime()
        {
        }
        /// <summary>
        /// Seven weekday entries in display order. Reading and saving use the entry's position, so
        /// index 0 stands for WhichWeekDay 1.
        /// </summary>
        private void initWeek()
        {
            //每周执行的星期
            ddlweek.Items.Clear();
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期一", "009019029119"), "0"));
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期二", "009019029120"), "1"));
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期三", "009019029121"), "2"));
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期四", "009019029122"), "3"));
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期五", "009019029123"), "4"));
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期六", "009019029124"), "5"));
            ddlweek.Items.Add(new ListItem(HRResource.GetResource("星期日", "009019029125"), "6"));


        }
        /// <summary>
        /// Adds days 1 to 31, so index i stands for day i + 1, matching the -1 and +1 conversions
        /// used when reading and saving.
        /// </summary>
        private void initMonth()
        {
            //每月执行的日期
            ddlWhichDay.Items.Clear();
            for (int i = 1; i < 32; i++)
            {
                ddlWhichDay.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
        }
        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbSave.Click += new System.EventHandler(this.doSave);
            this.lbReCalculate.Click += new System.EventHandler(this.doReCalculate);
            this.lbDeleteSchema.Click += new System.EventHandler(doDeleteSchema);
            this.btnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
            this.btn_close_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009019027624");

        }
        #endregion
        #region 自定义的函数
        /// <summary>
        /// Builds a four-column string table with one row for each schema bound to the current
        /// target. A schema is added only when its ORG_UNIT parameter leads to an organizational
        /// unit, so schemas whose lookup returns null are left out. A null schema list gives an
        /// empty table with the columns still defined.
        /// </summary>
        protected DataTable GetDatasource()
        {
            DataTable dt = new DataTable("Schema");
            dt.Columns.Add("SchemaID", typeof(string));
            dt.Columns.Add("SchemaName", typeof(string));
            dt.Columns.Add("Org_Unit", typeof(string));
            dt.Columns.Add("InPositionType", typeof(string));
            ArrayList SchemaArray = ParameterBindSchema.GetSchemaByTarget(Target_ID);
            if (SchemaArray != null)
            {
                for (int i = 0; i < SchemaArray.Count; i++)
                {
                    ParameterBindSchema pbs = (ParameterBindSchema)SchemaArray[i];
                    ParameterValue pvOrgUnit = pbs.GetParameter("ORG_UNIT");
                    ParameterValue pvInPositionType = pbs.GetParameter("In_Position_Type");
                    // The unit is looked up by the fixed GUID together with the ORG_UNIT parameter
                    // value.
                    OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(new Guid("EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B"), pvOrgUnit.Value);
                    if (org != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["SchemaID"] = pbs.Schema_ID.ToString();
                        dr["SchemaName"] = pbs.SchemaName;
                        dr["Org_Unit"] = org.Name;
                        // A missing or empty In_Position_Type parameter is shown as "---".
                        // Otherwise the value is parsed as an integer: 1 and 2 get their own
                        // labels, while 0 and any other number get the "all" label. A non-numeric
                        // value makes int.Parse throw.
                        if (pvInPositionType == null || (pvInPositionType.Value.ToString() == "") || pvInPositionType.Value.ToString() == string.Empty)
                        {
                            dr["InPositionType"] = "---";
                        }
                        else
                            switch (int.Parse(pvInPositionType.Value))
                            {
                                case 0:
                                    dr["InPositionType"] = HRResource.GetResource("全部", "009019028109");
                                    break;
                                case 1:
                                    dr["InPositionType"] = HRResource.GetResource("在编", "009019029076");
                                    break;
                                case 2:
                                    dr["InPositionType"] = HRResource.GetResource("不在编", "009019029077");
                                    break;
                                default:
                                    dr["InPositionType"] = HRResource.GetResource("全部", "009019028109");    
                                    break;
                            }
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Starts from the stored target so that fields this form does not show keep their saved
        /// values, then overwrites the edited ones. An empty Target_ID skips the save entirely.
        /// </summary>
        private void doSave(object sender, System.EventArgs e)
        {
            if (Target_ID.Equals(Guid.Empty))
                return;
            Target tg = new Target(Target_ID);
            tg.Name = txtTargetName.Text;
            if (this.SysDefaultTargetY.Checked)
                tg.IsDefault = 1;
            else
                tg.IsDefault = 0;
            // The text must be a valid integer, otherwise int.Parse throws before anything is
            // saved.
            tg.OrderNumber = int.Parse(txtTargetNumber.Text);
            tg.SerialCode = this.SysOrderNum.Text;
            // Sets the hidden changed flag to "1" when the edited serial code differs from the one
            // loaded. The flag is never set back to "0" here.
            if (this.SysOrderNum.Text != this.txtSerialCode.Value)
            {
                this.blnSerialCodeChanged.Value = "1";
            }
            tg.ReportName = this.ReportName.Text;
            if (this.TimeRecalculation.Checked)
                tg.ReCalculateType = 1;
            else
                tg.ReCalculateType = 0;
            tg.Description = this.txtRemark.Text;

            // When none of the three frequency buttons is checked, the loaded ExecuteType,
            // WhichDay and WhichWeekDay are kept.
            if (this.rbn_day.Checked)
                tg.Regular.ExecuteType = RegularExecuteType.EveryDay;
            else if (this.rbn_month.Checked)
            {
                tg.Regular.ExecuteType = RegularExecuteType.EveryMonth;
                tg.Regular.WhichDay = ddlWhichDay.SelectedIndex + 1;
            }
            else if (rbn_week.Checked)
            {
                tg.Regular.ExecuteType = RegularExecuteType.EveryWeek;
                tg.Regular.WhichWeekDay = ddlweek.SelectedIndex + 1;
            }
            // Only the hour and minute come from the form, and the date part is today. For
            // example, hour index 8 and minute index 30 give today at 08:30:00.
            tg.Regular.ExecuteTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day,
                ddl_hour.SelectedIndex, ddl_Minu.SelectedIndex, 0);
            tg.SaveWithTrans();
        }

        /// <summary>
        /// Loads the target fresh by its ID and starts a manual recalculation, but only when a
        /// target ID was stored.
        /// </summary>
        private void doReCalculate(object sender, System.EventArgs e)
        {
            if (Target_ID.Equals(Guid.Empty))
                return;
            Target tg = new Target(Target_ID);
            tg.HandCalculate();
        }

        /// <summary>
        /// Reads a comma-separated list of schema IDs from the hidden field, loads the target's
        /// schemas once, and deletes each listed ID that belongs to this target. Any exception,
        /// such as an ID that is not a GUID or a failed delete, ends the loop quietly, so IDs after
        /// it are not processed. An empty field splits into one empty string, which fails to parse,
        /// so nothing is deleted. The grid is rebound in every case so its rows reflect what
        /// remains.
        /// </summary>
        private void doDeleteSchema(object sender, System.EventArgs e)
        {
            string strTemp = txtDeletedParameterSchemaIDs.Value;
            string[] aSchemaIDArray;
            aSchemaIDArray = strTemp.Split(',');
            try
            {
                ArrayList targetSchemas = ParameterBindSchema.GetSchemaByTarget(Target_ID);
                for (int i = 0; i < aSchemaIDArray.Length; i++)
                {
                    Guid aGuid = new Guid(aSchemaIDArray[i].ToString());
                    // IDs that do not belong to the current target are skipped, so only this
                    // target's schemas can be deleted here.
                    if (!IsSchemaOfTarget(targetSchemas, aGuid))
                        continue;
                    ParameterBindSchema pbs = new ParameterBindSchema(aGuid);
                    pbs.Delete();
                }
            }
            catch
            {
            }
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Linear search that compares each schema's ID, taken through its string form, with the
        /// given GUID. A null list counts as no match.
        /// </summary>
        private bool IsSchemaOfTarget(ArrayList schemas, Guid schemaId)
        {
            if (schemas == null)
                return false;
            foreach (ParameterBindSchema schema in schemas)
            {
                if (new Guid(schema.Schema_ID.ToString()).Equals(schemaId))
                    return true;
            }
            return false;
        }
        #endregion
    }
}
