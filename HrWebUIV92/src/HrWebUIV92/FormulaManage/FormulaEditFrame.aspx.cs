/*
 * Runs a formula editor page that shows two trees and saves a named formula. On each request
 * Page_Load reads the numeric "type" and optional "id" from the query string. It fills the
 * function tree from a fixed XML string and builds the reference-object tree, using hard-coded
 * builders for types 0–2, 65, 66 and 70 and otherwise a method looked up in a config file and
 * called by reflection. It then flattens the tree's leaves into a name/ID XML dictionary, kept in
 * a hidden field and in view state. The click handlers run after Page_Load, so the trees and
 * dictionary already exist when lbSure_Click saves or lbRefObject_Click adds nodes. The builders
 * share the scratch fields _assemblyDll, _clsName and _methodName, and each one overwrites them
 * before its reflection calls.
 */
namespace HrWebUIV92.FormulaManage
{
    using System;
    using System.Data;
    using System.Web;
    using System.Text;
    using System.Xml;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.BusinessFacade;
    using Kingdee.ERP.HRMS.BusinessFacade.Library;
    using Kingdee.ERP.HRMS.Base.Workflow;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
    using Kingdee.HR.Base;

    /// <summary>
    /// Summary description for FormulaEditFrame.
    /// </summary>
    public class FormulaEditFrame : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Reference-object tree. A node counts as a selectable leaf only if its LeafImageUrl
        /// equals _leafImageUrl, because that is the test BuildNameIDDic uses to pick dictionary
        /// entries.
        /// </summary>
        protected KDTreeView tvwRefObject;
        protected KDTreeView tvwFunction;
        protected TextBox txtFormulaEditor;
        protected TextBox txtFunctionDescription;
        protected TextBox txtFormulaName;
        protected TextBox txtDesc;
        /// <summary>
        /// Holds the formula text that lbSure_Click saves. On first open it is filled with the
        /// stored content, as txtFormulaEditor is.
        /// </summary>
        protected HtmlInputHidden HiddenFormula;
        /// <summary>
        /// Holds the leaf dictionary wrapped in a Root element. It goes to the client and comes
        /// back on every postback, and it is saved with the formula as its reference-object XML.
        /// </summary>
        protected HtmlInputHidden hdNameIDXml;
        /// <summary>
        /// AddAttendanceItem reads this flag and adds the attendance-period branch only when it is
        /// the literal string "true".
        /// </summary>
        protected HtmlInputHidden hdAttendanceType;
        /// <summary>
        /// Id list passed to the attendance period query. An empty value suppresses the branch even
        /// when the flag is "true".
        /// </summary>
        protected HtmlInputHidden hdAttendanceSelectIds;
        protected HtmlInputHidden hdAttendancePeriod;
        /// <summary>
        /// AddVocationItem reads this flag and adds the leave-period branch only when it is the
        /// literal string "true".
        /// </summary>
        protected HtmlInputHidden hdVocationType;
        protected HtmlInputHidden hdVocationSelectIds;
        /// <summary>
        /// Name loaded when an existing formula was opened. lbSure_Click compares it with the
        /// edited name so that keeping the same name skips the duplicate check.
        /// </summary>
        protected HtmlInputHidden hdFormulaOldName;
        protected LinkButton lbSure;
        /// <summary>
        /// Receives the client script that the save and error paths emit. Page_Load clears it on
        /// every request.
        /// </summary>
        protected Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnRefObject;
        protected LinkButton lbRefObject;
        /// <summary>
        /// Value returned by the client-side reference picker. lbRefObject_Click splits it on '|'
        /// and then on '=' to choose the "RefItem_" config entry.
        /// </summary>
        protected HtmlInputHidden hdRefObjReturnValue;
        /// <summary>
        /// Image URL that also marks leaves. Every leaf built here gets it, and dictionary building
        /// compares against it, so changing it changes which nodes are exported.
        /// </summary>
        private string _leafImageUrl = "../images/litle_blue.gif";
        /// <summary>
        /// Formula id from the query string. Null or empty means a new formula. lbSure_Click
        /// replaces it with the new id after an insert.
        /// </summary>
        private string _id;
        /// <summary>
        /// Formula type from the query string. It selects the tree builder in Page_Load,
        /// BuildRefObjectTree and CreateAppraisalLeftNodes, and it is the scope of the
        /// duplicate-name check.
        /// </summary>
        private int _type;
        /// <summary>
        /// Scratch reflection target path, overwritten by each builder just before it creates an
        /// instance. Its value after a call is whatever the last builder set.
        /// </summary>
        private string _assemblyDll = "";
        private string _clsName = "";
        private string _methodName = "";
        /// <summary>
        /// Set in Page_Load: true for types 0, 1, 2 and 70, false for all other types.
        /// </summary>
        protected bool _canRefObject;

        /// <summary>
        /// Dictionary from the previous build without the Root wrapper, kept in view state across
        /// postbacks. AddDifferentNode reads it to carry forward leaves that are missing from the
        /// rebuilt tree.
        /// </summary>
        protected string oldNameIDs
        {
            get
            {
                // An unset view-state entry reads as an empty string, so callers can test Length
                // without a null check.
                if (ViewState["oldNameIDs"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["oldNameIDs"].ToString();
                }
            }
            set { ViewState["oldNameIDs"] = value; }
        } 
		/// <summary>
		/// Builds both trees for the current type and then the leaf dictionary. New appraisal
		/// formulas (types 0–2) get only their fixed left-value nodes and return early. Every other
		/// path builds the full type tree. Existing appraisal formulas, and type 70, first copy the
		/// stored dictionary into oldNameIDs, so that stored leaves missing from the current tree
		/// are kept.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(FormulaEditFrame));
            // Literal.Text is stored in view state, so clearing it keeps script from an earlier
            // postback, such as the save-and-close script, from being emitted again.
            ltscript.Text = "";
            // The function tree is rebuilt from the same fixed XML on every request, postbacks
            // included.
            tvwFunction.DataXML = FunctionTreeXml();
            _id = Request["id"];
            // int.Parse throws when "type" is missing or not numeric, so the page cannot load
            // without a valid numeric type.
            _type = int.Parse(Request["type"]);
            //绩效考核特定表单只显示相关数据,屏蔽其他
            if (_type == 0 || _type == 1 || _type == 2)
            {
                // Types 0, 1 and 2 are the appraisal types that get the special left-value nodes
                // further down.
                _canRefObject = true;
            }
            else
            {
                _canRefObject = false;
            }

            // Type 70 is allowed in addition to the appraisal types.
            if (_type == 70)
            {
                _canRefObject = true;
            }

            if (!IsPostBack && _id != null && _id != string.Empty)//打开公式
            {
                // new Guid throws on a malformed id, so a bad "id" value fails the first load.
                // Controls are filled only here; on postback they keep their posted values.
                Formula formula = Formula.GetFormula(new Guid(_id));
                txtFormulaName.Text = formula.Name;
                hdFormulaOldName.Value = formula.Name;
                txtDesc.Text = formula.Desc;
                txtFormulaEditor.Text = formula.Content;
                HiddenFormula.Value = formula.Content;
                hdNameIDXml.Value = formula.RefObjectXml;
            }

            // This default applies to types 0–2 and 65. BuildSalaryPointTree and
            // BuildAttendanceRuleTree run later and lower it to 1.
            tvwRefObject.ExpandLevel = 10;

            // The dictionary is empty for a new formula, or for a stored formula whose
            // reference-object XML is empty. On later postbacks it normally arrives filled from
            // the hidden field.
            if (hdNameIDXml.Value == string.Empty)//第一次打开
            {
                if (_id == null || _id == string.Empty)//新建公式
                {
                    if (_type == 0 || _type == 1 || _type == 2)
                    {
                        // Adds only the fixed left-value nodes; the full type tree is not built
                        // for a new appraisal formula.
                        CreateAppraisalLeftNodes();
                        BuildNameIDDic();
                        // Returns so the general BuildRefObjectTree path below is skipped.
                        return;
                    }
                }

                // Non-appraisal types, and existing formulas that have no stored dictionary, get
                // the full tree for their type.
                BuildRefObjectTree(tvwRefObject);
                BuildNameIDDic();
            }
            else
            {
                if (_type == 0 || _type == 1 || _type == 2)
                {
                    // An existing appraisal formula rebuilds its left nodes, then seeds oldNameIDs
                    // from the stored XML so that earlier leaves are merged back in.
                    CreateAppraisalLeftNodes();
                    LoadXMLForDic();
                    BuildNameIDDic();
                    return;
                }

                // Types other than 0–2 rebuild the full tree. Only type 70 also reloads the stored
                // dictionary; the others merge only what oldNameIDs already holds from view state.
                BuildRefObjectTree(tvwRefObject);

                if (_type == 70)//考勤计算模板
                {
                    LoadXMLForDic();
                }
                BuildNameIDDic();
            }
		}

