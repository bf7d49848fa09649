/*
 * Shows one parent objective and its child objectives for a performer and appraisal period, in a
 * popup window. On first load, Page_Load reads parentID, periodID and performerID from the request
 * and loads the period, its solution, the performer and the logged-in creator. It stores ids, the
 * weighting mode and parent objective details in ViewState for later postbacks. It then builds a
 * read-only grid of the parent objective (InitGrid with the dgItemList handlers) and the child
 * objective spread (KDSpreadBind). The columns of both come from configured item rows filtered by
 * the weighting mode. Only after both are bound does it check period status, the send-down setting
 * and the creation mode, emitting a script that alerts and closes the window when child objectives
 * may not be created.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.Appraisal
{
    public class ObjectiveChildCreate : KDBasePage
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
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSpreadHiddenCol;

        #region 属性
        /// <summary>
        /// This and the other id properties read Guid.Empty when unset; ParentID, PeriodID,
        /// PerformerID and CreatorID make the round trip through ToString and the Guid constructor.
        /// </summary>
        protected Guid ParentID
        {
            get
            {
                if (ViewState["ParentID"] != null)
                {
                    return new Guid(ViewState["ParentID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["ParentID"] = value;
            }
        }
        protected Guid PeriodID
        {
            get
            {
                if (ViewState["PeriodID"] != null)
                {
                    return new Guid(ViewState["PeriodID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PeriodID"] = value;
            }
        }
        protected Guid PerformerID
        {
            get
            {
                if (ViewState["PerformerID"] != null)
                {
                    return new Guid(ViewState["PerformerID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PerformerID"] = value;
            }
        }
        /// <summary>
        /// Unlike ParentID and the others, this is read back by a direct cast, so whatever is
        /// stored under "GroupID" must be a boxed Guid.
        /// </summary>
        protected Guid GroupID
        {
            get
            {
                if (ViewState["GroupID"] == null)
                    return System.Guid.Empty;
                else
                    return (System.Guid)ViewState["GroupID"];
            }
            set
            {
                ViewState["GroupID"] = value;
            }
        }
        protected Guid CreatorID
        {
            get
            {
                if (ViewState["CreatorID"] != null)
                {
                    return new Guid(ViewState["CreatorID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["CreatorID"] = value;
            }
        }
        /// <summary>
        /// False when unset; Page_Load sets it true only for the solution types IsUseSendDownNo and
        /// IsUseSendDownYes.
        /// </summary>
        protected bool IsUseKPICategory
        {
            get
            {
                return (ViewState["IsUseKPICategory"] != null
                    && Convert.ToBoolean(ViewState["IsUseKPICategory"]));
            }
            set { ViewState["IsUseKPICategory"] = value; }
        }
        /// <summary>
        /// The performer's primary position id, read back by a direct cast like SolutionID below.
        /// </summary>
        protected Guid PositionID
        {
            get 
            {
                if (ViewState["PositionID"] != null)
                {
                    return (Guid)ViewState["PositionID"];
                }
                return Guid.Empty;
            }
            set { ViewState["PositionID"] = value; }
        }
        protected Guid SolutionID
        {
            get
            {
                if (ViewState["SolutionID"] != null)
                {
                    return (Guid)ViewState["SolutionID"];
                }
                return Guid.Empty;
            }
            set { ViewState["SolutionID"] = value; }
        }
        /// <summary>
        /// Permission code text fetched on first load; reads as an empty string when unset.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// Stored as the enum value but read by comparing its text with "MaxScore", so a missing
        /// value or any other value reads as Weight. InitGrid, the item formatting and KDSpreadBind
        /// all branch on it.
        /// </summary>
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            get
            {
                if (ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                else
                {
                    return ObjectiveWeightEnum.Weight;
                }
            }
            set
            {
                ViewState["ObjectiveWeightType"] = value;
            }
        }
        /// <summary>
        /// Upper bound kept as text: "100" when unset or in Weight mode, otherwise the solution's
        /// MaxScore, for example "150" for a max score of 150.
        /// </summary>
        protected string MaxWeight
        {
            get
            {
                if (ViewState["MaxWeight"] != null)
                {
                    return ViewState["MaxWeight"].ToString();
                }
                return "100";
            }
            set
            {
                ViewState["MaxWeight"] = value;
            }
        }
        /// <summary>
        /// False when unset; Page_Load decides its value from the current user.
        /// </summary>
        protected bool IsCurrentUser
        {
            get
            {
                return (ViewState["IsCurrentUser"] != null
                    && (bool)ViewState["IsCurrentUser"]);
            }
            set
            {
                ViewState["IsCurrentUser"] = value;
            }
        }
        #endregion

        #region 界面事件
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ObjectiveChildCreate));
            if (!IsPostBack)
            {
                // Paired with the LogEnd call at the end of this block, which runs only when none
                // of the checks returns early.
                int li_Log = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);

                // All three ids are required; if any is missing, the script alerts and closes
                // before any lookup is made.
                if (Request["parentID"] == null || Request["periodID"] == null || Request["performerID"] == null)
                {
                    ltScript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036042552") + "');window.close();";
                    return;
                }
                ParentID = new Guid(Request["parentID"].ToString());
                PeriodID = new Guid(Request["periodID"].ToString());
                PerformerID = new Guid(Request["performerID"].ToString());

                // Group id looked up from the period and performer pair and kept for later
                // requests.
                GroupID = PeriodKPICategoryGroup.GetGroupId(PeriodID, PerformerID);

                Period period = Period.GetPeriod(PeriodID);
                Solution solution = period.Solution;

                //被考核对象、职位
                Employee ratee = Employee.GetEmployee(PerformerID);
                txtPerformer.Text = ratee.Name;
                txtPerformerPosition.Text = ratee.PrimaryPosition.Name;
                // The position comes from the performer, not from the creator.
                PositionID = ratee.PrimaryPosition.ID;

                //考核对象、职位
                CreatorID = WebUtils.CurrentEmployee.ID;
                Employee creator = Employee.GetEmployee(CreatorID);
                txtCreator.Text = creator.Name;
                txtCreatorPosition.Text = creator.PrimaryPosition.Name;
                // Starts true and is cleared only when there is a current user whose owner
                // employee differs from the performer; with no current user it stays true.
                IsCurrentUser = true;
                //当前登录用户的权限
                User user = WebUtils.CurrentUser;
                if (user != null)
                {
                    Guid employeeID = user.Owner.ID;
                    if (PerformerID != employeeID)
                    {
                        IsCurrentUser = false;
                    }
                }            
                //考核方案、考核周期
                txtSolution.Text = period.Solution.Name;
                txtPeriod.Text = period.Name;
                SolutionID = period.Solution.Id;
                ObjectiveWeightType = period.Solution.ObjectiveWeightType;
                // Weight mode caps at 100, while MaxScore mode caps at the solution's MaxScore.
                if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                {
                    MaxWeight = "100";
                }
                else
                {
                    MaxWeight = period.Solution.MaxScore.ToString();
                }

                if (period.Solution.KPICategoryAndSendType == TypeAndSendEnum.IsUseSendDownNo
                   || period.Solution.KPICategoryAndSendType == TypeAndSendEnum.IsUseSendDownYes)
                {
                    IsUseKPICategory = true;
                }
                else
                {
                    IsUseKPICategory = false;
                }  

                Objective objective = Objective.GetObjective(ParentID);

                // Parent objective fields and the period's dates, formatted as yyyy-MM-dd, are
                // kept in ViewState under fixed keys for later requests.
                ViewState["parentCode"] = objective.Code;
                ViewState["parentCategoryID"] = objective.ObjectiveCategoryID;
                ViewState["parentCategoryName"] = objective.ObjectiveCategoryName;
                ViewState["parentBeginDate"] = string.Format("{0:yyyy-MM-dd}", period.ValidFrom);
                ViewState["parentEndDate"] = string.Format("{0:yyyy-MM-dd}", period.ValidTo);
                ViewState["parentAppraiser"] = objective.Appraiser;
                ViewState["parentWeight"] = objective.Weight;
                ViewState["IsSendDown"] = objective.IsSendDown;

                // Permission code text returned by WebUtils for a fixed id, stored as RangesCode.
                RangesCode = WebUtils.GetPermissionCodeString(new Guid("CA4E8920-7C72-4219-92E9-AB3FE288B622"));

                // The index column and footer are turned off before any columns are added.
                dgItemList.DisplayIndexColumn = false;
                dgItemList.ShowKDGridFooter = false;
                // InitGrid must add the columns before DataBind; the rows come from
                // dgItemList_GetDataSource.
                InitGrid();
                dgItemList.DataBind();
                KDSpreadBind();

                // These checks run after both grids are bound, so the page data is already set up
                // when the script alerts and closes the window.
                if (period.Status == PeriodStatus.Closing)
                {
                    //正在考核的周期不能创建子目标
                    //考核完成的周期不能创建子目标
                    ltScript.Text = "alert('" + HRResource.GetResource("当前选中的考核周期正在考核中，不能建立子目标！", "009036042553") + "');m_dictReturn=null;window.close();";
                    return;
                }
                else if (period.Status == PeriodStatus.End)
                {
                    ltScript.Text = "alert('" + HRResource.GetResource("当前选中的考核周期已经考核完成，不能建立子目标！", "009036042554") + "');m_dictReturn=null;window.close();";
                    return;
                }
                // When the solution uses IsUseSendDownYes, children can be created only after the
                // period's objectives have been sent down.
                if (solution.KPICategoryAndSendType == TypeAndSendEnum.IsUseSendDownYes
                    && period.SendDownType == PeriodSendDownType.UnSendDown)
                {
                    ltScript.Text = "alert('" + HRResource.GetResource("该周期的指标在考核方案中还未统一下达，不能建立子目标！", "009036042555") + "');m_dictReturn=null;window.close();";
                    return;
                }
                // FormSendUnderYes refuses child creation in every case.
                if (solution.KPICategoryAndSendType == TypeAndSendEnum.FormSendUnderYes)
                {
                    ltScript.Text = "alert('" + HRResource.GetResource("该周期的指标由考核方案统一下达，不能建立子目标！", "009036042556") + "');m_dictReturn=null;window.close();";
                    return;
                }
                // In OnlySuperior mode the logged-in employee may not create children under their
                // own objectives.
                if (solution.ObjectiveCreateMode == ObjectiveCreateMode.OnlySuperior
                        && CreatorID == PerformerID)
                {
                    ltScript.Text = "alert('" + HRResource.GetResource("对不起，只有上级可以创建子目标，本人不可以建立子目标！", "009036042557") + "');m_dictReturn=null;window.close();";
                    return;
                }


                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(li_Log, 0);
            }
        }
        #endregion

        #region  Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            // 
            // btnOK
            // 
            this.btnOK.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            // 
            // btnCancel
            // 
            this.btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
        #endregion
        #region  创建GRID类
        /// <summary>
        /// Adds one bound column to dgItemList for each display item row of a fixed configuration
        /// id in the session language; nothing is added when there are no rows.
        /// </summary>
        private void InitGrid()
        {
            // Session["CurrentLanguage"] must be set; its lower-cased value is passed to the item
            // lookup.
            string ls_Lang = Session["CurrentLanguage"].ToString().ToLower();
            System.Data.DataTable dt = new System.Data.DataTable();
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.APConfigureItemObjective itemObjective = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.APConfigureItemObjective();
            dt = itemObjective.GetDisplayItemInfoData(new Guid("9FE093D6-94A3-493A-8C95-64EFD9ADC607"), ls_Lang);
            if (dt.Rows.Count > 0)
            {
                string li_ColID = "";
                string ls_ColName = "";
                string ls_Width = "";
                foreach (System.Data.DataRow lr_Row in dt.Rows)
                {
                    li_ColID = lr_Row["FRefFieldName"].ToString();
                    // Sequence, decompose and essentiality items never become columns here.
                    if (li_ColID.ToUpper() == "FSEQUENCE" || li_ColID.ToUpper() == "FDECOMPOSE" || li_ColID.ToUpper() == "ESSENTIALITYNAME")
                    {
                        continue;
                    }
                    // Only one of the two weight items is kept, chosen by weighting mode: MaxScore
                    // drops OBJECTIVEWEIGHT and Weight drops OBJECTIVEMAXSCORE.
                    if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore && li_ColID.ToUpper() == "OBJECTIVEWEIGHT")
                    {
                        continue;
                    }
                    if (ObjectiveWeightType == ObjectiveWeightEnum.Weight && li_ColID.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        continue;
                    }

                    ls_ColName = lr_Row["FDefinedName"].ToString();
                    ls_Width = lr_Row["FElementWidth"].ToString();

                    System.Web.UI.WebControls.BoundColumn lk_BoundColumn = new System.Web.UI.WebControls.BoundColumn();
                    lk_BoundColumn.HeaderText = ls_ColName;
                    // Both weight items bind to the objective's Weight, so one value shows either
                    // as a weight or as a score.
                    if (li_ColID.ToUpper() == "OBJECTIVEWEIGHT" || li_ColID.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        lk_BoundColumn.DataField = "Weight";
                    }
                    else
                    {
                        lk_BoundColumn.DataField = li_ColID;
                    }

                    // Content and comment get no fixed header width; other columns take
                    // FElementWidth as a Unit string, where a plain number such as "80" means 80
                    // pixels.
                    if (li_ColID.ToUpper() != "CONTENT" && li_ColID.ToUpper() != "COMMENT")
                    {
                        lk_BoundColumn.HeaderStyle.Width = new System.Web.UI.WebControls.Unit(ls_Width);
                    }
                    dgItemList.Columns.Add(lk_BoundColumn);
                }
            }
        }
        /// <summary>
        /// Formats only data rows, choosing the rule from each column's DataField.
        /// </summary>
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string text = "";
                // Cell 0 is skipped, and each later cell is paired with dgItemList.Columns[i] cast
                // to BoundColumn, so cells and columns must line up by index.
                for (int i = 1; i < e.Item.Cells.Count; i++)
                {
                    text = e.Item.Cells[i].Text;
                    BoundColumn column = (BoundColumn)dgItemList.Columns[i];
                    switch (column.DataField.ToUpper())
                    {
                        case "VALIDFROM":
                        case "VALIDTO":
                            // Dates are shown in the server culture's short date format.
                            e.Item.Cells[i].Text = Convert.ToDateTime(text).ToShortDateString();
                            break;
                        case "CONTENT":
                        case "COMMENT":
                            // The "&nbsp;" that an empty cell renders as is left alone; any other
                            // text is HTML-encoded and its newlines become <br>.
                            e.Item.Cells[i].Text = text == "&nbsp;" ? text : Server.HtmlEncode(text).Replace("\n", "<br>");
                            break;
                        case "WEIGHT":
                            if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
                            {
                                // Two decimals in both modes: 12.5 becomes "12.50", and Weight
                                // mode adds "%" to give "12.50%".
                                e.Item.Cells[i].Text = decimal.Parse(text).ToString("0.00");
                            }
                            else
                            {
                                e.Item.Cells[i].Text = decimal.Parse(text).ToString("0.00") + "%";
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region 创建数据集
        /// <summary>
        /// A one-element list holding the parent objective, so the grid shows exactly one row.
        /// </summary>
        System.Collections.ArrayList GetDatasource()
        {
            System.Collections.ArrayList dataSourceito = new System.Collections.ArrayList();
            dataSourceito.Add(Objective.GetObjective(ParentID));            
            return dataSourceito;
        }
        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            dgItemList.DataSource = GetDatasource();
            // Rows are keyed by the objective's ID property.
            dgItemList.DataKeyField = "ID";
        }
        #endregion

        #region 绑定Spead
        /// <summary>
        /// Configures the child objective spread by building five pipe-separated lists: headers,
        /// field names, cell types, widths and hidden columns. Each item that is kept adds one
        /// entry to each of the first four lists, so their positions line up. The hidden list gets
        /// an entry only when FIsDisplay is "0".
        /// </summary>
        private void KDSpreadBind()
        {
            this.KDSpread1.RowHeight = 30;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";      

            this.KDSpread1.ShowSerialColumn = true;
            this.KDSpread1.ShowColHeaders = true;
            this.KDSpread1.CtrlID = "KDSpread1";

            StringBuilder headerText = new StringBuilder();
            StringBuilder fieldText = new StringBuilder();
            StringBuilder cellTypes = new StringBuilder();
            StringBuilder colWidth = new StringBuilder();
            StringBuilder hiddenCol = new StringBuilder();

            // A leading ID column with width 0, always listed as hidden.
            headerText.Append("ID|");
            fieldText.Append("ID|");
            cellTypes.Append("ID|");
            colWidth.Append( "0|");
            hiddenCol.Append("ID|");

            {
                System.Data.DataTable dt = new System.Data.DataTable();
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.APConfigureItemObjective itemObjective = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.APConfigureItemObjective();
                // Unlike InitGrid, this reads all item rows with an empty language argument and
                // hides undisplayed ones through FIsDisplay instead of skipping them.
                dt = itemObjective.GetItemInfoData(new Guid("9FE093D6-94A3-493A-8C95-64EFD9ADC607"), "");
                if (dt.Rows.Count > 0)
                {
                    string colID = "";
                    string colName = "";
                    string isDisplay = "";
                    foreach (System.Data.DataRow lr_Row in dt.Rows)
                    {
                        colID = lr_Row["FRefFieldName"].ToString();
                        colName = lr_Row["FDefinedName"].ToString();
                        isDisplay = lr_Row["FIsDisplay"].ToString();

                        // Same weighting-mode filter as InitGrid, so only one weight column
                        // reaches the spread.
                        if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore && colID.ToUpper() == "OBJECTIVEWEIGHT")
                        {
                            continue;
                        }
                        if (ObjectiveWeightType == ObjectiveWeightEnum.Weight && colID.ToUpper() == "OBJECTIVEMAXSCORE")
                        {
                            continue;
                        }

                        // Item names not listed here add no column; several map to other field
                        // names, such as OBJECTIVECATEGORYNAME to Name, REMARK to FRemark and
                        // APPRAISER to FAppraiser.
                        switch (colID.ToUpper())
                        {
                            case "CODE":
                                headerText.Append(colName + "|");
                                fieldText.Append(colID + "|");
                                cellTypes.Append(colID + "|");
                                colWidth.Append("10|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append(colID + "|");
                                }
                                break;
                            case "OBJECTIVECATEGORYNAME":
                                // "(*)" is appended to the headers of the category name, content
                                // and weight columns.
                                headerText.Append(colName + "(*)|");
                                fieldText.Append("Name|");
                                cellTypes.Append("Name|");
                                colWidth.Append("10|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append("Name|");
                                }
                                break;
                            case "CONTENT":
                                headerText.Append(colName + "(*)|");
                                fieldText.Append(colID + "|");
                                cellTypes.Append(colID + "|");
                                colWidth.Append("15|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append(colID + "|");
                                }
                                break;
                            case "COMMENT":
                                headerText.Append(colName + "|");
                                fieldText.Append(colID + "|");
                                cellTypes.Append(colID + "|");
                                colWidth.Append("15|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append(colID + "|");
                                }
                                break;
                            case "VALIDFROM":
                            case "VALIDTO":
                                headerText.Append(colName + "|");
                                fieldText.Append(colID + "|");
                                // Cell type entries take the form field or field=Type, for example
                                // "ValidFrom=Date" when FRefFieldName is "ValidFrom".
                                cellTypes.Append(colID + "=Date|");
                                colWidth.Append("10|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append(colID + "|");
                                }
                                break;                          
                            case "REMARK":
                                headerText.Append(colName + "|");
                                fieldText.Append("FRemark|");
                                cellTypes.Append("FRemark|");
                                colWidth.Append("10|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append("FRemark|");
                                }
                                break;
                            case "OBJECTIVEWEIGHT":
                            case "OBJECTIVEMAXSCORE":
                                headerText.Append(colName + "(*)|");
                                fieldText.Append("Weight|");
                                // Both weight items become a Float cell on the Weight field.
                                cellTypes.Append("Weight=Float|");
                                colWidth.Append("8|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append("Weight|");
                                }
                                break;
                            case "APPRAISER":
                                headerText.Append(colName + "|");
                                fieldText.Append("FAppraiser|");
                                cellTypes.Append("FAppraiser|");
                                colWidth.Append("10|");
                                if (isDisplay == "0")
                                {
                                    hiddenCol.Append("FAppraiser|");
                                }
                                break;
                            case "ISSENDDOWNSTRING":
                                {
                                    headerText.Append(colName + "|");
                                    fieldText.Append("IsSendDown|");
                                    // ComboBox cell whose items come from ComboBoxDataSource_Str
                                    // set below.
                                    cellTypes.Append("IsSendDown=ComboBox|");
                                    colWidth.Append("10|");
                                    if (isDisplay == "0")
                                    {
                                        hiddenCol.Append("IsSendDown|");
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                    }
                }
            }

            // Three trailing hidden columns of width 0, with no final pipe; if only a CODE item
            // named "Code" were kept, fieldText would be
            // "ID|Code|ObjectiveCategoryID|RefCategory|RefCategoryID".
            headerText.Append("ObjectiveCategoryID|RefCategory|RefCategoryID");
            fieldText.Append("ObjectiveCategoryID|RefCategory|RefCategoryID");
            cellTypes.Append("ObjectiveCategoryID|RefCategory|RefCategoryID");
            colWidth.Append("0|0|0");
            hiddenCol.Append("ObjectiveCategoryID|RefCategory|RefCategoryID");

            
            this.KDSpread1.HeaderText = headerText.ToString();
            this.KDSpread1.FieldText = fieldText.ToString();
            this.KDSpread1.CellTypes = cellTypes.ToString();
            this.KDSpread1.ColsWidth = colWidth.ToString();
            // The hidden-column list goes to a hidden input field, not to a spread property.
            hdSpreadHiddenCol.Value = hiddenCol.ToString();
            // Combo data for the IsSendDown column, in the form IsSendDown= followed by the XML
            // from Init_DDLSendDown.
            this.KDSpread1.ComboBoxDataSource_Str = "IsSendDown=" + Init_DDLSendDown() + "";

            // The rows are the child objectives of ParentID.
            this.KDSpread1.DataSource = Objective.GetChildObjectiveList(ParentID); ;
        }
		/// <summary>
		/// Builds SPComboBox XML with two localized items, the not-yet-sent-down label with value
		/// False and the send-down label with value True, in that order.
		/// </summary>
		private string Init_DDLSendDown()
		{
			System.Text.StringBuilder lr_StrBui=new System.Text.StringBuilder();
            lr_StrBui.Append("<SPComboBox>");
            lr_StrBui.Append("<Items><Name>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("暂不下达", "009036042544") + "</Name><Value>False</Value></Items>");
            lr_StrBui.Append("<Items><Name>" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("下达", "009036042545") + "</Name><Value>True</Value></Items>");
            lr_StrBui.Append("</SPComboBox>");
			return lr_StrBui.ToString();
		}
		#endregion
    }
}
