/*
 * Edits, for one process, which activity may see another activity's approval opinion box, shown as
 * a checkbox grid in KDSpread1. Page_Load reads processId on every request, and on the first
 * request Init_Spread asks GetDataSources for a DataTable plus the pipe-separated header, field,
 * cell-type and width strings that the grid needs. GetDataSources loads the definition XML into
 * hdProcessDefXml and _xmlDoc, then builds either an empty grid from the activity list or one
 * filled from the ActivityRelation extended attribute. Relation ids for the cells go into
 * hdRelationId, and lbSave_Click stores whatever hdProcessDefXml holds when the page posts back.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Erp.Base.Workflow.Model;
using System.Text;

namespace Kingdee.Erp.Base.Workflow.workflow
{
    /// <summary>
    /// WfApproveOptionRightEdit 的摘要说明。
    /// </summary>
    public class WfApproveOptionRightEdit : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// 当前流程ID
        /// </summary>
        private string _sProcessId;
        /// <summary>
        /// KTE中CellType的相关设置信息
        /// </summary>
        private string _headerText;
        /// <summary>
        /// _headerText, _fieldText, _cellTypes and _colsWidth are parallel '|'-separated lists with
        /// one item per grid column. The GetDataSourceBy methods set them and Init_Spread reads
        /// them, so they hold values only after GetDataSources has run in the same request.
        /// </summary>
        private string _fieldText;
        private string _cellTypes;
        private string _colsWidth;

        /// <summary>
        /// Parsed definition set by GetProcess; GetDataSourceByRelationDefine queries it, so it
        /// must be loaded first.
        /// </summary>
        private XmlDocument _xmlDoc;

        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdProcessDefXml;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdRelationId;
        protected System.Web.UI.WebControls.LinkButton lbSave;

        protected bool IsExistActivityExtendedRelation
        {
            get
            {
                // Kept in ViewState so it survives postbacks; a missing entry reads as false.
                return ViewState["IsExistActivityExtendedRelation"] != null && Convert.ToBoolean(ViewState["IsExistActivityExtendedRelation"]);
            }
            set
            {
                ViewState["IsExistActivityExtendedRelation"] = value;
            }
        }

        

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(WfApproveOptionRightEdit));

            this.ltScript.Text = "";
            // Read on every request because private fields do not survive postbacks, and
            // lbSave_Click needs the value.
            _sProcessId = Request["processId"];
            
            if (!Page.IsPostBack)
            {
                IsExistActivityExtendedRelation = false;
                // Only the first request builds the grid; on postbacks lbSave_Click rebinds it
                // after saving.
                Init_Spread();
            }

        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.lbSave.Click += new EventHandler(lbSave_Click);
        }

        #endregion

        /// <summary>
        /// 初始化Spread，设置信息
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
            //读取数据
            DataTable dt = GetDataSources();

            //赋值
            KDSpread1.HeaderText = _headerText;
            // Like HeaderText above, these values were produced as a side effect of
            // GetDataSources, which must run before these assignments.
            KDSpread1.FieldText = _fieldText;
            KDSpread1.CellTypes = _cellTypes;
            KDSpread1.ColsWidth = _colsWidth;
            KDSpread1.DataSource = dt;
        }

        /// <summary>
        /// 获取显示从表的数据源
        /// 如果从表权限关系未定义,则取得节点的审批意见框访问权限属性
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSources()
        {
            //取得ActivityExtendedRelation
            Kingdee.Erp.Base.Workflow.Model.Process p = GetProcess(_sProcessId);

            // GetProcess also fills hdProcessDefXml and _xmlDoc, which the later steps rely on.
            Hashtable activityXAM = p.ActivityExtendedRelation;

            IsExistActivityExtendedRelation = false;

            // The loop breaks on its first iteration either way, so only the first entry the
            // Hashtable enumerates decides the mode; an empty table leaves the flag false.
            foreach (DictionaryEntry item in activityXAM)
            {
                ActivityExtendedRelation activityXA = (ActivityExtendedRelation)item.Value;

                if (activityXA.ApproveOpinionRight == null)
                {
                    break;
                }
                else
                {
                    IsExistActivityExtendedRelation = true;
                    break;
                }
            }

            //判断此节点在流程中的审查意见框的状态
            if (!IsExistActivityExtendedRelation)
            {
                // When no opinion rights are defined yet, the grid comes from the activity list
                // with every checkbox unset and fresh relation ids.
                return GetDataSourceByProcessDefine();
            }
            return GetDataSourceByRelationDefine();
        }

        /// <summary>
        /// 取得流程对象
        /// </summary>
        /// <param name="processId"></param>
        /// <returns></returns>
        private Kingdee.Erp.Base.Workflow.Model.Process GetProcess(string processId)
        {
            ProcessManage processManage = new ProcessManage();
            // The id is taken from _sProcessId. The raw XML is kept in a hidden field so it goes
            // to the browser and comes back on the save postback.
            hdProcessDefXml.Value = processManage.GetProcDefXml(base.ConnectionInfo, _sProcessId);
            _xmlDoc = new XmlDocument();
            _xmlDoc.LoadXml(hdProcessDefXml.Value);
            Package package = new Package(_xmlDoc);
            // Only the first process in the package is used.
            return package.Processes[0];
        }

        /// <summary>
        /// 创建各个审批关系的Id，用于修改XPDL文件时的唯一标志
        /// </summary>
        /// <param name="activityRelationInfo"></param>
        private void CreateActivityRelationId(DataTable activityRelationInfo)
        {
            StringBuilder sbRelationId = new StringBuilder();
            int nRows = activityRelationInfo.Rows.Count;
            int nCols = activityRelationInfo.Columns.Count;
            // Counts the ids written so far, so the '|' separator goes between ids and never
            // before the first one.
            int nSumOfId = 0;

            // Creates one new GUID per checkbox cell, skipping the id and name columns, in row
            // order. For example, three activities give 3 rows by 5 columns, which is 3 × 3 = 9
            // ids.
            for (int r = 0; r < nRows; r++)
            {
                //不含前两列
                for (int c = 2; c < nCols; c++)
                {
                    if (nSumOfId != 0)
                    {
                        sbRelationId.Append("|");
                    }
                    //某一节点至另一节点的审批权限的Id是唯一的
                    sbRelationId.Append(System.Guid.NewGuid().ToString());
                    nSumOfId++;
                }
            }
            // Overwrites any earlier value of hdRelationId.
            hdRelationId.Value = sbRelationId.ToString();
        }

        /// <summary>
        /// 如果流程未定义节点审批意见框访问权限,则从流程定义中读取数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSourceByProcessDefine()
        {
            WfClientManager mgr = new WfClientManager();
            DataTable dtResult = new DataTable();
            ArrayList activityList = mgr.Client.GetActivityList(_sProcessId);
            StringBuilder sbHeaderText = new StringBuilder();
            StringBuilder sbFieldText = new StringBuilder();
            StringBuilder sbColsWidth = new StringBuilder();
            StringBuilder sbCellTypes = new StringBuilder();
            //增加第一列内容
            string strColumnFirstName = "ActivityId";
            sbHeaderText.Append(strColumnFirstName);
            sbFieldText.Append(strColumnFirstName);
            // The id column gets width 0, the name column 15 and every activity column 10.
            sbColsWidth.Append("0");
            sbCellTypes.Append(strColumnFirstName);
            dtResult.Columns.Add(strColumnFirstName);
            //增加第二列内容
            sbHeaderText.Append("|");
            sbFieldText.Append("|");
            sbColsWidth.Append("|");
            sbCellTypes.Append("|");
            // The second column's header, field name and cell type all use this localized label.
            strColumnFirstName = HRResource.GetResource("被查看节点\\授权节点","009001024908");//"被查看节点\\授权节点";
            sbHeaderText.Append(strColumnFirstName);
            sbFieldText.Append(strColumnFirstName);
            sbColsWidth.Append("15");
            sbCellTypes.Append(strColumnFirstName);
            dtResult.Columns.Add(strColumnFirstName);

            //设置每一行的数据内容
            string strIniAct;
            string strIniActName;

            foreach (Activity activity in activityList)
            {
                strIniAct = activity.Id;
                strIniActName = activity.Name;
                sbHeaderText.Append("|");
                sbFieldText.Append("|");
                sbColsWidth.Append("|");
                sbCellTypes.Append("|");
                // For activities A1 named Start and A2 named Approve, the lists end as FieldText
                // ActivityId|<label>|A1|A2, ColsWidth 0|15|10|10 and CellTypes
                // ActivityId|<label>|A1=CheckBox|A2=CheckBox.
                sbFieldText.Append(strIniAct);
                sbHeaderText.Append(strIniActName);
                sbColsWidth.Append("10");
                sbCellTypes.Append(strIniAct + "=" + "CheckBox");
                // Each activity adds both a column and a row, so the grid is square over the
                // activities, and a row's cell 0 matches the column name of the same activity.
                dtResult.Columns.Add(strIniAct);

                //增加数据行
                DataRow dataRow = dtResult.NewRow();
                dataRow[0] = strIniAct;
                dataRow[1] = strIniActName;
                dtResult.Rows.Add(dataRow);
            }

            _headerText = sbHeaderText.ToString();
            _fieldText = sbFieldText.ToString();
            _cellTypes = sbCellTypes.ToString();
            _colsWidth = sbColsWidth.ToString();
            // Called only after all rows and columns exist, because the number of ids depends on
            // both.
            CreateActivityRelationId(dtResult);

            return dtResult;
        }

        /// <summary>
        /// 如果流程定义节点审批意见框访问权限,则此流程中的节点的审批意见框访问权限
        /// 不再采用流程定义的做法
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSourceByRelationDefine()
        {
            WfClientManager mgr = new WfClientManager();
            DataTable dtResult = new DataTable();
            ArrayList activityList = mgr.Client.GetActivityList(_sProcessId);
            StringBuilder sbHeaderText = new StringBuilder();
            StringBuilder sbFieldText = new StringBuilder();
            StringBuilder sbColsWidth = new StringBuilder();
            StringBuilder sbCellTypes = new StringBuilder();
            //增加第一列内容
            string strColumnFirstName = "ActivityId";
            sbHeaderText.Append(strColumnFirstName);
            sbFieldText.Append(strColumnFirstName);
            sbColsWidth.Append("0");
            sbCellTypes.Append(strColumnFirstName);
            dtResult.Columns.Add(strColumnFirstName);
            //增加第二列内容
            sbHeaderText.Append("|");
            sbFieldText.Append("|");
            sbColsWidth.Append("|");
            sbCellTypes.Append("|");
            strColumnFirstName = HRResource.GetResource("被查看节点\\授权节点","009001024908");//"被查看节点\\授权节点";
            sbHeaderText.Append(strColumnFirstName);
            sbFieldText.Append(strColumnFirstName);
            sbColsWidth.Append("15");
            sbCellTypes.Append(strColumnFirstName);
            dtResult.Columns.Add(strColumnFirstName);

            //设置每一行的数据内容
            string strIniAct;
            string strIniActName;

            // Uses the same column and row layout as GetDataSourceByProcessDefine, but as each
            // activity is added, the cells it completes are filled at once from the Relation
            // elements.
            foreach (Activity activity in activityList)
            {
                strIniAct = activity.Id;
                strIniActName = activity.Name;
                sbHeaderText.Append("|");
                sbFieldText.Append("|");
                sbColsWidth.Append("|");
                sbCellTypes.Append("|");
                sbFieldText.Append(strIniAct);
                sbHeaderText.Append(strIniActName);
                sbColsWidth.Append("10");
                sbCellTypes.Append(strIniAct + "=" + "CheckBox");
                dtResult.Columns.Add(strIniAct);

                //增加数据行
                DataRow dataRow = dtResult.NewRow();
                dataRow[0] = strIniAct;
                dataRow[1] = strIniActName;
                dtResult.Rows.Add(dataRow);
                //根据权限关系定义写入每一行的审批权限
                string strActName;
                // Counted after the new column is added, so nColumns - 1 is the current activity's
                // column.
                int nColumns = dtResult.Columns.Count;
                string xPath = "/Package/WorkflowProcesses/WorkflowProcess/ExtendedAttributes/ExtendedAttribute[@Name='ActivityRelation']";
                XmlNode relationRoot = _xmlDoc.SelectSingleNode(xPath);
                XmlNode xmlNode;
                strActName = strIniAct;
                // Fills the new activity's column for every row added so far, its own included.
                // Cell [row, column] takes the ApproveOpinionRight text of the Relation whose
                // InitiativeActivity is the column activity and whose PassiveActivity is the row
                // activity.
                foreach (DataRow dr in dtResult.Rows)
                {
                    strIniActName = dr[0].ToString();
                    xPath = "Relation[@InitiativeActivity='" + strActName + "' and @PassiveActivity='" + strIniActName + "']";
                    xmlNode = relationRoot.SelectSingleNode(xPath);
                    if (xmlNode != null)
                    {
                        //记录关系的Id值
                        if (hdRelationId.Value.Length != 0)
                        {
                            // Ids are appended, separated by '|', in the order their relations are
                            // found.
                            hdRelationId.Value += "|";
                        }
                        hdRelationId.Value += ((XmlElement)xmlNode).GetAttribute("Id");
                        xPath = "ApproveOpinionRight";
                        xmlNode = xmlNode.SelectSingleNode(xPath);
                        dr[nColumns - 1] = xmlNode.InnerText;
                    }
                }

                //记录节点到其他节点的关系
                int nRow = dtResult.Rows.Count;
                strIniActName = strIniAct;
                // Next the new row is filled for the earlier activity columns, 2 up to nColumns -
                // 2, with the new activity as PassiveActivity. For activities A then B: adding A
                // fills [A,A]; adding B fills [A,B] and [B,B] in the loop above and [B,A] here.
                // The first activity has no earlier columns, so this step is skipped for it.
                if (dtResult.Rows.Count > 1)
                {
                    for (int c = 2; c < nColumns - 1; c++)
                    {
                        strActName = dtResult.Columns[c].ColumnName;
                        xPath = "Relation[@InitiativeActivity='" + strActName + "' and @PassiveActivity='" + strIniActName + "']";
                        xmlNode = relationRoot.SelectSingleNode(xPath);
                        if (xmlNode != null)
                        {
                            //记录关系的Id值
                            if (hdRelationId.Value.Length != 0)
                            {
                                hdRelationId.Value += "|";
                            }
                            hdRelationId.Value += ((XmlElement)xmlNode).GetAttribute("Id");
                            xPath = "ApproveOpinionRight";
                            xmlNode = xmlNode.SelectSingleNode(xPath);
                            dtResult.Rows[nRow - 1][c] = xmlNode.InnerText;
                        }
                    }
                }
            }
            // This path does not call CreateActivityRelationId, so hdRelationId holds only the ids
            // of relations found in the XML.
            _headerText = sbHeaderText.ToString();
            _fieldText = sbFieldText.ToString();
            _cellTypes = sbCellTypes.ToString();
            _colsWidth = sbColsWidth.ToString();

            return dtResult;
        }

        #region 保存事件

        private void lbSave_Click(object sender, System.EventArgs e)
        {	
            // Saves the posted value of the hidden field as the process definition and reports
            // 'saved' to the page script through ltScript. The grid is then rebuilt, because
            // Init_Spread runs only on the first request, and GetDataSources rereads the
            // definition just saved.
            ProcessManage processManage = new ProcessManage();

            //保存XML至数据库
            processManage.SetProcDefXml(hdProcessDefXml.Value, _sProcessId);
            //关闭窗口
            ltScript.Text = "pageReturnValue='saved';";
            //此访问为了不重新调用Init事件,导致重新加载数据
            KDSpread1.DataSource = GetDataSources();
        }
        #endregion
    }
}