        /// <summary>
        /// Strips the Root wrapper from the hidden dictionary so it matches the unwrapped form kept
        /// in oldNameIDs. For example, "&lt;Root&gt;&lt;Leaf .../&gt;&lt;/Root&gt;" becomes
        /// "&lt;Leaf .../&gt;". Every occurrence of each tag is removed.
        /// </summary>
        private void LoadXMLForDic()
        {
            oldNameIDs = hdNameIDXml.Value.Replace("<Root>", "").Replace("</Root>", "");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Event handlers are wired before base.OnInit, so Page_Load and both click handlers are
        /// attached before the page's later lifecycle stages run.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.lbRefObject.Click += new System.EventHandler(this.lbRefObject_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnRefObject.Text = HRResource.GetResource("项 目", "009039047946");
        }
        #endregion

        /// <summary>
        /// Returns the fixed XML for the function tree in three groups: keywords, built-in
        /// properties and built-in functions. Group nodes have an empty ID. Keyword and property
        /// leaves use the bare name as their ID, and function leaves use the name followed by "(
        /// )".
        /// </summary>
        private string FunctionTreeXml()
        {
            string Function;
            Function = @"
				<TreeViewData>
					<TreeNode Text = '关键字' ID='' Tag='关键字'>
						<TreeNode Text = 'OR' ID='OR' Tag='OR'/>
						<TreeNode Text = 'AND' ID='AND' Tag='AND'/>
						<TreeNode Text = 'XOR' ID='XOR' Tag='XOR'/>
						<TreeNode Text = 'NOT' ID='NOT' Tag='NOT'/>
					</TreeNode>
					<TreeNode Text = '内部属性' ID='' Tag='内部属性'>
						<TreeNode Text = 'NOW' ID='NOW' Tag='NOW'/>
						<TreeNode Text = 'YEAR' ID='YEAR' Tag='YEAR'/>
						<TreeNode Text = 'MONTH' ID='MONTH' Tag='MONTH'/>
						<TreeNode Text = 'DAY' ID='DAY' Tag='DAY'/>
						<TreeNode Text = 'HOUR' ID='HOUR' Tag='HOUR'/>
						<TreeNode Text = 'MINUTE' ID='MINUTE' Tag='MINUTE'/>
						<TreeNode Text = 'SECOND' ID='SECOND' Tag='SECOND'/>
						<TreeNode Text = 'YEARDAY' ID='YEARDAY' Tag='YEARDAY'/>
						<TreeNode Text = 'WEEKDAY' ID='WEEKDAY' Tag='WEEKDAY'/>
						<TreeNode Text = 'DATEVALUE' ID='DATEVALUE' Tag='DATEVALUE'/>
					</TreeNode>
					<TreeNode Text = '内部函数' ID='' Tag='内部函数'>
						<TreeNode Text = 'ABS' ID='ABS( )' Tag='ABS'/>
						<TreeNode Text = 'ROUND' ID='ROUND( )' Tag='ROUND'/>
						<TreeNode Text = 'SQRT' ID='SQRT( )' Tag='SQRT'/>
						<TreeNode Text = 'INT' ID='INT( )' Tag='INT'/>
						<TreeNode Text = 'LN' ID='LN( )' Tag='LN'/>
						<TreeNode Text = 'LOG10' ID='LOG10( )' Tag='LOG10'/>
						<TreeNode Text = 'EXP' ID='EXP( )' Tag='EXP'/>
						<TreeNode Text = 'POWER' ID='POWER( )' Tag='POWER'/>
						<TreeNode Text = 'MOD' ID='MOD( )' Tag='MOD'/>
						<TreeNode Text = 'PI' ID='PI( )' Tag='PI'/>
						<TreeNode Text = 'RAND' ID='RAND( )' Tag='RAND'/>
						<TreeNode Text = 'DEGREES' ID='DEGREES( )' Tag='DEGREES'/>
						<TreeNode Text = 'RADIANS' ID='RADIANS( )' Tag='RADIANS'/>
						<TreeNode Text = 'SIN' ID='SIN( )' Tag='SIN'/>
						<TreeNode Text = 'ASIN' ID='ASIN( )' Tag='ASIN'/>
						<TreeNode Text = 'COS'  ID='COS( )' Tag='COS'/>
						<TreeNode Text = 'ACOS' ID='ACOS( )' Tag='ACOS'/>
						<TreeNode Text = 'TAN' ID='TAN( )' Tag='TAN'/>
						<TreeNode Text = 'ATAN' ID='ATAN( )' Tag='ATAN'/>
						<TreeNode Text = 'LEN' ID='LEN( )' Tag='LEN'/>
						<TreeNode Text = 'TRIM' ID='TRIM( )' Tag='TRIM'/>
						<TreeNode Text = 'LEFT' ID='LEFT( )' Tag='LEFT'/>
						<TreeNode Text = 'RIGHT' ID='RIGHT( )' Tag='RIGHT'/>
						<TreeNode Text = 'REPT' ID='REPT( )' Tag='REPT'/>
						<TreeNode Text = 'DEC2HEX' ID='DEC2HEX( )' Tag='DEC2HEX'/>
					</TreeNode>
				</TreeViewData>";

            return Function;
        }


        /// <summary>
        /// Chooses how the reference tree is built for the current type. Types 65, 66 and 70 use
        /// the builders in this class. Any other type is looked up in the config file under
        /// "LoadItem_" plus the type; for example, type 3 maps to "LoadItem_3".
        /// </summary>
        private void BuildRefObjectTree(KDTreeView refObjectTree)
        {
            string businessType = "LoadItem_" + _type.ToString();

            switch (_type)
            {
                case 65://保险
                    BuildInsuranceTree(refObjectTree);
                    break;
                case 66://定薪
                    BuildSalaryPointTree(refObjectTree);
                    break;
                case 70://考勤规则
                    BuildAttendanceRuleTree(refObjectTree);
                    break;
                default:
                    // If the config has no matching entry, getXDoc returns null and
                    // InvokeBuildRefObjectTree throws while reading its attributes.
                    InvokeBuildRefObjectTree(businessType, refObjectTree);
                    break;
            }
        }


        /// <summary>
        /// 根据考勤使用周期进行初始化参照树项目(包括考勤结果，主管审批和周期自定义项)
        /// </summary>
        /// <param name="refObjectTree"></param>
        private void BuildAttendanceRuleTree(KDTreeView refObjectTree)
        {           
            // Builds the type-70 tree with five top-level parts, in this order: left values, right
            // values, HR information with special items, and then the optional attendance-period
            // and leave-period branches. The order of root nodes sets the order of entries in the
            // dictionary.
            tvwRefObject.ExpandLevel = 1;

            string[] fatherIDs = { "KD01" };

            //参照节点森林的根结点
            string nodeID = "leftRoot";
            // The left root gets the attendance items and the leave types with their rated-length
            // leaves. Child IDs start with "leftRoot", so they differ from the same items under
            // the right root.
            KDTreeNode nodeLeft = new KDTreeNode();
            nodeLeft.ID = nodeID;
            nodeLeft.Text = HRResource.GetResource("左值项目", "009039047949");
            refObjectTree.Nodes.Add(nodeLeft);

            AddSubItemNodeForAttendance(nodeLeft);

            //参照节点森林的根结点
            nodeID = "rightRoot";
            // The right root gets the same groups as the left root, plus remaining-leave leaves
            // for each leave type.
            KDTreeNode nodeRight = new KDTreeNode();
            nodeRight.ID = nodeID;
            nodeRight.Text = HRResource.GetResource("右值项目", "009039047955");
            refObjectTree.Nodes.Add(nodeRight);

            AddSubItemNodeForAttendance(nodeRight);

            // Passing true puts the special-items group under the HR information node.
            AddHRInfoTreeNodes(refObjectTree, true);

            //项目：考勤项目和假期项目（定义，剩余假期）
            AddAttendanceItem(refObjectTree);
            AddVocationItem(refObjectTree);
        }

