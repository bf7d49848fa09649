/*
 * Edits, for one workflow process, which activity may view or act on which other activity, shown
 * as a square grid of check boxes with one row and one column per activity. GetProcess loads the
 * process definition XML into a hidden field and into _xmlDoc. GetDataSources then picks between
 * an empty grid and one filled from the Relation elements of that XML, depending on whether the
 * process already has extended relations for the current OperationType. Both builders fill the
 * pipe-separated header, field, type and width strings that Init_Spread reads afterwards. Saving
 * writes the hidden XML back, reloads it into the workflow client, forces a release of the process
 * and rebuilds the grid.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.BOS.SystemFramework;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Utility;
using System.Xml;
using System.Data.OleDb;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.OM;

using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Recruit;
using Kingdee.ERP.HRMS.BusinessLogic.Recruit;
using Kingdee.ERP.HRMS.BusinessLogic.Appraisal;
using Kingdee.Web.UI.WebControls;
using Kingdee.Erp.Base.Workflow.Client;
using System.Xml.XPath;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Security;
using Kingdee.Erp.Base.Workflow.Model;
using Kingdee.Erp.Base.Workflow;
using Process = Kingdee.Erp.Base.Workflow.Model.Process;

namespace HrWebUIV92.Appraisal
{
    public class AppraisalActivityViewRightEdit : KDBasePage
    {
        #region 页面属性
        /// <summary>
        /// 流程定义的Id
        /// </summary>
        private string _sProcessId;
        /// <summary>
        /// These pipe-separated layout strings are filled by GetDataSourceByProcessDefine or
        /// GetDataSourceByRelationDefine and must all list the columns in the same order.
        /// </summary>
        private string _headerText;
        private string _fieldText;
        private string _cellTypes;
        private string _colsWidth;

        /// <summary>
        /// Set by GetProcess and read by GetDataSourceByRelationDefine, so GetProcess has to run
        /// first within the same request; it is not kept across postbacks.
        /// </summary>
        private XmlDocument _xmlDoc;

        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.Literal ltScript;
        /// <summary>
        /// Carries the process definition XML to the browser and back. lbnSave_Click saves what
        /// this field holds rather than reloading the definition from the server.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdProcessDefXml;
        /// <summary>
        /// Holds relation ids joined with '|': fresh GUIDs for an empty grid, or the Id attributes
        /// of existing Relation elements.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRelationId;
        protected System.Web.UI.WebControls.LinkButton lbnSave;

        /// <summary>
        /// 如果存在节点的相关表，则数据从节点相关表获取
        /// </summary>
        protected bool IsExistActivityExtendedRelation
        {
            get
            {
                // Reads false when nothing has been stored yet.
                return ((ViewState["IsExistActivityExtendedRelation"] != null) && (bool)ViewState["IsExistActivityExtendedRelation"]);
            }
            set { ViewState["IsExistActivityExtendedRelation"] = value; }
        }

        /// <summary>
        /// 操作类型
        /// 节点查看通过里程碑考核节点，则可查看本节点对应的考核结果和里程碑点对应的考核指标的考核结果
        /// 节点数据修订通过里程碑考核节点，则可修订本节点对应的考核结果和里程碑点对应的考核指标的考核结果
        /// 操作通过里程碑考核节点，则可操作里程碑点对应的考核指标
        /// </summary>
        protected string OperationType
        {
            get
            {
                if (ViewState["OperationType"] != null)
                {
                    return ViewState["OperationType"].ToString();
                }

                return "";
            }
            set { ViewState["OperationType"] = value; }
        }

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(AppraisalActivityViewRightEdit));
            // Cleared on every request so a script set by an earlier save does not run again.
            ltScript.Text = "";
            // Read on every request, postbacks included, because _sProcessId is a plain field and
            // is not kept in ViewState.
            _sProcessId = Request["processId"];
            if (!IsPostBack)
            {
                IsExistActivityExtendedRelation = false;
                //得到传入的参数
                OperationType = Request["OperationType"];

                Init_Spread();
            }
        }

        #region Web 窗体设计器生成的代码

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
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbnSave.Click += new System.EventHandler(this.lbnSave_Click);
        }

        #endregion

        /// <summary>
        /// 初始化表格
        /// </summary>
        private void Init_Spread()
        {
            KDSpread1.ExtentX = 1;
            KDSpread1.ExtentY = 18;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.CtrlID = "KDSpread1";

            // Must run before the four assignments below, since it is what fills _headerText,
            // _fieldText, _cellTypes and _colsWidth.
            DataTable dt = GetDataSources();

            KDSpread1.HeaderText = _headerText;
            KDSpread1.FieldText = _fieldText;
            KDSpread1.CellTypes = _cellTypes;
            KDSpread1.ColsWidth = _colsWidth;
            KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// 获取初始显示值，通过查询节点关联表，来确认初始显示数据值
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSources()
        {
            //获取流程定义
            Process process = GetProcess(_sProcessId);
            //如果存在首选返回节点相关定义，则节点数据来源为根据节点相关表
            Hashtable processRelation = process.ActivityExtendedRelation;

            IsExistActivityExtendedRelation = false;
            if (processRelation != null)
            {
                foreach (DictionaryEntry entry in processRelation)
                {
                    ActivityExtendedRelation row = (ActivityExtendedRelation)entry.Value;
                    // Each operation type checks its own relation property: _point uses
                    // AppraisalPoint, _result uses AppraisalResult, _summary uses
                    // AppraisalSummary. Any other OperationType never matches, so the empty
                    // process-define grid is used. The first match is enough.
                    if ((OperationType == "AppraisalFlowRightControl_point" && !string.IsNullOrEmpty(row.AppraisalPoint))
                        || (OperationType == "AppraisalFlowRightControl_result" && !string.IsNullOrEmpty(row.AppraisalResult))
                        || (OperationType == "AppraisalFlowRightControl_summary" && !string.IsNullOrEmpty(row.AppraisalSummary)))
                    {
                        IsExistActivityExtendedRelation = true;
                        break;
                    }
                }
            }
            if(!IsExistActivityExtendedRelation)
                return GetDataSourceByProcessDefine();
            else
                return GetDataSourceByRelationDefine();
            
        }
        /// <summary>
        /// 获取流程定义
        /// </summary>
        /// <param name="processId"></param>
        /// <returns></returns>
        private Process GetProcess(string processId)
        {
            ProcessManage pm = new ProcessManage();
            //得到工作流对应的xml
            hdProcessDefXml.Value = pm.GetProcDefXml(this.ConnectionInfo, _sProcessId);
            //实例化xml
            _xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the XML are not fetched
            // while it is parsed.
            _xmlDoc.XmlResolver = null;
            _xmlDoc.LoadXml(hdProcessDefXml.Value);
            //实例化包
            Package package = new Package(_xmlDoc);
            
            // Only the first process in the package is used.
            return package.Processes[0];
        }


        /// <summary>
        /// Creates one new GUID per check-box cell, that is rows × (columns − 2), joined with '|'.
        /// With 3 activities the table has 5 columns and 3 rows, giving 9 GUIDs and 8 separators.
        /// The newId flag keeps a separator from being written before the first GUID.
        /// </summary>
        private void CreateActivityRelationId(DataTable activityRelationInfo)
        {
            StringBuilder id = new StringBuilder();
            int rowCount = activityRelationInfo.Rows.Count;
            int colCount = activityRelationInfo.Columns.Count;
            int newId = 0;
            for (int i = 0; i < rowCount; i++)
            {
                // Starts at 2 to skip the FActivityDefId column and the activity-name column,
                // which hold no check boxes.
                for (int j = 2; j < colCount; j++)
                {
                    if (newId != 0)
                        id.Append("|");
                    id.Append(Guid.NewGuid().ToString());
                    newId = 1;
                }
            }
            hdRelationId.Value = id.ToString();
        }

        /// <summary>
        /// 得到数据源根据流程定义（节点关联表中没有数据）
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSourceByProcessDefine()
        {
            WfClientManager wfClientManager = new WfClientManager();
            
            DataTable adt = new DataTable();
            // One row per activity of the process; its FActivityDefId and FActivityname become
            // both a column and a row below.
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SolutionProcess.GetActivityByProcessId(new Guid(_sProcessId));

            StringBuilder headerText = new StringBuilder();
            StringBuilder fieldText = new StringBuilder();
            StringBuilder colsWidth = new StringBuilder();
            StringBuilder celltypes = new StringBuilder();

            // The first column holds the activity definition id at zero width. The second uses the
            // localized label as both header and field name and shows the activity names.
            string tempStr = "FActivityDefId";

            headerText.Append(tempStr);
            fieldText.Append(tempStr);
            colsWidth.Append("0");
            celltypes.Append(tempStr);
            adt.Columns.Add(tempStr);

            headerText.Append("|");
            fieldText.Append("|");
            colsWidth.Append("|");
            celltypes.Append("|");

            string temp = HRResource.GetResource("被查看节点\\授权节点", "009036041079");
            headerText.Append(temp);
            fieldText.Append(temp);
            colsWidth.Append("15");
            celltypes.Append(temp);
            adt.Columns.Add(temp);

            // Each activity adds a check-box column named by its id and a row, so activities A and
            // B give columns FActivityDefId, label, A, B and rows A, B.
            foreach (DataRow row in dt.Rows)
            {
                string ActivityDefId = row["FActivityDefId"].ToString();
                string ActivityName = row["FActivityname"].ToString();

                headerText.Append("|");
                fieldText.Append("|");
                colsWidth.Append("|");
                celltypes.Append("|");

                fieldText.Append(ActivityDefId);
                headerText.Append(ActivityName);
                colsWidth.Append("10");
                celltypes.Append(ActivityDefId + "=CheckBox");

                adt.Columns.Add(ActivityDefId);

                DataRow activityRow = adt.NewRow();
                activityRow[0] = ActivityDefId;
                activityRow[1] = ActivityName;
                adt.Rows.Add(activityRow);
            }
            _headerText = headerText.ToString();
            _fieldText = fieldText.ToString();
            _cellTypes = celltypes.ToString();
            _colsWidth = colsWidth.ToString();

            CreateActivityRelationId(adt);
            return adt;
        }

        private DataTable GetDataSourceByRelationDefine()
        {
            // Cleared because relation ids are appended to it while the grid is built.
            hdRelationId.Value = "";
            WfClientManager wfClientManager = new WfClientManager();
            DataTable adt = new DataTable();
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SolutionProcess.GetActivityByProcessId(new Guid(_sProcessId));
            StringBuilder headerText = new StringBuilder();
            StringBuilder fieldText = new StringBuilder();
            StringBuilder colsWidth = new StringBuilder();
            StringBuilder celltypes = new StringBuilder();

            string tempStr = "FActivityDefId";
            
            headerText.Append(tempStr);
            fieldText.Append(tempStr);
            colsWidth.Append("0");
            celltypes.Append(tempStr);
            adt.Columns.Add(tempStr);

            headerText.Append("|");
            fieldText.Append("|");
            colsWidth.Append("|");
            celltypes.Append("|");

            string temp = HRResource.GetResource("被查看节点\\授权节点", "009036041079");
            headerText.Append(temp);
            fieldText.Append(temp);
            colsWidth.Append("15");
            celltypes.Append(temp);
            adt.Columns.Add(temp);

            // The grid grows one activity at a time: after activity k's column and row are added,
            // the new column is filled for every row so far, then the new row for every earlier
            // column.
            foreach (DataRow row in dt.Rows)
            {
                string ActivityDefId = row["FActivityDefId"].ToString();
                string ActivityName = row["FActivityname"].ToString();

                headerText.Append("|");
                fieldText.Append("|");
                colsWidth.Append("|");
                celltypes.Append("|");

                fieldText.Append(ActivityDefId);
                headerText.Append(ActivityName);
                colsWidth.Append("10");
                celltypes.Append(ActivityDefId + "=CheckBox");

                adt.Columns.Add(ActivityDefId);

                DataRow activityRow = adt.NewRow();
                activityRow[0] = ActivityDefId;
                activityRow[1] = ActivityName;
                adt.Rows.Add(activityRow);  

                // The count after the new column is added, so the new column's index is colume -
                // 1.
                int colume = adt.Columns.Count;

                int rowCount;
                string initiativeActivityId = string.Empty;
                string passiveActivityId=string.Empty;
                string xpath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']";
                XmlNode xmlNode = _xmlDoc.SelectSingleNode(xpath);
                initiativeActivityId = ActivityDefId;
                // Fills the new column. The new activity is the initiative side and each row's
                // activity, including its own row, is the passive side.
                for (int i = 0; i < adt.Rows.Count; i++)
                {
                    passiveActivityId = adt.Rows[i][0].ToString();              
                    string relationXPath = "Relation[@InitiativeActivity='" + initiativeActivityId+"' and @PassiveActivity='"+passiveActivityId+"']" ;
                    XmlNode relationNode = xmlNode.SelectSingleNode(relationXPath);
                    

                    if (relationNode != null)
                    {
                        if(hdRelationId.Value.Length!=0)
                            hdRelationId.Value+="|";
                        // Relation ids are appended in the order their cells are filled, separated
                        // by '|'.
                        hdRelationId.Value += ((XmlElement)relationNode).GetAttribute("Id");
                        // The child element named after OperationType holds the value shown in the
                        // cell.
                        relationNode = relationNode.SelectSingleNode(OperationType);
                        adt.Rows[i][colume - 1] = relationNode.InnerText;
                    }
                }

                rowCount = adt.Rows.Count;
                passiveActivityId = ActivityDefId;
                // Fills the new last row for the earlier activities' columns, indexes 2 to colume
                // - 2. With activities A, B, C, adding C first fills column C from relations C→A,
                // C→B and C→C, then row C from A→C and B→C.
                if (adt.Rows.Count > 1)
                {
                    for (int i = 2; i < colume - 1; i++)
                    {
                        initiativeActivityId = adt.Columns[i].ColumnName;
                        string relationXPath = "Relation[@InitiativeActivity='" + initiativeActivityId + "' and @PassiveActivity='" + passiveActivityId + "']";
                        XmlNode relationNode = xmlNode.SelectSingleNode(relationXPath);
                        if (relationNode != null)
                        {
                            if (hdRelationId.Value.Length != 0)
                                hdRelationId.Value += "|";
                            hdRelationId.Value += ((XmlElement)relationNode).GetAttribute("Id");

                            relationNode = relationNode.SelectSingleNode(OperationType);
                            
                            adt.Rows[rowCount - 1][i] = relationNode.InnerText;
                        }
                    }
                }
            }

            _headerText = headerText.ToString();
            _fieldText = fieldText.ToString();
            _cellTypes = celltypes.ToString();
            _colsWidth = colsWidth.ToString();

            return adt;
        }

        /// <summary>
        /// Saves the XML held in hdProcessDefXml, loads it into the workflow client, then releases
        /// the process with a forced update. It then rebuilds the grid from the saved definition,
        /// using the processId from the request and the OperationType kept in ViewState. Any
        /// exception from these steps only shows the failure alert.
        /// </summary>
        private void lbnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                ProcessManage pm = new ProcessManage();
                pm.SetProcDefXml(hdProcessDefXml.Value, _sProcessId);

                // The release step takes its connection from the session, while GetProcess uses
                // the page's ConnectionInfo.
                KDConnectionInfo conn = (KDConnectionInfo)this.Session["ConnectionInfo"];
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(hdProcessDefXml.Value);
                WfClientManager wfClientManager = new WfClientManager();
                wfClientManager.Client.LoadXpdlDocument(xmlDoc);

                //在客户端运行的时候更新关联表
                pm.Release(conn, _sProcessId, true);//true表示强制更新，false表示如果日期相同，就不更新了

                Init_Spread();
                // Sets the script variable pageReturnValue to 'saved' before showing the success
                // alert.
                ltScript.Text = "pageReturnValue='saved';alert('" + HRResource.GetResource("保存成功！", "009036040603") + "');";
            }
            catch
            {
                ltScript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036040604") + "');";
            }     
        }
    }
}
