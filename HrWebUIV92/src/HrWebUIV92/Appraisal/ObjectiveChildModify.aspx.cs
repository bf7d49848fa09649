/*
 * Shows one child objective for editing, found by the id in the query string, together with its
 * parent objective, the performer, the current employee as creator, and the appraisal period with
 * its solution. On the first request, Page_Load reads these records and stores their identifiers
 * and solution settings in view state, so the values survive postbacks. It must set
 * ObjectiveWeightType before it builds the two column sets, because both drop either the weight
 * column or the max-score column based on it. The upper grid always shows just the parent
 * objective. The spreadsheet control lists every child objective of that parent, using columns
 * built from configured items. If the objective may not be edited, the page emits a script that
 * shows an alert and closes the window.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.OrganizationInstitution;
using Kingdee.ERP.HRMS.BusinessFacade.Report;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI.PageUtils;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Page for changing a child objective, built on the shared base page. Every property below
    /// keeps its value in ViewState rather than in a field, because a field would reset to its
    /// default on each postback.
    /// </summary>
    public class ObjectiveChildModify : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtPerformer;
        protected System.Web.UI.WebControls.TextBox txtCreator;
        protected System.Web.UI.WebControls.TextBox txtPerformerPosition;
        protected System.Web.UI.WebControls.TextBox txtCreatorPosition;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.WebControls.TextBox txtSolution;
        protected System.Web.UI.WebControls.TextBox txtPeriod;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        /// <summary>
        /// Receives the client script text written during the first load. The script is an alert
        /// followed by window.close() whenever the page refuses to show or edit the objective.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltScript;
        /// <summary>
        /// Page_Load sets this to "true" only when the logged-in employee is also the performer;
        /// otherwise it keeps its markup value.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSelf;
        /// <summary>
        /// KDSpreadBind fills this with a pipe-delimited list of spreadsheet field names for the
        /// client to hide, for example "ID|Code|ObjectiveCategoryID|...|IsRefSolution".
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSpreadHiddenCol;

        protected Guid ObjectiveID
        {
            // The getter rebuilds the Guid from its string form and returns Guid.Empty when
            // nothing is stored yet, such as before Page_Load has run.
            get { return this.ViewState["ObjectiveID"] == null ? Guid.Empty : new Guid(this.ViewState["ObjectiveID"].ToString()); }
            set { this.ViewState["ObjectiveID"] = value; }
        }

        protected Guid ParentID
        {
            get { return this.ViewState["ParentID"] == null ? Guid.Empty : new Guid(this.ViewState["ParentID"].ToString()); }
            set { this.ViewState["ParentID"] = value; }
        }

        protected Guid PeriodID
        {
            get { return this.ViewState["PeriodID"] == null ? Guid.Empty : new Guid(this.ViewState["PeriodID"].ToString()); }
            set { this.ViewState["PeriodID"] = value; }
        }

        protected Guid PerformerID
        {
            get { return this.ViewState["PerformerID"] == null ? Guid.Empty : new Guid(this.ViewState["PerformerID"].ToString()); }
            set { this.ViewState["PerformerID"] = value; }
        }

        protected Guid GroupID
        {
            // Unlike the string-parsing getters above, this one unboxes directly, so the stored
            // value must be a boxed Guid; the setter guarantees that.
            get { return this.ViewState["GroupID"] == null ? Guid.Empty : (Guid)this.ViewState["GroupID"]; }
            set { this.ViewState["GroupID"] = value; }
        }

        protected Guid CreatorID
        {
            get { return this.ViewState["CreatorID"] == null ? Guid.Empty : new Guid(this.ViewState["CreatorID"].ToString()); }
            set { this.ViewState["CreatorID"] = value; }
        }

        protected bool IsUseKPICategory
        {
            // Reads as false when unset; otherwise it uses Convert.ToBoolean on the stored value.
            get { return (this.ViewState["IsUseKPICategory"] != null && Convert.ToBoolean(this.ViewState["IsUseKPICategory"])); }
            set { this.ViewState["IsUseKPICategory"] = value; }
        }

        protected Guid PositionID
        {
            get { return this.ViewState["PositionID"] == null ? Guid.Empty : (Guid)this.ViewState["PositionID"]; }
            set { this.ViewState["PositionID"] = value; }
        }

        protected Guid SolutionID
        {
            get { return this.ViewState["SolutionID"] == null ? Guid.Empty : (Guid)this.ViewState["SolutionID"]; }
            set { this.ViewState["SolutionID"] = value; }
        }

        protected string RangesCode
        {
            get { return this.ViewState["RangesCode"] == null ? string.Empty : this.ViewState["RangesCode"].ToString(); }
            set { this.ViewState["RangesCode"] = value; }
        }

        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            // Compares string forms, so any stored value other than MaxScore reads back as
            // WeightValue, and so does a missing entry.
            get { return (this.ViewState["ObjectiveWeightType"] != null && this.ViewState["ObjectiveWeightType"].ToString() == ObjectiveWeightEnum.MaxScore.ToString() ? ObjectiveWeightEnum.MaxScore : ObjectiveWeightEnum.WeightValue); }

            set { this.ViewState["ObjectiveWeightType"] = value; }
        }

        protected string MaxWeight
        {
            // Defaults to "100" when unset. Page_Load writes either "100" for weight percentages
            // or the solution's maximum score.
            get { return this.ViewState["MaxWeight"] == null ? "100" : this.ViewState["MaxWeight"].ToString(); }
            set { this.ViewState["MaxWeight"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included; everything inside the IsPostBack check
            // runs only on the first request.
            PrepareResources(typeof(ObjectiveChildModify)); //加载静态资源
            if (!IsPostBack)
            {
                int markID = SystemManager.K3Log.LogStart(this);
                // An absent or empty id shows an alert and closes the window before any record is
                // loaded. A non-empty value that is not a valid Guid makes the Guid constructor
                // throw.
                if (Request.QueryString["id"] != null && Request.QueryString["id"].Length > 0)
                {
                    ObjectiveID = new Guid(Request.QueryString["id"]);
                }
                else
                {
                    this.ltScript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036042552") + "');window.close();";
                    return;
                }

                Objective objec = Objective.GetObjective(ObjectiveID);
                ParentID = objec.ParentID;
                PeriodID = objec.PeriodID;
                PerformerID = objec.performerID;
                // The group is looked up by the pair of period and performer read from the
                // objective just loaded.
                GroupID = PeriodKPICategoryGroup.GetGroupId(PeriodID, PerformerID);
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emPerformer = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(PerformerID);
                this.txtPerformer.Text = emPerformer.Name;
                this.txtPerformerPosition.Text = emPerformer.PrimaryPosition.Name;
                PositionID = emPerformer.PrimaryPosition.ID;
                // The creator is the logged-in employee, not a creator stored on the objective. So
                // the self check below compares the current user with the performer.
                CreatorID = WebUtils.CurrentEmployee.ID;

                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emCreator = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee.GetEmployee(CreatorID);
                this.txtCreator.Text = emCreator.Name;
                this.txtCreatorPosition.Text = emCreator.PrimaryPosition.Name;
                if (CreatorID == PerformerID)
                {
                    this.hdIsSelf.Value = "true";
                }

                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period period = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period.GetPeriod(PeriodID);
                this.txtSolution.Text = period.Solution.Name;
                this.txtPeriod.Text = period.Name;
                SolutionID = period.Solution.Id;
                ObjectiveWeightType = period.Solution.ObjectiveWeightType;

                // Example: a WeightValue solution gives MaxWeight "100", so weights are
                // percentages. A MaxScore solution whose MaxScore is 120 gives "120".
                if (ObjectiveWeightType == ObjectiveWeightEnum.WeightValue)
                {
                    MaxWeight = "100";
                }
                else
                {
                    MaxWeight = period.Solution.MaxScore.ToString();
                }

                // Only the TypeAndDirect and TypeAndDecompose send types turn on KPI categories;
                // every other send type turns them off.
                if (period.Solution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndDirect || period.Solution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndDecompose)
                {
                    IsUseKPICategory = true;
                }
                else
                {
                    IsUseKPICategory = false;
                }

                // The parent's code, category, formatted validity dates, appraiser, weight and
                // send-down flag are kept in view state so they persist across postbacks. The
                // dates are written as yyyy-MM-dd strings.
                Objective objecP = Objective.GetObjective(ParentID);

                ViewState["parentCode"] = objecP.Code;
                ViewState["parentCategoryID"] = objecP.ObjectiveCategoryID;
                ViewState["parentCategoryName"] = objecP.ObjectiveCategoryName;
                ViewState["parentBeginDate"] = string.Format("{0:yyyy-MM-dd}", objecP.ValidFrom);
                ViewState["parentEndDate"] = string.Format("{0:yyyy-MM-dd}", objecP.ValidTo);
                ViewState["parentAppraiser"] = objecP.Appraiser;
                ViewState["parentWeight"] = objecP.Weight;
                ViewState["IsSendDown"] = objecP.IsSendDown;
                // Stores the permission code string that WebUtils returns for a fixed Guid.
                RangesCode = WebUtils.GetPermissionCodeString(new Guid("CA4E8920-7C72-4219-92E9-AB3FE288B622"));

                dgItemList.DisplayIndexColumn = false;
                dgItemList.ShowKDGridFooter = false;
                // Columns must exist before DataBind. The grid's rows come from
                // dgItemList_GetDataSource, which is wired in InitializeComponent.
                InitGrid();
                dgItemList.DataBind();
                KDSpreadBind();

               // The edit checks run after binding, so the data is rendered before the emitted
               // script alerts and closes the window. Each check replaces ltScript.Text instead of
               // appending to it.
               if( objec.IsRefSolution )
               {
                    this.ltScript.Text = "alert('" + HRResource.GetResource( "对不起，该指标由考核方案统一下达，不可以修改！", "009036042568" ) + "');m_dictReturn=null;window.close();";
                    return;
               }
               // Editing is allowed only while the period status is OnGoing; any other status
               // closes the window.
               if( period.Status != PeriodStatus.OnGoing )
               {
                   this.ltScript.Text = "alert('" + HRResource.GetResource( "对不起，该目标所在考核周期正在考核，或者考核完成，不可以修改！", "009036042565" ) + "');m_dictReturn=null;window.close();";
                   return;
               }
               if( period.Solution.KPICategoryAndSendType == TypeAndSendEnum.DirectSend )
               {
                   this.ltScript.Text = "alert('" + HRResource.GetResource( "对不起，该周期的指标由考核方案统一下达，本人不可以修改目标！", "009036042566" ) + "');m_dictReturn=null;window.close();";
               }
               if( period.Solution.ObjectiveCreateMode == ObjectiveCreateMode.Appointed && PerformerID == CreatorID )
               {
                   this.ltScript.Text = "alert('" + HRResource.GetResource( "对不起，只有直接上级或者指定人可以修改目标，本人不可以修改目标！", "009036042567" ) + "');m_dictReturn=null;window.close();";
                   return;
               }

                // The log entry is closed only when none of the early returns above were taken.
                SystemManager.K3Log.LogEnd(markID, 0);
            }
        }

        /// <summary>
        /// Handlers are wired before base.OnInit, so the Load subscription exists before the page's
        /// load stage fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            this.btnOK.Text = HRResource.GetResource( "确定", "009036039732" );
            this.btnCancel.Text = HRResource.GetResource("取消","009036039579");
        }


        #region 构建DataGrid
        /// <summary>
        /// DataGrid数据绑定
        /// </summary>
        private void InitGrid()
        {
            // The session language code is lowercased and passed with a fixed Guid, so captions
            // and widths come back in the current language.
            string lcid = this.Session["CurrentLanguage"].ToString().ToLower();
            DataTable dt = new DataTable();
            APConfigureItemObjective configItem = new APConfigureItemObjective();
            dt = configItem.GetDisplayItemInfoData(new Guid("9FE093D6-94A3-493A-8C95-64EFD9ADC607"), lcid);

            // An empty configuration table adds no bound columns; the grid then shows only columns
            // declared in markup.
            if (dt.Rows.Count > 0)
            {
                string fieldname = "";
                string fieldCaption = "";
                string fieldWidth = "";
                foreach (DataRow drow in dt.Rows)
                {
                    fieldname = drow["FRefFieldName"].ToString();//字段名称
                    // Sequence, decompose and essentiality fields are never shown in this
                    // read-only parent grid.
                    if (fieldname.ToUpper() == "FSEQUENCE")
                        continue;
                    if (fieldname.ToUpper() == "FDECOMPOSE")
                        continue;
                    if (fieldname.ToUpper() == "ESSENTIALITYNAME")
                        continue;
                    // Only one of the two weight columns survives: MaxScore drops OBJECTIVEWEIGHT
                    // and WeightValue drops OBJECTIVEMAXSCORE.
                    if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
                        if (fieldname.ToUpper() == "OBJECTIVEWEIGHT")
                            continue;
                    if (ObjectiveWeightType == ObjectiveWeightEnum.WeightValue)
                        if (fieldname.ToUpper() == "OBJECTIVEMAXSCORE")
                            continue;
                    fieldCaption = drow["FDefinedName"].ToString();   //自定义名称
                    fieldWidth = drow["FElementWidth"].ToString();   //宽度
                    BoundColumn bc = new BoundColumn();
                    bc.HeaderText = fieldCaption;
                    // Both weight captions bind to the same Weight property. The header text is
                    // what tells the user whether it is a percentage or a score.
                    if (fieldname.ToUpper() == "OBJECTIVEWEIGHT" || fieldname.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        bc.DataField = "Weight";
                    }
                    else
                    {
                        bc.DataField = fieldname;
                    }
                    // Content and Comment get no fixed header width; every other column takes the
                    // configured FElementWidth as a Unit string.
                    if (fieldname.ToUpper() != "CONTENT" && fieldname.ToUpper() != "COMMENT")
                    {
                        bc.HeaderStyle.Width = new Unit(fieldWidth);
                    }
                    this.dgItemList.Columns.Add(bc);
                } 
            }
        }
       
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only data rows are reformatted; header, footer and other item types are left alone.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string cellText = "";
                // Starts at cell 1, and reads Columns[i] as a BoundColumn on the assumption that
                // cell positions match column positions. Every column from index 1 on must
                // therefore be a BoundColumn.
                for (int i = 1; i < e.Item.Cells.Count; i++)
                {
                    cellText = e.Item.Cells[i].Text;
                    BoundColumn bc = (BoundColumn)dgItemList.Columns[i];
                    switch (bc.DataField.ToUpper())
                    {
                        case "VALIDFROM":
                        case "VALIDTO":
                            // Dates are shown with the server culture's short date pattern.
                            e.Item.Cells[i].Text = Convert.ToDateTime(cellText).ToShortDateString();
                            break;
                        case "CONTENT":
                        case "COMMENT":
                            // "&nbsp;" is the text an empty bound cell gets, so it is kept as is.
                            // Other text is HTML-encoded, and then each newline becomes <br> so
                            // line breaks show.
                            e.Item.Cells[i].Text = cellText == "&nbsp;" ? cellText : HttpUtility.HtmlEncode(cellText).Replace("\n", "<br>");
                            break;
                        case "WEIGHT":
                            // Example: a cell holding "12.5" becomes "12.50" under MaxScore and
                            // "12.50%" under WeightValue. A non-numeric cell would make
                            // decimal.Parse throw.
                            if (ObjectiveWeightType==ObjectiveWeightEnum.MaxScore)
                            {
                                e.Item.Cells[i].Text = decimal.Parse(cellText).ToString("0.00");
                            }
                            else
                            {
                                e.Item.Cells[i].Text = decimal.Parse(cellText).ToString("0.00")+"%";
                            }
                            break;
                    }
                }
            }
        }

        #endregion

        #region Grid1功能
        /// <summary>
        /// 初始化DataGrid1
        /// </summary>
        private ArrayList GetDatasource()
        {
            // The list holds only the parent objective, so the grid always has exactly one row.
            ArrayList arrData = new ArrayList();
            arrData.Add(Objective.GetObjective(ParentID));
            return arrData;
        }

        /// <summary>
        /// 取得数据源
        /// </summary>
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            this.dgItemList.DataSource = GetDatasource();
            // Rows are keyed by the objective's ID property.
            this.dgItemList.DataKeyField = "ID";
        }

        #endregion

        #region KDSpread
        private void KDSpreadBind()
        {
            // The spreadsheet shows a serial column and column headers, and fills its container at
            // a fixed 30-pixel row height.
            KDSpread1.RowHeight = 30;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.CtrlID = "KDSpread1";

            StringBuilder strHeader = new StringBuilder();
            StringBuilder strfield = new StringBuilder();
            StringBuilder strCtrlType = new StringBuilder();
            StringBuilder strCols = new StringBuilder();
            StringBuilder strColsHidden = new StringBuilder();
            // Five parallel pipe-delimited strings describe the columns: headers, fields, cell
            // types, widths and hidden fields. The first four must have the same number of
            // segments in the same order, starting with an ID column of width 0 that is also
            // listed as hidden.
            strHeader.Append("ID|");
            strfield.Append("ID|");
            strCtrlType.Append("ID|");
            strCols.Append("0|");
            strColsHidden.Append("ID|");

            DataTable dtItem = new DataTable();
            APConfigureItemObjective configItem = new APConfigureItemObjective();
            // Unlike InitGrid, this call passes an empty language and uses GetItemInfoData, which
            // also returns the FIsDisplay flag.
            dtItem = configItem.GetItemInfoData(new Guid("9FE093D6-94A3-493A-8C95-64EFD9ADC607"), "");

            if (dtItem.Rows.Count > 0)
            {
                string fieldref = "";
                string fieldname = "";
                string fieldIsSatisfy = "";

                foreach (DataRow drow in dtItem.Rows)
                {
                    fieldref = drow["FRefFieldName"].ToString();//原字段名称
                    fieldname = drow["FDefinedName"].ToString();//自定义字段名称
                    // A flag of "0" adds the field to the hidden list; any other value leaves it
                    // visible. Either way the column is still added to the other four strings.
                    fieldIsSatisfy = drow["FIsDisplay"].ToString();//是否隐藏
                    // This applies the same weight-type filter as InitGrid, so at most one weight
                    // column reaches the switch.
                    if ((ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)&&(fieldref.ToUpper() == "OBJECTIVEWEIGHT"))
                        continue;  //指标权重
                    if ((ObjectiveWeightType == ObjectiveWeightEnum.WeightValue) && (fieldref.ToUpper() == "OBJECTIVEMAXSCORE"))
                        continue;  //指标满分值

                    // Field names not listed in this switch get no column at all. Several cases
                    // map a configured name to a different data field, for example REMARK to
                    // FRemark.
                    switch (fieldref.ToUpper())
                    {
                        case "CODE":
                            strHeader.Append(fieldname + "|");
                            strfield.Append(fieldref + "|");
                            strCtrlType.Append(fieldref + "|");
                            strCols.Append("10|");
                            // Example: a Code row with defined name "Code" and FIsDisplay "0"
                            // appends "Code|" to the header, field and type strings, "10|" to the
                            // widths, and "Code|" to the hidden list.
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append(fieldref + "|");
                            }
                            break;
                        case "OBJECTIVECATEGORYNAME":
                            // Headers that end in "(*)" mark the category, content and weight
                            // columns. The category column binds to Name, not to the configured
                            // field name.
                            strHeader.Append(fieldname + "(*)" + "|");
                            strfield.Append("Name" + "|");
                            strCtrlType.Append("Name" + "|");
                            strCols.Append("10|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append("Name" + "|");
                            }
                            break;
                        case "CONTENT":
                            strHeader.Append(fieldname + "(*)" + "|");
                            strfield.Append(fieldref + "|");
                            strCtrlType.Append(fieldref + "|");
                            strCols.Append("15|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append(fieldref + "|");
                            }
                            break;
                        case "COMMENT":
                            strHeader.Append(fieldname + "|");
                            strfield.Append(fieldref + "|");
                            strCtrlType.Append(fieldref + "|");
                            strCols.Append("15|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append(fieldref + "|");
                            }
                            break;
                        case "VALIDFROM":
                        case "VALIDTO":
                            strHeader.Append(fieldname + "|");
                            strfield.Append(fieldref + "|");
                            // A "=Date" suffix on a field gives it a date cell type; untyped
                            // fields use the default cell.
                            strCtrlType.Append(fieldref + "=Date|");
                            strCols.Append("10|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append(fieldref + "|");
                            }
                            break;  //生效日期、失效日期
                        case "REMARK":
                            strHeader.Append(fieldname + "|");
                            strfield.Append("FRemark" + "|");
                            strCtrlType.Append("FRemark" + "|");
                            strCols.Append("10|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append("FRemark" + "|");
                            }
                            break;
                        case "OBJECTIVEWEIGHT":
                        case "OBJECTIVEMAXSCORE":
                            strHeader.Append(fieldname + "(*)" + "|");
                            strfield.Append("Weight" + "|");
                            // Weight and max score share the Weight field with a Float cell and a
                            // narrower width of 8.
                            strCtrlType.Append("Weight=Float" + "|");
                            strCols.Append("8|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append("Weight" + "|");
                            }
                            break;  //指标权重、指标满分值
                        case "APPRAISER":
                            strHeader.Append(fieldname + "|");
                            strfield.Append("FAppraiser" + "|");
                            strCtrlType.Append("FAppraiser" + "|");
                            strCols.Append("10|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append("FAppraiser" + "|");
                            }
                            break;
                        case "ISSENDDOWNSTRING":
                            strHeader.Append(fieldname + "|");
                            strfield.Append("IsSendDown" + "|");
                            // The ComboBox cell type takes its options from the IsSendDown entry
                            // set in ComboBoxDataSource_Str below.
                            strCtrlType.Append("IsSendDown=ComboBox" + "|");
                            strCols.Append("10|");
                            if (fieldIsSatisfy == "0")
                            {
                                strColsHidden.Append("IsSendDown" + "|");
                            }
                            break;
                    }
                }
            }
            // Identifier and reference columns are always appended after the configured ones, with
            // width 0 and all listed as hidden. Client code can therefore rely on them being
            // present whatever the configuration says.
            strHeader.Append("ObjectiveCategoryID" + "|");
            strfield.Append("ObjectiveCategoryID" + "|");
            strCtrlType.Append("ObjectiveCategoryID" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("ObjectiveCategoryID" + "|");
            strHeader.Append("RefCategory" + "|");
            strfield.Append("RefCategory" + "|");
            strCtrlType.Append("RefCategory" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("RefCategory" + "|");
            strHeader.Append("RefCategoryID" + "|");
            strfield.Append("RefCategoryID" + "|");
            strCtrlType.Append("RefCategoryID" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("RefCategoryID" + "|");
            strHeader.Append("KPIID" + "|");
            strfield.Append("KPIID" + "|");
            strCtrlType.Append("KPIID" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("KPIID" + "|");
            strHeader.Append("DutyID" + "|");
            strfield.Append("DutyID" + "|");
            strCtrlType.Append("DutyID" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("DutyID" + "|");
            strHeader.Append("CompetenceID" + "|");
            strfield.Append("CompetenceID" + "|");
            strCtrlType.Append("CompetenceID" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("CompetenceID" + "|");
            strHeader.Append("RefObjID" + "|");
            strfield.Append("RefObjID" + "|");
            strCtrlType.Append("RefObjID" + "|");
            strCols.Append("0" + "|");
            strColsHidden.Append("RefObjID" + "|");
            
            // The last column has no trailing pipe, so none of the strings ends in an empty
            // segment.
            strHeader.Append("IsRefSolution");
            strfield.Append("IsRefSolution");
            strCtrlType.Append("IsRefSolution");
            strCols.Append("0");
            strColsHidden.Append("IsRefSolution");
            
            KDSpread1.HeaderText = strHeader.ToString();
            KDSpread1.FieldText = strfield.ToString();
            KDSpread1.CellTypes = strCtrlType.ToString();
            KDSpread1.ColsWidth = strCols.ToString();
            // The hidden list goes to a hidden input rather than to a spreadsheet property.
            hdSpreadHiddenCol.Value = strColsHidden.ToString();

            // The combo source uses the form field=XML, which ties the XML options to the
            // IsSendDown column.
            KDSpread1.ComboBoxDataSource_Str = "IsSendDown=" + Init_DDLSendDown() +"";

            // Rows are all child objectives of the parent, fetched fresh on every bind.
            KDSpread1.DataSource = Objective.GetChildObjectiveList(ParentID);
        }

        /// <summary>
        /// Builds the option XML for the send-down combo. Its two items have the values False and
        /// True, which match the boolean IsSendDown data, and their display names come from
        /// localized resources.
        /// </summary>
        private string Init_DDLSendDown()
        {
            StringBuilder strXml = new StringBuilder();
            strXml.Append("<SPComboBox>");
            strXml.Append("<Items><Name>" + HRResource.GetResource("暂不下达", "009036042544") + "</Name><Value>False</Value></Items>");
            strXml.Append("<Items><Name>" + HRResource.GetResource("下达", "009036042545") + "</Name><Value>True</Value></Items>");
            strXml.Append("</SPComboBox>");
            return strXml.ToString();
        }
        #endregion
}
}