        /// <summary>
        /// 考勤期间项目(这里是一个期间多种自定义项目)
        /// </summary>
        /// <param name="refObjectTree"></param>
        private void AddAttendanceItem(KDTreeView refObjectTree)
        {
            // Adds one node per selected attendance period, each holding every custom attendance
            // item as a leaf. The branch is added only when hdAttendanceType is "true" and
            // hdAttendanceSelectIds is not empty.
            if (hdAttendanceType.Value == "true" && hdAttendanceSelectIds.Value.Length > 0)
            {
                string parentNodeID;
                string id;

                #region 考勤期间
                parentNodeID = "attendanceItem";
                KDTreeNode attendanceNode = new KDTreeNode();
                attendanceNode.ID = parentNodeID;
                attendanceNode.Text = HRResource.GetResource("考勤周期项目", "009039047972");
                refObjectTree.Nodes.Add(attendanceNode);

                string sFilter;

                #region 考勤周期

                // The trimmed id list from the hidden field is passed as the filter to
                // GetPeriodList. Its format is whatever that method accepts.
                sFilter = hdAttendanceSelectIds.Value.Trim();//后台保存已选ID
                DataTable dtTempForAttendancePeriod = Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttBizPeriod.GetPeriodList(sFilter);
                for (int i = 0; i < dtTempForAttendancePeriod.Rows.Count; i++)
                {
                    KDTreeNode nodePeroid = new KDTreeNode();
                    id = dtTempForAttendancePeriod.Rows[i]["ID"].ToString();
                    // Period node IDs take the form "attendanceItem!<periodId>". Child leaves
                    // append "!<itemId>".
                    nodePeroid.ID = parentNodeID + "!" + id;
                    nodePeroid.Text = dtTempForAttendancePeriod.Rows[i]["PeriodName"].ToString();
                    nodePeroid.NodeData = "";
                    attendanceNode.Nodes.Add(nodePeroid);

                    // The reflection target is set, and a new instance created, once per period.
                    // Each call asks GetItemDisplayList for the full item list with no period
                    // argument.
                    _assemblyDll = Request.PhysicalApplicationPath + "bin\\"
                        + "Kingdee.ERP.HRMS.BusinessFacade.dll";                    
                    _clsName = "Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceItemDisplayRecord";
                    object itemDisplayRecord = _CreateInstance(_assemblyDll,
                        _clsName, null);
                    _methodName = "GetItemDisplayList";

                    //目前所有的考勤期间都共用同一套自定义项目
                    DataTable dtTempForItems =(DataTable) _InvokeMethod(itemDisplayRecord, _methodName, null);

                    for (int j = 0; j < dtTempForItems.Rows.Count; j++)
                    {
                        KDTreeNode nodeChild = new KDTreeNode();
                        id = dtTempForItems.Rows[j]["ID"].ToString();

                        // Leaf IDs are three segments, for example
                        // "attendanceItem!<periodId>!<itemId>", so a period's leaves are told
                        // apart by their middle segment.
                        nodeChild.ID = nodePeroid.ID
                            + "!"
                            + id;
                        nodeChild.Text = dtTempForItems.Rows[j]["name"].ToString();
                        nodeChild.NodeData = "leaf";
                        nodeChild.LeafImageUrl = _leafImageUrl;
                        nodePeroid.Nodes.Add(nodeChild);
                    }
                }
                #endregion
                #endregion
            }
        }

        /// <summary>
        /// 假期期间项目
        /// </summary>
        /// <param name="refObjectTree"></param>
        private void AddVocationItem(KDTreeView refObjectTree)
        {
            // Adds one node per selected leave period. Each gets two leaves for every limited
            // leave type: a rated-length leaf and a remaining-leave leaf. The branch is added only
            // when hdVocationType is "true" and hdVocationSelectIds is not empty.
            if (hdVocationType.Value == "true" && hdVocationSelectIds.Value.Length > 0)
            {
                string parentNodeID;
                string id = null;

                #region 假期期间
                parentNodeID = "vocationItem";
                KDTreeNode vocationNode = new KDTreeNode();
                vocationNode.ID = parentNodeID;
                vocationNode.Text = HRResource.GetResource("假期期间项目", "009039047973");
                refObjectTree.Nodes.Add(vocationNode);

                // Localized suffixes appended to each leave-type name to label the rated-length
                // leaf and the remaining-leave leaf.
                string Peroid = HRResource.GetResource("额定长度", "009039047983");
                string RemainDays = HRResource.GetResource("剩余假期", "009039047984");
                string _parentNodeIDForRemainDayss = "remaindays";//这个是为了导入报表的一致性后台做的绕弯处理

                string sFilter;

                #region 假期期间
                sFilter = hdVocationSelectIds.Value.Trim();
                // A null result skips the whole branch below the group node, so the group node is
                // left with no children.
                DataTable dtTempForVocationPeriod =
                    Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.VocationPeriod.VocationPeriodListByIds(sFilter);
                if (dtTempForVocationPeriod != null)
                {
                    for (int i = 0; i < dtTempForVocationPeriod.Rows.Count; i++)
                    {

                        KDTreeNode nodeFather = new KDTreeNode();
                        id = dtTempForVocationPeriod.Rows[i]["ID"].ToString();
                        nodeFather.ID = parentNodeID + "!" + id;
                        nodeFather.Text = dtTempForVocationPeriod.Rows[i]["PeriodName"].ToString();
                        nodeFather.NodeData = "";
                        vocationNode.Nodes.Add(nodeFather);

                        DataTable dtTempForVocationlType;
                        // The leave-type list is fetched again for each period, and every period
                        // gets the same types.
                        dtTempForVocationlType = VocationTypeFactory.LimitedVocationTypes();
                        if (dtTempForVocationlType != null)
                        {
                            for (int j = 0; j < dtTempForVocationlType.Rows.Count; j++)
                            {
                                KDTreeNode nodeChild = new KDTreeNode();
                                id = dtTempForVocationlType.Rows[j]["VocationTypeID"].ToString();
                                // The rated-length leaf ID is "vocationItem!<periodId>!<typeId>".
                                nodeChild.ID = nodeFather.ID
                                    + "!"
                                    + id;
                                nodeChild.Text = dtTempForVocationlType.Rows[j]["Name"].ToString()
                                            + Peroid;
                                nodeChild.NodeData = "leaf";
                                nodeChild.LeafImageUrl = _leafImageUrl;
                                nodeFather.Nodes.Add(nodeChild);

                                nodeChild = new KDTreeNode();
                                id = dtTempForVocationlType.Rows[j]["VocationTypeID"].ToString();
                                // The remaining-leave leaf adds a fourth segment, as in
                                // "vocationItem!<periodId>!<typeId>!remaindays". Only that suffix
                                // tells it apart from the rated-length leaf of the same type.
                                nodeChild.ID = nodeFather.ID
                                    + "!"
                                + id
                                    + "!"
                                    + _parentNodeIDForRemainDayss;
                                nodeChild.Text = dtTempForVocationlType.Rows[j]["Name"].ToString()
                                    + RemainDays;
                                nodeChild.NodeData = "leaf";
                                nodeChild.LeafImageUrl = _leafImageUrl;
                                nodeFather.Nodes.Add(nodeChild);
                            }
                        }
                    }
                }
                #endregion
                #endregion
            }
        }

        /// <summary>
        /// Adds two groups under a left or right root: attendance items, and leave types. Every ID
        /// starts with the root's ID, so the same item gets a distinct ID on each side. Only the
        /// right root also gets remaining-leave leaves.
        /// </summary>
        private void AddSubItemNodeForAttendance(KDTreeNode parentNode)
        {
            string id;
            string parentNodeID = parentNode.ID;
            // Fixed middle segment for the attendance-item group. It appears in the group ID and
            // in every child ID.
            string parentNodeIDForAttItem = "60213196-D56F-45D6-AA1D-74BDD595977F";
            KDTreeNode attItemNode = new KDTreeNode();
            // The group ID is "<rootId>!<group id>", for example "leftRoot!<group id>".
            attItemNode.ID = parentNodeID
                + "!"
                + parentNodeIDForAttItem;
            attItemNode.Text = HRResource.GetResource("考勤项目", "009039047970");
            parentNode.Nodes.Add(attItemNode);

            _assemblyDll = Request.PhysicalApplicationPath + "bin\\"
                    + "Kingdee.ERP.HRMS.BusinessFacade.dll";

            _clsName = "Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem.AttendanceItemDisplayRecord";
            object itemDisplayRecord = _CreateInstance(_assemblyDll,
                _clsName, null);
            _methodName = "GetItemDisplayList";

            // The item list comes from GetItemDisplayList with no arguments, so both roots list
            // the same items.
            DataTable dtAtteItems = (DataTable)_InvokeMethod(itemDisplayRecord, _methodName, null);

            if (dtAtteItems != null)
            {
                for (int i = 0; i < dtAtteItems.Rows.Count; i++)
                {
                    KDTreeNode nodeChild = new KDTreeNode();
                    id = dtAtteItems.Rows[i]["ID"].ToString();
                    // Leaf IDs have three segments: root, group segment and item ID.
                    nodeChild.ID = parentNodeID
                        + "!"
                        + parentNodeIDForAttItem
                        + "!"
                        + id;
                    nodeChild.Text = dtAtteItems.Rows[i]["name"].ToString(); ;
                    nodeChild.NodeData = "leaf";
                    nodeChild.LeafImageUrl = _leafImageUrl;
                    attItemNode.Nodes.Add(nodeChild);
                }
            }

            // Fixed middle segment for the leave-type group.
            string parentNodeIDForVocationType =
                "8AE9E04F-8236-4092-A714-720CCC8B142D";
            string _parentNodeIDForRemainDayss = "remaindays";//这个是为了导入报表的一致性后台做的绕弯处理
            KDTreeNode vocationTypeNode = new KDTreeNode();

            vocationTypeNode.ID = parentNodeID
                + "!"
                + parentNodeIDForVocationType;

            vocationTypeNode.Text = HRResource.GetResource("请假类别项目", "009039047971");
            parentNode.Nodes.Add(vocationTypeNode);

            DataTable dtVocationTypes = VocationTypeFactory.LimitedVocationTypes();

            if (dtVocationTypes != null)
            {
                string Peroid = HRResource.GetResource("额定长度", "009039047983");
                string RemainDays = HRResource.GetResource("剩余假期", "009039047984");
                for (int i = 0; i < dtVocationTypes.Rows.Count; i++)
                {
                    KDTreeNode nodeChild = new KDTreeNode();
                    id = dtVocationTypes.Rows[i]["VocationTypeID"].ToString();
                    // Rated-length leaf IDs follow the same three-segment form: root, leave-type
                    // group segment, type ID.
                    nodeChild.ID = parentNodeID
                        + "!"
                        + parentNodeIDForVocationType
                        + "!"
                        + id;
                    nodeChild.Text = dtVocationTypes.Rows[i]["Name"].ToString()
                                    + Peroid;
                    nodeChild.NodeData = "leaf";
                    nodeChild.LeafImageUrl = _leafImageUrl;
                    vocationTypeNode.Nodes.Add(nodeChild);


                    // Remaining-leave leaves are added only when this method is called with the
                    // right root.
                    if (parentNodeID == "rightRoot")
                    {
                        nodeChild = new KDTreeNode();
                        //剩余假期
                        id = dtVocationTypes.Rows[i]["VocationTypeID"].ToString();
                        // This ID uses "remaindays" in place of the leave-type group segment, as
                        // in "rightRoot!remaindays!<typeId>", even though the node sits under the
                        // leave-type group.
                        nodeChild.ID = parentNodeID
                            + "!"
                            + _parentNodeIDForRemainDayss
                            + "!"
                            + id;
                        nodeChild.Text = dtVocationTypes.Rows[i]["Name"].ToString()
                            + RemainDays;

                        nodeChild.NodeData = "leaf";
                        nodeChild.LeafImageUrl = _leafImageUrl;
                        vocationTypeNode.Nodes.Add(nodeChild);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the type-65 tree through reflection on the insurance class. Its three roots are:
        /// a left root of insurance types with their items, an Employee root, and a Unit root. The
        /// Employee and Unit roots list fields keyed by their physical name, plus a fixed
        /// entity-category leaf.
        /// </summary>
        private void BuildInsuranceTree(KDTreeView refObjectTree)
        {
            // Single-slot argument array, reused for every GetItemListByType call in the loop.
            object[] parames = new object[1];
            _assemblyDll = Request.PhysicalApplicationPath + "bin\\" + "HR_INSBF.dll";

            #region 参照 INS
            string[] fatherIDs = {"KD01"};
            string fatherNodeID = "";
            string childNodeID = "";
            string nodeID = "";

            //参照节点森林的根结点
            nodeID = "leftRoot";
            KDTreeNode root = new KDTreeNode();
            root.ID = nodeID;
            root.Text = HRResource.GetResource("左值项目", "009039047949");
            refObjectTree.Nodes.Add(root);

            _clsName = "Kingdee.HR_INSBF.INSSystem.CalcFormulate";
            object calcFormulate = _CreateInstance(_assemblyDll,
                _clsName, null);
            _methodName = "GetTypeList";

            // Each row supplies GUID and Name; one type node is created per row under the left
            // root.
            DataTable dtTempType = (DataTable)_InvokeMethod(calcFormulate, _methodName, null);
            DataTable dtTempTemp = null;

            if (dtTempType != null)
            {                
                for (int i = 0; i < dtTempType.Rows.Count; i++)
                {
                    KDTreeNode nodeFATTYpeList = new KDTreeNode();
                    fatherNodeID = dtTempType.Rows[i]["GUID"].ToString();
                    nodeFATTYpeList.ID = nodeID + "!" + fatherNodeID;
                    nodeFATTYpeList.Text = dtTempType.Rows[i]["Name"].ToString();
                    nodeFATTYpeList.NodeData = "";
                    root.Nodes.Add(nodeFATTYpeList);

                    _methodName = "GetItemListByType";
                    parames[0] = fatherNodeID;

                    // Items are fetched once per type, with the type GUID as the only argument.
                    dtTempTemp = (DataTable)_InvokeMethod(calcFormulate, _methodName, parames);

                    if (dtTempTemp != null)
                    {
                        for (int j = 0; j < dtTempTemp.Rows.Count; j++)
                        {
                            KDTreeNode nodeFATTYItemList = new KDTreeNode();
                            // Item leaf IDs take the form "leftRoot!<typeGuid>!<itemGuid>".
                            childNodeID = nodeID + "!" + fatherNodeID + "!" + dtTempTemp.Rows[j]["GUID"].ToString();
                            nodeFATTYItemList.ID = childNodeID; 
                            nodeFATTYItemList.Text = dtTempTemp.Rows[j]["Name"].ToString();
                            nodeFATTYItemList.NodeData = "leaf";
                            nodeFATTYItemList.LeafImageUrl = _leafImageUrl;
                            nodeFATTYpeList.Nodes.Add(nodeFATTYItemList);
                        }
                    }
                    dtTempTemp = null;


                }
            }
            dtTempType = null;

            #endregion
            #region 参照 人员

            nodeID = "Employee";
            DataTable dtEmp = null;

            KDTreeNode nodeEmployee = new KDTreeNode();
            nodeEmployee.ID = nodeID;
            nodeEmployee.Text = HRResource.GetResource("个人", "009039047956");
            refObjectTree.Nodes.Add(nodeEmployee);

            _methodName = "GetEmployeeItemList";
            dtEmp = (DataTable)_InvokeMethod(calcFormulate, _methodName, null);

            if (dtEmp != null)
            {

                for (int i = 0; i < dtEmp.Rows.Count; i++)
                {
                    KDTreeNode nodeEMPInfoList = new KDTreeNode();
                    // Employee leaf IDs are "Employee!" plus the row's phyName, rather than a
                    // GUID.
                    nodeEMPInfoList.ID = nodeID + "!" + dtEmp.Rows[i]["phyName"].ToString();
                    nodeEMPInfoList.Text = dtEmp.Rows[i]["Name"].ToString();
                    nodeEMPInfoList.NodeData = "leaf";
                    nodeEMPInfoList.LeafImageUrl = _leafImageUrl;
                    nodeEmployee.Nodes.Add(nodeEMPInfoList);
                }
            }
            dtEmp = null;

            // Fixed leaf appended after the queried fields. Its ID is
            // "Employee!HR_INS_EntitySort.SortName".
            KDTreeNode nodeEMPInfoListx = new KDTreeNode();
            nodeEMPInfoListx.ID = nodeID + "!HR_INS_EntitySort.SortName";
            nodeEMPInfoListx.Text = HRResource.GetResource("实体类别", "009039047985");
            nodeEMPInfoListx.NodeData = "leaf";
            nodeEMPInfoListx.LeafImageUrl = _leafImageUrl;
            nodeEmployee.Nodes.Add(nodeEMPInfoListx);

            #endregion

            #region 参照 单位

            nodeID = "Unit";
            DataTable dtUnit = null;

            KDTreeNode nodeUnit = new KDTreeNode();
            nodeUnit.ID = nodeID;
            nodeUnit.Text = HRResource.GetResource("单位", "009039047957");
            refObjectTree.Nodes.Add(nodeUnit);

            _methodName = "GetUnitItemList";
            dtUnit = (DataTable)_InvokeMethod(calcFormulate, _methodName, null);

            if ( dtUnit != null)
            {

                for (int i = 0; i < dtUnit.Rows.Count; i++)
                {
                    KDTreeNode nodeEMPInfoList = new KDTreeNode();
                    // Unit leaves use "Unit!" plus phyName, the same scheme as Employee leaves.
                    nodeEMPInfoList.ID = nodeID + "!" + dtUnit.Rows[i]["phyName"].ToString();
                    nodeEMPInfoList.Text = dtUnit.Rows[i]["Name"].ToString();
                    nodeEMPInfoList.NodeData = "leaf";
                    nodeEMPInfoList.LeafImageUrl = _leafImageUrl;
                    nodeUnit.Nodes.Add(nodeEMPInfoList);
                }
            }
            dtUnit = null;

            // The same fixed entity-category leaf, here under the Unit root.
            KDTreeNode nodeUnitInfoListx = new KDTreeNode();
            nodeUnitInfoListx.ID = nodeID + "!HR_INS_EntitySort.SortName";
            nodeUnitInfoListx.Text = HRResource.GetResource("实体类别", "009039047985");
            nodeUnitInfoListx.NodeData = "leaf";
            nodeUnitInfoListx.LeafImageUrl = _leafImageUrl;
            nodeUnit.Nodes.Add(nodeUnitInfoListx);

            #endregion

            calcFormulate = null;

        }

        /// <summary>
        /// Builds the type-66 tree through reflection on the salary class. Roots are added in this
        /// order: left root of salary items, HR information tables, appraisal nodes added by an
        /// external method, salary properties, and a right root of salary names with their data.
        /// The roots are shown collapsed to level 1.
        /// </summary>
        private void BuildSalaryPointTree(KDTreeView refObjectTree)
        {
            object[] parames = new object[1];
            _assemblyDll = Request.PhysicalApplicationPath + "bin\\" + "HR_SLBF.dll";

            // Overrides the expand level of 10 that Page_Load set.
            tvwRefObject.ExpandLevel = 1;

            string[] fatherIDs = { "KD01" };
            string fatherNodeID = "";
            string nodeID = "";

            //参照节点森林的根结点
            nodeID = "leftRoot";
            KDTreeNode root = new KDTreeNode();
            root.ID = nodeID;
            root.Text = HRResource.GetResource("左值项目", "009039047949");
            refObjectTree.Nodes.Add(root);

            _clsName = "Kingdee.HR_SLBF.SLFormula";
            object slFormula = _CreateInstance(_assemblyDll,
                _clsName, null);
            _methodName = "GetFItemList";

            DataTable dtTempType = (DataTable)_InvokeMethod(slFormula, _methodName, null);
            DataTable dtTempTemp = null;

            if (dtTempType != null)
            {
                for (int i = 0; i < dtTempType.Rows.Count; i++)
                {
                    KDTreeNode nodeFSLItem = new KDTreeNode();
                    fatherNodeID = dtTempType.Rows[i]["FID"].ToString();

                    // nodeID is reused as a scratch ID inside the loops; it is set again before
                    // each later root is built.
                    nodeID = "leftRoot" + "!" + fatherNodeID;
                    nodeFSLItem.ID = nodeID;
                    nodeFSLItem.Text = dtTempType.Rows[i]["FItemName"].ToString();
                    nodeFSLItem.NodeData = "";
                    root.Nodes.Add(nodeFSLItem);

                    // Each salary item first gets a fixed leaf with the ID
                    // "leftRoot!<FID>!DefSalaryValue".
                    KDTreeNode DefSalaryValue = new KDTreeNode();
                    string strDefSalaryValue = "leftRoot" + "!" + fatherNodeID + "!" + "DefSalaryValue";
                    DefSalaryValue.ID = strDefSalaryValue;
                    DefSalaryValue.Text = HRResource.GetResource("定薪金额", "009039047963");
                    DefSalaryValue.NodeData = "leaf";
                    DefSalaryValue.LeafImageUrl = _leafImageUrl;
                    nodeFSLItem.Nodes.Add(DefSalaryValue);

                    // GetSLName takes no arguments, so every salary item gets the same list of
                    // salary-name leaves. The same call later fills the right root.
                    _methodName = "GetSLName";
                    dtTempTemp = (DataTable)_InvokeMethod(slFormula, _methodName, null);

                    if (dtTempTemp != null)
                    {
                        for (int j = 0; j < dtTempTemp.Rows.Count; j++)
                        {
                            KDTreeNode nodeSLName = new KDTreeNode();
                            // Salary-name leaf IDs take the form "leftRoot!<itemFID>!<nameFID>".
                            nodeID = "leftRoot" + "!" + fatherNodeID + "!" + dtTempTemp.Rows[j]["FID"].ToString();
                            nodeSLName.ID = nodeID;
                            nodeSLName.Text = dtTempTemp.Rows[j]["FName"].ToString();
                            nodeSLName.NodeData = "leaf";
                            nodeSLName.LeafImageUrl = _leafImageUrl;
                            nodeFSLItem.Nodes.Add(nodeSLName);
                        }
                    }
                    dtTempTemp = null;
                }
            }
            dtTempType = null;

            #region HR

            nodeID = "HRTableInfo";
            DataTable dtHR = null;
            DataTable dtHRItem = null;
            string dtHRInfoTableID = "";  
            string dtHRInfoFieldTableID = "";


            KDTreeNode nodeHR = new KDTreeNode();
            nodeHR.ID = nodeID;
            nodeHR.Text = HRResource.GetResource("人事信息表", "009039047960");
            refObjectTree.Nodes.Add(nodeHR);

            // Lists HR tables and their fields in the same way as AddHRInfoTreeNodes, but without
            // the special-items group.
            _methodName = "GetHRInfoTableList";
            dtHR = (DataTable)_InvokeMethod(slFormula, _methodName, null);

            if (dtHR != null)
            {
                for (int i = 0; i < dtHR.Rows.Count; i++)
                {
                    KDTreeNode nodeHRTable = new KDTreeNode();
                    dtHRInfoTableID = dtHR.Rows[i]["TableID"].ToString();
                    nodeHRTable.ID = nodeID + "!" + dtHRInfoTableID;
                    nodeHRTable.Text = dtHR.Rows[i]["TblName"].ToString();
                    nodeHRTable.NodeData = "";
                    nodeHR.Nodes.Add(nodeHRTable);
                    _methodName = "GetFldNameFromTblID";
                    parames[0] = new object();
                    parames[0] = dtHRInfoTableID;
                    // Field IDs for one table are fetched with the table ID as the only argument.
                    // The resulting leaf IDs are "HRTableInfo!<tableId>!<fieldId>".
                    dtHRItem = (DataTable)_InvokeMethod(slFormula, _methodName, parames);

                    if (dtHRItem != null)
                    {


                        for (int j = 0; j < dtHRItem.Rows.Count; j++)
                        {
                            KDTreeNode nodeHRItem = new KDTreeNode();
                            dtHRInfoFieldTableID = dtHRItem.Rows[j]["FieldID"].ToString();
                            nodeHRItem.ID = nodeID
                                + "!"
                                + dtHRInfoTableID
                                + "!"
                                + dtHRInfoFieldTableID;
                            nodeHRItem.Text = dtHRItem.Rows[j]["FldName"].ToString();
                            nodeHRItem.NodeData = "leaf";
                            nodeHRItem.LeafImageUrl = _leafImageUrl;
                            nodeHRTable.Nodes.Add(nodeHRItem);
                        }
                    }
                    dtHRItem = null;
                }
            }
            dtHR = null;

            #endregion

            #region 绩效评估

            // Appraisal nodes sit between the HR root and the salary-property root, so their
            // leaves appear in that position in the dictionary.
            SL_BuildAppraisal(refObjectTree);

            #endregion


            #region HR_SLBF.SLSystem.SLFormula
            #region 薪酬属性
            nodeID = "SalaryProp";
            DataTable dtSP;

            KDTreeNode nodeSP = new KDTreeNode();
            nodeSP.ID = nodeID;
            nodeSP.Text = HRResource.GetResource("薪酬属性", "009039047962");
            refObjectTree.Nodes.Add(nodeSP);

            _methodName = "GetSPName";
            dtSP = (DataTable)_InvokeMethod(slFormula, _methodName, null);

            if (dtSP != null)
            {
                for (int i = 0; i < dtSP.Rows.Count; i++)
                {
                    KDTreeNode nodeObj = new KDTreeNode();
                    fatherNodeID = dtSP.Rows[i]["FID"].ToString();
                    // Salary-property leaf IDs are "SalaryProp!<FID>", which are two segments.
                    nodeObj.ID = nodeID + "!" + fatherNodeID;
                    nodeObj.Text = dtSP.Rows[i]["FName"].ToString();
                    nodeObj.NodeData = "leaf";
                    nodeObj.LeafImageUrl = _leafImageUrl;
                    nodeSP.Nodes.Add(nodeObj);
                }
            }
            dtSP = null;

            #endregion

            #region SL
            nodeID = "rightRoot";
            KDTreeNode nodeSL = new KDTreeNode();
            nodeSL.ID = nodeID;
            nodeSL.Text = HRResource.GetResource("右值项目", "009039047955");
            refObjectTree.Nodes.Add(nodeSL);

            string slName = "";

            _methodName = "GetSLName";
            DataTable dtSLName = (DataTable)_InvokeMethod(slFormula, _methodName, null);
            DataTable dtSLData = null;

            if (dtSLName != null)
            {
                for (int i = 0; i < dtSLName.Rows.Count; i++)
                {
                    KDTreeNode nodeObj = new KDTreeNode();
                    fatherNodeID = dtSLName.Rows[i]["FID"].ToString();
                    nodeObj.ID = nodeID + "!" + fatherNodeID;
                    nodeObj.Text = dtSLName.Rows[i]["FName"].ToString();
                    nodeObj.NodeData = "";
                    nodeSL.Nodes.Add(nodeObj);
                    _methodName = "GetSLDataFormSLItem";
                    parames[0] = new object();
                    parames[0] = fatherNodeID;
                    // The data for each salary name is fetched with that name's FID, giving
                    // right-side leaves with IDs "rightRoot!<nameFID>!<dataFID>".
                    dtSLData = (DataTable)_InvokeMethod(slFormula, _methodName, parames);
                    if (dtSLData != null)
                    {
                        for (int j = 0; j < dtSLData.Rows.Count; j++)
                        {
                            KDTreeNode nodeChildObj = new KDTreeNode();
                            slName = nodeID + "!" + fatherNodeID + "!" + dtSLData.Rows[j]["FID"].ToString();
                            nodeChildObj.ID = slName;
                            nodeChildObj.Text = dtSLData.Rows[j]["FName"].ToString();
                            nodeChildObj.NodeData = "leaf";
                            nodeChildObj.LeafImageUrl = _leafImageUrl;
                            nodeObj.Nodes.Add(nodeChildObj);
                        }
                    }
                    dtSLData = null;
                }
            }
            dtSLName = null;

            #endregion

            #endregion

            slFormula = null;

        }

        /// <summary>
        /// Passes the reference tree as the only argument to SL_BuildAppraisal on the appraisal
        /// class, loaded by reflection; any appraisal nodes come from that method.
        /// </summary>
        private void SL_BuildAppraisal(KDTreeView refObjectTree)
        {
            object[] parames = new object[1];
            parames[0] = new object();
            parames[0] = refObjectTree;

            _assemblyDll = Request.PhysicalApplicationPath + "bin\\" + "HR_APPBF.dll";
            _clsName = "Kingdee.ERP.HRMS.BusinessFacade.Appraisal.CollectFormula";
            object collectFormula = _CreateInstance(_assemblyDll, _clsName, null);

            _methodName = "SL_BuildAppraisal";
            DataTable dtTempType = (DataTable)_InvokeMethod(collectFormula, _methodName, parames);
        }

        /// <summary>
        /// Flattens the tree into the leaf dictionary through a depth-first walk. Each marked leaf
        /// becomes `&lt;Leaf Text='path' ID='[id]'/&gt;`, where path joins the ancestor texts with
        /// "|||". For example, root "A", group "B" and leaf "C" with ID "leftRoot!g!x" give Text
        /// "A|||B|||C" and ID "[leftRoot!g!x]". Leaves from the previous dictionary are then merged
        /// in, and the result is stored both wrapped and unwrapped.
        /// </summary>
        private void BuildNameIDDic()
        {
            StringBuilder nameIDDic = new StringBuilder();
            KDTreeNodeCollection rootNodeCollection = tvwRefObject.Nodes;

            for (int i = 0; i < rootNodeCollection.Count; i++)
            {
                string fatherName = rootNodeCollection[i].Text;
                // Root nodes are checked too, though none of the builders here put the leaf image
                // on a root.
                if (rootNodeCollection[i].LeafImageUrl == _leafImageUrl)
                {
                    nameIDDic.Append("<Leaf Text='" + CovertToXmlTag(fatherName) + "' ID='[" + rootNodeCollection[i].ID + "]'/>");
                }
                BuildSubNameIDDic(nameIDDic, rootNodeCollection[i], fatherName);
            }
            // Merging runs only when an earlier dictionary exists in view state.
            if (oldNameIDs.Length > 0)
            { 
                nameIDDic = AddDifferentNode(nameIDDic);
            }
            hdNameIDXml.Value = "<Root>" + nameIDDic.ToString() + "</Root>";
            // The merged result is saved, so leaves carried over from the old dictionary stay in
            // it on later postbacks.
            oldNameIDs = nameIDDic.ToString();
        }

        /// <summary>
        /// Returns the new dictionary plus every old leaf whose bracketed ID does not appear
        /// anywhere in the new text. For example, if the old dictionary had "[leftRoot!a!b]" and
        /// the rebuilt tree no longer does, that Leaf element's OuterXml is appended at the end.
        /// The check is a plain substring search over the whole new string, Text values included.
        /// </summary>
        private StringBuilder AddDifferentNode(StringBuilder dic)
        {
            // Identical strings need no parsing.
            if (oldNameIDs == dic.ToString())
            {
                return dic;
            }

            XmlDocument doc = new XmlDocument();
            // The old fragment is re-wrapped in Root, because it holds several sibling Leaf
            // elements and LoadXml needs a single root element.
            doc.LoadXml("<Root>" + oldNameIDs + "</Root>");
            XmlNodeList nodeList = doc.GetElementsByTagName("Leaf");
            if (nodeList.Count > 0)
            {
                string newNodeString = dic.ToString();
                string diffNode = "";
                string id;
                foreach (XmlElement node in nodeList)
                {
                    id = node.GetAttribute("ID");
                    if (newNodeString.IndexOf(id) < 0)
                    {
                        diffNode += node.OuterXml;
                    }
                }
                return new StringBuilder(newNodeString + diffNode);
            }
            return dic;
        }

        /// <summary>
        /// Recursive half of the dictionary walk. Each child's path is the parent's path plus "|||"
        /// plus the child's text, and the walk continues into every child whether or not it is a
        /// leaf.
        /// </summary>
        private void BuildSubNameIDDic(StringBuilder dic, KDTreeNode node, string parentName)
        {
            KDTreeNodeCollection subNodeCollection = node.Nodes;
            for (int i = 0; i < subNodeCollection.Count; i++)
            {
                string subName = parentName + "|||" + subNodeCollection[i].Text;
                if (subNodeCollection[i].LeafImageUrl == _leafImageUrl)
                {
                    dic.Append("<Leaf Text='" + CovertToXmlTag(subName) + "' ID='[" + subNodeCollection[i].ID + "]'/>");
                }
                BuildSubNameIDDic(dic, subNodeCollection[i], subName);
            }
        }
        
        /// <summary>
        /// Saves the formula. The name and the trimmed description are first mapped to full-width
        /// punctuation by EncodeChar. A new formula is checked for a duplicate name within its type
        /// and inserted; an existing one is reloaded by id and updated. Both store HiddenFormula as
        /// the content and the current dictionary. Any exception becomes an error script and the
        /// window stays open. On success the emitted script passes the id back and closes the
        /// window.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // The saved content comes from the hidden field, not from txtFormulaEditor.
            string content = this.HiddenFormula.Value;//HiddenFormula
            string strName = EncodeChar(txtFormulaName.Text);
            string desc = EncodeChar(txtDesc.Text.Trim());
            if (_id == null || _id == string.Empty)//新增的时候
            {
                try
                {
                    // Duplicate names are checked only within the same formula type.
                    if (Formula.IsExist(strName, _type))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("对不起，该公式名字已经存在，请修改！", "009039047969") + "');";
                        return;
                    }
                    //新增保存
                    Guid id = Formula.Insert(strName, content, (FormulaType)_type, this.hdNameIDXml.Value);
                    // The description is written in a separate call, and only when the insert
                    // returned a non-empty id.
                    if (id != Guid.Empty)
                    {
                        Formula.UpdateDesc(id.ToString(), desc);
                    }
                    // _id is set here so the success script below can return the new id.
                    _id = id.ToString();
                }
                catch (Exception ex)
                {
                    // The exception message is escaped so it stays inside the single-quoted script
                    // argument.
                    ltscript.Text = "showErrorMsg('" + JsStringEncode(ex.Message) + "');";
                    return;
                }

            }
            else
            {
                try
                {
                    // Both names are passed through EncodeChar, so an unchanged name compares
                    // equal and skips the existence check.
                    if (strName != EncodeChar(hdFormulaOldName.Value) 
                        && Formula.IsExist(strName, _type))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("对不起，该公式名字已经存在，请修改！", "009039047969") + "');";
                        return;
                    }
                    Formula formula = Formula.GetFormula(new Guid(_id));
                    // The update also stores the current hidden dictionary, including any leaves
                    // merged from earlier postbacks.
                    formula.Update(strName, content, this.hdNameIDXml.Value);
                    if (formula != null && formula.Id != Guid.Empty)
                    {
                        Formula.UpdateDesc(formula.Id.ToString(), desc);
                    }
                }
                catch (Exception ex)
                {
                    ltscript.Text = "showErrorMsg('" + JsStringEncode(ex.Message) + "');";
                    return;
                }
            }
            // Reached only when neither branch returned early. The id is escaped for the quoted
            // script literal.
            ltscript.Text = "pageReturnValue='" + JsStringEncode(_id) + "';window.close();";
        }

        private static string JsStringEncode(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ')
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Replaces each ASCII punctuation mark in the first array with the full-width character at
        /// the same index in the second; for example, "a(b)" becomes "a（b）". An empty string is
        /// returned unchanged. A null value throws at the Length check.
        /// </summary>
        private string EncodeChar(string input)
        {
            if (input.Length > 0)
            {
                // The two arrays are paired by index and must stay the same length and in the same
                // order.
                string[] enChar = new string[] { "'", "\"", "(", ")", "*", "&", "|", "/", "\\", "?", "~" };
                string[] chChar = new string[] { "‘", "“", "（", "）", "×", "＆", "∣", "／", "＼", "？", "～" };
                for (int i = 0; i < enChar.Length; i++)
                {
                    input = input.Replace(enChar[i], chChar[i]);
                }
            }
            return input;
        }

        /// <summary>
        /// Handles a pick from the reference picker; it runs after Page_Load has already built the
        /// tree and dictionary. An empty or placeholder editor first drops the old dictionary, so
        /// the rebuild keeps no stale leaves. Type 70 then only rebuilds the dictionary. Other
        /// types add nodes through the "RefItem_" config entry and then rebuild it.
        /// </summary>
        private void lbRefObject_Click(object sender, System.EventArgs e)
        {
            if (txtFormulaEditor.Text.Trim() == "" || txtFormulaEditor.Text.Trim() == "<Insert...>")
            {
                hdNameIDXml.Value = "";
                oldNameIDs = "";
            }
            // Reads "type" straight from the request rather than from _type; for type 70 the
            // picker value is not used.
            if (Request["type"].ToString() == "70")//考勤计算模板
            {
                BuildNameIDDic();
                return;
            }

            // Only the first '|' segment chooses the builder. For example, "func=5|x" gives
            // "RefItem_5". A first segment with no '=' leaves funcs[1] out of range and throws.
            string[] conditions = hdRefObjReturnValue.Value.Split('|');
            string[] funcs = conditions[0].Split('=');
            string businessType = "RefItem_" + funcs[1];
            // The full picker value is passed as the second argument, and the builder adds nodes
            // to the tree already built in Page_Load.
            InvokeBuildRefObjectTree(businessType, tvwRefObject, hdRefObjReturnValue.Value);

            BuildNameIDDic();
        }


        /// <summary>
        /// Adds the fixed left-value nodes for the appraisal types: actual detail (0), collected
        /// score (1) and performance level (2). Type 65 adds nothing. Any other type is looked up
        /// in the config as "LoadLeftItem_" plus the type. Page_Load calls it only for types 0–2.
        /// </summary>
        private void CreateAppraisalLeftNodes()
        {
            string leftNodeFunc = "LoadLeftItem_" + _type.ToString();
            switch (_type)
            {
                case 0:
                    CreateAppraisalActualDetailLeftNodes();
                    break;
                case 1:
                    CreateAppraisalCollectLeftNodes();
                    break;
                case 2:
                    CreateAppraisalLevelLeftNodes();
                    break;
                case 65:
                    break;
                default:
                    InvokeBuildRefObjectTree(leftNodeFunc, tvwRefObject);
                    break;
            }
        }

        /// <summary>
        /// Type 0: a left root with one final-score leaf whose ID is "leftRootId".
        /// </summary>
        private void CreateAppraisalActualDetailLeftNodes()
        {
            KDTreeNode leftRootNode = new KDTreeNode();
            leftRootNode.ID = "leftRoot";
            leftRootNode.Text = HRResource.GetResource("左值项目", "009039047949");
            tvwRefObject.Nodes.Add(leftRootNode);

            KDTreeNode nodeFinalScore = new KDTreeNode();
            nodeFinalScore.ID = "leftRootId";
            nodeFinalScore.Text = HRResource.GetResource("最终得分", "009039047958");
            nodeFinalScore.NodeData = "leaf";
            nodeFinalScore.LeafImageUrl = _leafImageUrl;
            leftRootNode.Nodes.Add(nodeFinalScore);
        }

        /// <summary>
        /// Type 1: a left root with three score leaves. Their fixed GUID IDs are what the
        /// dictionary records for these items.
        /// </summary>
        private void CreateAppraisalCollectLeftNodes()
        {
            KDTreeNode leftRootNode = new KDTreeNode();
            leftRootNode.ID = "leftRoot";
            leftRootNode.Text = HRResource.GetResource("左值项目", "009039047949");
            tvwRefObject.Nodes.Add(leftRootNode);

            KDTreeNode nodeGoalScore = new KDTreeNode();
            nodeGoalScore.ID = "B9B20928-5B0C-4A95-8AA6-3C1EDFDE6D18";
            nodeGoalScore.Text = HRResource.GetResource("目标得分", "009039047950");
            nodeGoalScore.NodeData = "leaf";
            nodeGoalScore.LeafImageUrl = _leafImageUrl;
            leftRootNode.Nodes.Add(nodeGoalScore);

            KDTreeNode nodeScore360 = new KDTreeNode();
            nodeScore360.ID = "02E2BBA7-27A5-477C-A7F5-5BE5D2E4238D";
            nodeScore360.Text = HRResource.GetResource("360度考核得分", "009039047951");
            nodeScore360.NodeData = "leaf";
            nodeScore360.LeafImageUrl = _leafImageUrl;
            leftRootNode.Nodes.Add(nodeScore360);

            KDTreeNode nodeTotalScore = new KDTreeNode();
            nodeTotalScore.ID = "06A9F0A0-D24B-41A8-B0C6-73340D3EE692";
            nodeTotalScore.Text = HRResource.GetResource("周期总分", "009039047952");
            nodeTotalScore.NodeData = "leaf";
            nodeTotalScore.LeafImageUrl = _leafImageUrl;
            leftRootNode.Nodes.Add(nodeTotalScore);
        }

        /// <summary>
        /// Type 2: a left root with a single performance-level leaf.
        /// </summary>
        private void CreateAppraisalLevelLeftNodes()
        {
            KDTreeNode leftRootNode = new KDTreeNode();
            leftRootNode.ID = "leftRoot";
            leftRootNode.Text = HRResource.GetResource("左值项目", "009039047949");
            tvwRefObject.Nodes.Add(leftRootNode);

            KDTreeNode nodeLevel = new KDTreeNode();
            nodeLevel.ID = "LeftRootId";
            nodeLevel.Text = HRResource.GetResource("绩效等级", "009039047954");
            nodeLevel.NodeData = "leaf";
            nodeLevel.LeafImageUrl = _leafImageUrl;
            leftRootNode.Nodes.Add(nodeLevel);
        }
        /// <summary>
        /// Loads the config entry for businessType and builds the assembly path from the bin folder
        /// and its assemblyName attribute. It creates the class with no constructor arguments and
        /// calls the named method with the reference tree as its only argument. A missing entry or
        /// attribute throws a NullReferenceException.
        /// </summary>
        private void InvokeBuildRefObjectTree(string businessType, KDTreeView refObjectTree)
        {
            object[] parames = new object[1];
            XmlNode xn = getXDoc(businessType);
            _assemblyDll = Request.PhysicalApplicationPath + "bin\\"
                        + xn.Attributes.GetNamedItem("assemblyName").Value;
            _clsName = xn.Attributes.GetNamedItem("class").Value;
            _methodName = xn.Attributes.GetNamedItem("method").Value;

            object treeBuilder = _CreateInstance(_assemblyDll,
                _clsName, null);
            parames[0] = new object();
            parames[0] = refObjectTree;
            _InvokeMethod(treeBuilder, _methodName, parames);
        }

        /// <summary>
        /// Same as the two-argument overload, but the method also receives the picker's return
        /// value as a second argument, after the tree.
        /// </summary>
        private void InvokeBuildRefObjectTree(string businessType, KDTreeView refObjectTree, string returnRefValue)
        {
            object[] parames = new object[2];
            XmlNode xn = getXDoc(businessType);
            _assemblyDll = Request.PhysicalApplicationPath + "bin\\"
                        + xn.Attributes.GetNamedItem("assemblyName").Value;
            _clsName = xn.Attributes.GetNamedItem("class").Value;
            _methodName = xn.Attributes.GetNamedItem("method").Value;

            object treeBuilder = _CreateInstance(_assemblyDll,
                _clsName, null);
            parames[0] = new object();
            parames[0] = refObjectTree;
            parames[1] = new object();
            parames[1] = returnRefValue;
            _InvokeMethod(treeBuilder, _methodName, parames);
        }
        /// <summary>
        /// Reads CalcFormulateConfig.xml from the FormulaManage folder on every call and returns
        /// the first Method element whose businessType attribute equals the argument, or null if
        /// none does. A Method element without a businessType attribute throws while the list is
        /// scanned. Callers use only the attributes of the returned node.
        /// </summary>
        private XmlNode getXDoc(string businessType)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Request.PhysicalApplicationPath + "FormulaManage\\CalcFormulateConfig.xml");
            XmlNodeList xnl = doc.GetElementsByTagName("Method");
            XmlNode xn = null;

            for (int i = 0; i < xnl.Count; i++)
            {
                if (xnl[i].Attributes.GetNamedItem("businessType").Value == businessType)
                {
                    xn = xnl[i];
                    break;
                }
            }
            doc.RemoveAll();
            return xn;
        }

        /// <summary>
        /// Every reflection instance in this class is created through this wrapper, which delegates
        /// to KDEnvirment.
        /// </summary>
        private object _CreateInstance(string assemblyDll, string clsName, object[] args)
        {
            
            return KDEnvirment._CreateInstance(assemblyDll,
                clsName, args);            
        }

        /// <summary>
        /// Every reflection call in this class goes through this wrapper. The result is returned as
        /// object, and callers cast it to DataTable when they use it.
        /// </summary>
        private object _InvokeMethod(object target, string methodName, object[] args)
        {
            return KDEnvirment._InvokeMethod(target,
                methodName, args);
        }

        #region HR人事信息
        /// <summary>
        /// Adds an HR information root with one node per HR table and one leaf per field, with IDs
        /// "HRTableInfo!&lt;tableId&gt;!&lt;fieldId&gt;". When the flag is set, the special-items
        /// group is added first under that root. The local _assemblyDll, _clsName and _methodName
        /// shadow the fields, so this method leaves the shared scratch fields unchanged.
        /// </summary>
        private void AddHRInfoTreeNodes(KDTreeView refObjectTree, bool IsNeedAddSpecialNode)
        {
            string _assemblyDll = Request.PhysicalApplicationPath + "bin\\" + "HR_SLBF.dll";
            string _clsName = "Kingdee.HR_SLBF.SLFormula";
            string _methodName;


            string parentNodeID;
            parentNodeID = "HRTableInfo";
            DataTable dtHR = null;
            DataTable dtHRItem = null;
            string dtHRInfoTableID = "";
            string dtHRInfoFieldTableID = "";


            KDTreeNode nodeHR = new KDTreeNode();
            nodeHR.ID = parentNodeID;

            nodeHR.Text = HRResource.GetResource("人事信息表", "009039047960");

            refObjectTree.Nodes.Add(nodeHR);

            if (IsNeedAddSpecialNode)
            {
                // The special group is added before the tables, so it is the first child of the HR
                // root.
                AddSpecialNode(nodeHR);
            }

            object _obj = _CreateInstance(_assemblyDll, _clsName, null);

            _methodName = "GetHRInfoTableList";
            dtHR = (DataTable) _InvokeMethod(_obj, _methodName, null);

            if (dtHR != null)
            {
                for (int i = 0; i < dtHR.Rows.Count; i++)
                {
                    KDTreeNode nodeHRTable = new KDTreeNode();
                    dtHRInfoTableID = dtHR.Rows[i]["TableID"].ToString();
                    nodeHRTable.ID = parentNodeID + "!" + dtHRInfoTableID;
                    nodeHRTable.Text = dtHR.Rows[i]["TblName"].ToString();
                    nodeHRTable.NodeData = "";
                    nodeHR.Nodes.Add(nodeHRTable);
                    _methodName = "GetFldNameFromTblID";
                    // A new argument array is made for each table and holds just the table ID.
                    object[] parames = new object[1];
                    parames[0] = dtHRInfoTableID;
                    dtHRItem = (DataTable) _InvokeMethod(_obj, _methodName, parames);

                    if (dtHRItem != null)
                    {

                        for (int j = 0; j < dtHRItem.Rows.Count; j++)
                        {
                            KDTreeNode nodeHRItem = new KDTreeNode();
                            dtHRInfoFieldTableID = dtHRItem.Rows[j]["FieldID"].ToString();
                            nodeHRItem.ID = parentNodeID
                                            + "!"
                                            + dtHRInfoTableID
                                            + "!"
                                            + dtHRInfoFieldTableID;
                            nodeHRItem.Text = dtHRItem.Rows[j]["FldName"].ToString();
                            nodeHRItem.NodeData = "leaf";
                            nodeHRItem.LeafImageUrl = _leafImageUrl;
                            nodeHRTable.Nodes.Add(nodeHRItem);
                        }
                    }
                    dtHRItem = null;
                }
            }
            dtHR = null;
        }

        /// <summary>
        /// 特殊指定项目
        /// </summary>
        /// <param name="parentNode"></param>
        private void AddSpecialNode(KDTreeNode parentNode)
        {
            string parentNodeID = parentNode.ID + "!"+ "20E27FD0-DC3B-4C8D-BDF9-584FB5C8D07F";
            KDTreeNode specialNode = new KDTreeNode();

            specialNode.ID = parentNodeID;
            specialNode.Text = HRResource.GetResource("特殊指定项目", "009039047974");
            parentNode.Nodes.Add(specialNode);

            // Fixed leaf IDs, paired by index with the labels below. Both arrays must keep the
            // same length and order.
            string[] ids = new string[]
            {
                "40FE7A52-D68D-41AD-99E6-DA0FCA83439C",
                "8384A356-BA5B-4DFD-81B7-CDE7803D64D9",
                "ACE2B68C-9A94-45A6-85DB-412E9C15782D",
                "70A45A1D-DB3D-41E3-BA03-31466D5D1950",
                "8A1D2C49-F1D7-4E3C-8F4B-AB3E5DCFBE14",
                "F78E6933-E683-4D77-85E6-F18C94F9B53B",
                "AAA97831-1D3B-4553-98ED-5DBA24E132F8",
                "19839E7E-5807-43F7-9AAC-F55F9E6F6BC0",
                "8637E169-3D40-469B-9DE4-6123B751B3BA",
                "83E5FB03-FB00-4F4E-A38D-3B5F6FF50CCB"
            };

            string[] resCodes = new string[]
            {
                //主职位
                HRResource.GetResource("职位", "009039044392"),
                //职务
                HRResource.GetResource("职务", "009039047256"),
                //职称
                HRResource.GetResource("职称", "009039046378"),
                //职称类别
                HRResource.GetResource("职称类别", "009039047975"),
                //职称级别
                HRResource.GetResource("职称级别", "009039047976"),
                //职称授予时间
                HRResource.GetResource("职称授予时间", "009039047977"),
                //本集团服务年限
                HRResource.GetResource("本集团服务年限", "009039047978"),
                //本公司服务年限
                HRResource.GetResource("本公司服务年限", "009039047979"),
                //本部门服务年限
                HRResource.GetResource("本部门服务年限", "009039047980"),
                //录用组织单元
                HRResource.GetResource("录用组织单元", "009039047981")
            };

            // The loop runs over ids.Length and indexes resCodes with the same i, so a shorter
            // label array would throw.
            for (int i = 0; i < ids.Length; i++)
            {
                KDTreeNode node = new KDTreeNode();
                node.ID = specialNode.ID + "!" + ids[i];
                node.Text = resCodes[i];
                node.NodeData = "leaf";
                node.LeafImageUrl = _leafImageUrl;
                specialNode.Nodes.Add(node);
            }
        }

        #endregion
    }
}
