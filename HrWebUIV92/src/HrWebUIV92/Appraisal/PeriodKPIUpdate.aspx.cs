/*
 * Lets a user set the weight percentage or the target score of each period KPI in one group of an
 * appraisal period, and saves the values back after checking them against category weight limits.
 * On the first request, Page_Load reads the period and its solution from the query string and
 * keeps the form mode, score range and over-weight flag in view state. It then labels the grid
 * columns and fills the grid through Bind_XGrid, whose XML carries each KPI's IDs in cell
 * attributes. On confirm, lbSureSave_Click parses that XML, runs IsValidWeightSet when
 * objectiveWeightType is "0", and then has SaveWeightSet write the rows. Results and validation
 * errors reach the browser as script placed in ltscript; an exception while saving redirects to an
 * error page instead.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Xml;
using System.Text;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// PeriodKPIUpdate 的摘要说明。
    /// </summary>
    public class PeriodKPIUpdate : Kingdee.HR.Base.KDBasePage
    {
        #region 控件
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;

        /// <summary>
        /// Grid whose DataXml holds one ROW per period KPI with five CELLs built by Bind_XGrid;
        /// validation and saving read IDs and values back from this XML by cell position, so the
        /// cell order must not change.
        /// </summary>
        protected Kingdee.ERP.Web.UI.WebControls.KDXGrid KDXGrid1;

        /// <summary>
        /// Lists the group's period KPI categories; its data comes from dgItemList_GetDataSource,
        /// which InitializeComponent wires to the grid's GetDataSource event.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Holds the JavaScript the page emits; an alert, sometimes followed by window.close, is
        /// how both errors and success are reported.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        /// <summary>
        /// Postback link whose Click is routed to lbSureSave_Click in InitializeComponent.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbSure;

        #endregion
        #region 操作属性
        /// <summary>
        /// Kept in view state because it is parsed from the query string only on the first request;
        /// returns Guid.Empty when it was never set.
        /// </summary>
        protected System.Guid PeriodID
        {
            get
            {
                if (ViewState["PeriodID"] != null)
                {
                    return (System.Guid)ViewState["PeriodID"];
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                ViewState["PeriodID"] = value;
            }
        }
        /// <summary>
        /// Width of the solution's score scale, stored as MaxScore minus MiniScore; for example,
        /// 100 and 0 give 100.
        /// </summary>
        protected decimal MaxScore
        {
            get
            {
                if (ViewState["MaxScore"] != null)
                {
                    return (decimal)ViewState["MaxScore"];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["MaxScore"] = value;
            }
        }
        /// <summary>
        /// Copied from the period on first load. 0 collapses the breakdown column and makes
        /// validation count every row; 1 makes validation count only rows that have no parent KPI.
        /// </summary>
        protected int ObjectiveFormMode
        {
            get
            {
                if (ViewState["ObjectiveFormMode"] != null)
                {
                    return (int)ViewState["ObjectiveFormMode"];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["ObjectiveFormMode"] = value;
            }
        }
        /// <summary>
        /// 分组ID
        /// </summary>
        protected System.Guid GroupID
        {
            // Read from the request on every access rather than from view state, so groupid must
            // also arrive on postbacks; a value that is not a GUID makes the Guid constructor
            // throw FormatException.
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return new Guid(Request["groupid"]);
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
        }

        /// <summary>
        /// 存储父节点KPICategoryID串
        /// </summary>
        protected string ParentIDS
        {
            // '~'-separated IDs of the level-1 KPIs, built by Bind_XGrid with the trailing
            // separator removed.
            get
            {
                if (ViewState["ParentIDS"] != null)
                {
                    return (string)ViewState["ParentIDS"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["ParentIDS"] = value;
            }
        }

        /// <summary>
        /// 存储父节点
        /// </summary>
        protected string ParentRows
        {
            // '~'-separated grid row indexes of the level-1 KPIs; for example, "0~2" when rows 0
            // and 2 are top level.
            get
            {
                if (ViewState["ParentRows"] != null)
                {
                    return (string)ViewState["ParentRows"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["ParentRows"] = value;
            }
        }

        /// <summary>
        /// True when the solution's WeightOver equals 1; each limit check in IsValidWeightSet is
        /// skipped while this is set.
        /// </summary>
        protected bool IsAllowWeightOver
        {
            get
            {
                if (ViewState["WeightOver"] != null)
                {
                    return (bool)ViewState["WeightOver"];
                }
                else
                {
                    return false;
                }
            }
            set
            {
                ViewState["WeightOver"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Resources are prepared on every request, but loading and binding happen only on the
        /// first GET; postbacks rely on the view-state properties above.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //资源替换
            PrepareResources(typeof(PeriodKPIUpdate));

            if (!IsPostBack)
            {
                int logid = K3Log.LogStart(this);

                // Without periodId nothing can be loaded, so the page alerts and closes its window
                // instead of binding the grids.
                if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
                {
                    // Stored before it is used, so later postbacks still know the period; a
                    // malformed value throws here.
                    PeriodID = new System.Guid(Request.QueryString["periodId"]);
                    Period period = Period.GetPeriod(PeriodID);
                    ObjectiveFormMode = period.ObjectiveFormMode;
                    Solution solution = period.Solution;
                    // Stores the score range, not the maximum itself; for example, a solution
                    // scored 0 to 100 stores 100.
                    MaxScore = solution.MaxScore - solution.MiniScore;
                    IsAllowWeightOver = solution.WeightOver == 1 ? true : false;
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 周期periodId不能为空！ ", "009036042809") + "');window.close();";
                    return;
                }
                // The groupid check runs only after the period values are stored; a missing
                // groupid still closes the window before any binding.
                if (GroupID == System.Guid.Empty)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("分组ID不能为空！", "009036043102") + "');window.close();";
                    return;

                }
                // Clears the script so that a successful first load emits no alert.
                ltscript.Text = "";

                KDXGrid1.Headers[0].Columns[0].Caption = HRResource.GetResource("分解", "009036041002");
                // In mode 0 there is no breakdown, so column 0 is shrunk to zero width and left
                // without a caption rather than removed, which keeps the cell positions that the
                // save code indexes.
                if (ObjectiveFormMode == 0)
                {
                    KDXGrid1.Headers[0].Columns[0].CellStyle = "width:0px;text-align:center";
                    KDXGrid1.Headers[0].Columns[0].HeadStyle = "width:0px";
                    KDXGrid1.Headers[0].Columns[0].Caption = "";
                }

                KDXGrid1.Headers[0].Columns[1].Caption = HRResource.GetResource("指标编号", "009036041999");
                KDXGrid1.Headers[0].Columns[2].Caption = HRResource.GetResource("考核目标类型", "009036042000");
                KDXGrid1.Headers[0].Columns[3].Caption = HRResource.GetResource("指标内容", "009036042254");
                // objectiveWeightType "0" means column 4 holds a weight percentage; any other
                // value, including a missing one, makes it a target score. The same test later
                // decides whether validation runs and which success message is shown.
                if (Request["objectiveWeightType"] == "0")
                {
                    KDXGrid1.Headers[0].Columns[4].Caption = HRResource.GetResource("权重（%）", "009036043095");
                }
                else
                {
                    KDXGrid1.Headers[0].Columns[4].Caption = HRResource.GetResource("目标分值", "009036042007");
                }
                // Runs only on this first load, so ParentIDS and ParentRows start empty before
                // Bind_XGrid appends to them.
                Bind_XGrid();

                dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型名称", "009036041998");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("权重", "009036039574");
                dgItemList.DataBind();
                K3Log.LogEnd(logid, 0);
            }
        }
        /// <summary>
        /// Builds the grid XML by string substitution. Each PeriodKPI in the group becomes a ROW:
        /// cell 1 carries the code, TargetId and KPI ID; cell 2 the category name and
        /// KPICategoryID; cell 3 the content with the parent ID as its tag (empty for level 1);
        /// cell 4 the weight text. Level-1 KPIs are also appended to ParentRows and ParentIDS.
        /// </summary>
        private void Bind_XGrid()
        {
            // @@rows is replaced by the generated ROW elements; FUNCGROUP stays empty.
            string strXml = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";

            ArrayList al = PeriodKPI.GetListInGroup(GroupID);

            StringBuilder rows = new StringBuilder();
            for (int i = 0; i < al.Count; i++)
            {
                PeriodKPI kpi = (PeriodKPI)al[i];
                string code = kpi.Code;
                string transtype = kpi.CategoryFullName;
                string content = kpi.Content;
                string level; string parentid;
                //判断是否字节点为父节点    
                level = kpi.Level.ToString();
                parentid = kpi.ParentID.ToString();
                // Level-1 rows get an empty parent tag, which is how IsValidWeightSet in mode 1
                // recognises top-level rows.
                if (level == "1")
                {
                    parentid = "";
                    // Records the row index i, not the ID, so ParentRows matches positions in the
                    // grid.
                    ParentRows += i.ToString() + "~";
                    // The substring search on the joined string keeps an ID from being added
                    // twice.
                    if (ParentIDS.IndexOf(kpi.ID.ToString()) == -1)
                    {
                        ParentIDS += kpi.ID.ToString() + "~";
                    }
                }
                string isStar = "";
                // A '-' in column 0 marks level-1 rows; all other rows get empty text there.
                if (level == "1")
                {
                    isStar = "-";
                }
                rows.Append("<ROW><CELL text='" + isStar + "' value='' tag=''></CELL>");
                // Code, content and category name are passed through XmlUtils.ConvertXmlTag before
                // going into attributes; GUIDs and WeightString are inserted as they are.
                rows.Append("<CELL text='" + XmlUtils.ConvertXmlTag(code) + "' value='" + kpi.TargetId.ToString() + "' tag='" + kpi.ID.ToString() + "'></CELL>");
                // One category lookup per KPI, to obtain the KPICategoryID that validation
                // compares against.
                PeriodKPICategory periodKPICty = PeriodKPICategory.GetPeriodKPICategory(kpi.PeriodKPICategoryId);
                rows.Append("<CELL text='" + XmlUtils.ConvertXmlTag(transtype) + "' value='" + periodKPICty.KPICategoryID.ToString() + "' tag=''></CELL>");
                rows.Append("<CELL text='" + XmlUtils.ConvertXmlTag(content) + "' value='' tag='" + XmlUtils.ConvertXmlTag(parentid) + "'></CELL>");
                rows.Append("<CELL text='" + kpi.WeightString + "' value='' tag=''></CELL>");

                rows.Append("</ROW>");
            }
            // Drops the trailing '~'; for example, "a~b~" becomes "a~b". Empty strings are left
            // alone.
            if (ParentIDS != null && ParentIDS.Length > 0)
            {
                ParentIDS = ParentIDS.Substring(0, ParentIDS.Length - 1);
            }
            if (ParentRows != null && ParentRows.Length > 0)
            {
                ParentRows = ParentRows.Substring(0, ParentRows.Length - 1);
            }
            strXml = strXml.Replace("@@rows", rows.ToString());
            KDXGrid1.DataXml = strXml;
        }

        protected ArrayList GetDatasource()
        {
            return PeriodKPICategory.ListInGroup(GroupID);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Supplies the group's period KPI categories, keyed by their ID property.
            dgItemList.DataSource = GetDatasource();
            dgItemList.DataKeyField = "ID";
        }

        protected string GetKPICategoryName(Guid id)
        {
            KPICategory ktc = KPICategory.GetKPICategory(id);
            return ktc.FullName;
        }
        /// <summary>
        /// -1 marks an unset weight and becomes an empty string; other values get a percent sign,
        /// so 25 gives "25%".
        /// </summary>
        protected string Transfer(decimal weight)
        {
            string result;
            if (weight == -1)
            {
                result = "";
            }
            else
            {
                result = Convert.ToString(weight) + "%";
            }
            return result;
        }

        #region 确认事件
        private void lbSureSave_Click(object sender, System.EventArgs e)
        {
            // Reads the grid XML that the rows were bound into.
            string xml = this.KDXGrid1.DataXml;

            XmlDocument doc = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while parsing.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // Rows come back in document order, the order in which Bind_XGrid wrote them.
            XmlNodeList rows = doc.GetElementsByTagName("ROW");
            //验证xml数据是否符合要求
            //目标设置方式不是目标值，验证权重设置是否合法
            if (Request["objectiveWeightType"] == "0")
            {
                // A failed check has already placed its alert in ltscript, so returning here saves
                // nothing and shows only that alert.
                if (!IsValidWeightSet(rows))
                {
                    return;
                }
            }
            //保存
            SaveWeightSet(rows);
        }
        /// <summary>
        /// For every period KPI category of the group, sums the weights of the counted rows that
        /// fall under it and compares the sum with that category's limit. It also checks the total
        /// of all counted rows against 100. It returns false after writing the first failing alert
        /// to ltscript.
        /// </summary>
        private bool IsValidWeightSet(XmlNodeList nodeList)
        {
            // Collects the totals of categories that have no own weight, no children and no
            // weighted parent; after the loop this pool is checked against what remains of 100 in
            // the group.
            decimal remainWeight = 0;
            bool calculateRemainWeight = false;
            // The category list is fetched once and reused for the child lookup of every category.
            ArrayList periodKPICategoryList = PeriodKPICategory.ListInGroup(GroupID);
            int i;
            for (i = 0; i < periodKPICategoryList.Count; i++)
            {
                PeriodKPICategory periodKPICty = (PeriodKPICategory)periodKPICategoryList[i];
                KPICategory kpiTy = KPICategory.GetKPICategory(periodKPICty.KPICategoryID);
                decimal totalWeight = 0;
                decimal allParentWeight = 0;
                bool isHasChild = false;
                ArrayList childCategoryList;
                // childCategoryList is always created, so IsChild can be called on it even when it
                // is empty.
                isHasChild = IsHashChildCategory(periodKPICategoryList, periodKPICty, out childCategoryList);

                foreach (XmlElement row in nodeList)
                {
                    XmlNodeList cells = row.ChildNodes;
                    // Mode 0 counts every row; mode 1 counts only rows whose cell 3 tag is empty,
                    // which are the level-1 KPIs that Bind_XGrid gave no parent ID.
                    if (ObjectiveFormMode == 0 || (ObjectiveFormMode == 1 && cells[3].Attributes["tag"].Value.Length == 0))
                    {
                        Guid periodKpiId = new Guid(cells[1].Attributes["value"].Value);
                        // The category comes from cell 2's value and the weight from cell 4's
                        // text; a non-numeric weight makes Convert.ToDecimal throw.
                        Guid kpiCategoryId = new Guid(cells[2].Attributes["value"].Value);
                        string sWeight = cells[4].Attributes["text"].Value;

                        //分开判断比较好，容易扩展到其他条件
                        //子指标权重不超过父指标类型权重校验
                        if (isHasChild)
                        {
                            // A category that has children is measured by the rows in its direct
                            // child categories rather than by its own rows; for example, children
                            // with rows of 20 and 15 give 35.
                            if (IsChild(childCategoryList, kpiCategoryId))
                            {
                                totalWeight += Convert.ToDecimal(sWeight);
                            }
                        }
                        else
                        {
                            if (kpiCategoryId == periodKPICty.KPICategoryID)
                            {
                                totalWeight += Convert.ToDecimal(sWeight);
                            }
                        }
                        // Sums every counted row regardless of category; rows of 60 and 50 reach
                        // 110 and fail unless over-weight is allowed.
                        allParentWeight += Convert.ToDecimal(sWeight);
                        //所有父指标权重之和不能超过 100
                        if (allParentWeight > 100)
                        {
                            if (!IsAllowWeightOver)
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource(" 所有父指标权重之和不能超过100 ", "009036043123") + "');";
                                return false;
                            }
                        }
                    }
                }

                //真正校验
                if (periodKPICty.Weight == -1)//如果不为负1,表示父指标权重之和不允许超过该周期内该KPI类型的权重
                {
                    // Passed by ref to GetParentWeightSet and then handed to GetRemainWeight as
                    // the parent category ID.
                    Guid tempCategoryId = Guid.Empty;
                    decimal weightOfParentCty = new PeriodKPICategory().GetParentWeightSet(periodKPICty.ID, ref tempCategoryId);
                    // Only when GetParentWeightSet returns something other than -1 is the sum
                    // limited by what remains under that parent.
                    if (weightOfParentCty != -1)
                    {
                        decimal remainWeightOfParentCty = GetRemainWeight(GroupID, periodKPICty, tempCategoryId);
                        // For example, 35 remaining under the parent and a total of 40 here fails
                        // the check.
                        if ((remainWeightOfParentCty < totalWeight) && !IsAllowWeightOver)
                        {
                            // Rounded to two decimals only for the message text.
                            remainWeightOfParentCty = System.Math.Round(remainWeightOfParentCty, 2);
                            ltscript.Text = "alert('[" + kpiTy.FullName + HRResource.GetResource("]类型的父指标权重之和不能超过其上级类型的剩余权重", "009036043131") + remainWeightOfParentCty + "');";
                            return false;
                        }
                    }
                    // A category with no own weight, no children and no weighted parent falls into
                    // the shared pool that is checked after the loop.
                    if (!isHasChild)
                    {
                        if (weightOfParentCty == -1)
                        {
                            remainWeight += totalWeight;
                            calculateRemainWeight = true;
                        }
                    }
                }
                else if ((periodKPICty.Weight < totalWeight) && !IsAllowWeightOver)
                {
                    // A category with its own weight fails when its rows exceed it; for example, a
                    // weight of 30 with rows of 20 and 15.
                    ltscript.Text = "alert('[" + kpiTy.FullName + HRResource.GetResource("]的所有父指标权重之和超过该类型的权重：", "009036043126") + periodKPICty.Weight + "');";
                    return false;
                }
            }
            //如果执行那么所有未设置权重的父指标权重之和不允许超过最大最大可设置权重
            if (calculateRemainWeight && !IsAllowWeightOver)
            {
                Guid parentId = Guid.Empty;
                // The value returned for the group is subtracted from 100; for example, 70 leaves
                // 30, and a pool of 35 then fails.
                decimal hasWeightOfParentCty = new PeriodKPICategory().GetHasSetWeightNumInGroup(GroupID, parentId, false, Guid.Empty);
                decimal remainWeightOfParentCty = 100 - hasWeightOfParentCty;
                if (remainWeight > remainWeightOfParentCty)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("未设置权重的父指标类型下的父指标权重总和超过了可以设置的最大权重", "009036043130") + remainWeightOfParentCty + "" + HRResource.GetResource("！", "009036042669") + "');";
                    return false;
                }
            }
            // Reached only when no check wrote an alert.
            return true;
        }

        /// <summary>
        /// Adds two figures from PeriodKPICategory: the weight remaining under parentCtyId in the
        /// group, and the weight GetWeightOfOneCategory reports for this category's own row. For
        /// example, 20 remaining plus 15 gives a limit of 35.
        /// </summary>
        private decimal GetRemainWeight(Guid groupId, PeriodKPICategory periodCty, Guid parentCtyId)
        {
            PeriodKPICategory pc = new PeriodKPICategory();
            decimal remainWeight = pc.GetRemailWeightInParentCategory(groupId, Guid.Empty, parentCtyId, Guid.Empty);
            DataRow periodKPIRow = pc.GetCategoryDataRow(groupId, periodCty.ID);
            // Called on the same instance between fetching the row and reading its weight; the
            // calls run in this order on the single pc object.
            pc.ClearHashtable();
            decimal weightOfOneCategor = pc.GetWeightOfOneCategory(periodKPIRow, Guid.Empty, true, Guid.Empty);
            remainWeight += weightOfOneCategor;
            return remainWeight;
        }

        /// <summary>
        /// Scans the flat list for direct children only, matching ParentKPICategoryID to the
        /// checked category's KPICategoryID, so grandchildren are not collected.
        /// </summary>
        private bool IsHashChildCategory(ArrayList periodKPICategoryList, PeriodKPICategory ctyBeCheck, out ArrayList childCategoryList)
        {
            bool isHasChild = false;
            childCategoryList = new ArrayList();
            for (int j = 0; j < periodKPICategoryList.Count; j++)
            {
                PeriodKPICategory childPeriodKcty = (PeriodKPICategory)periodKPICategoryList[j];
                if (childPeriodKcty.ParentKPICategoryID == ctyBeCheck.KPICategoryID)
                {
                    isHasChild = true;
                    childCategoryList.Add(childPeriodKcty);
                }
            }
            return isHasChild;
        }

        /// <summary>
        /// A Hashtable used as a set of the group's PeriodKPI IDs, so each saved row can be checked
        /// for membership without rescanning the list.
        /// </summary>
        private Hashtable GetKPIIdsInGroup()
        {
            Hashtable ids = new Hashtable();
            ArrayList al = PeriodKPI.GetListInGroup(GroupID);
            for (int i = 0; i < al.Count; i++)
            {
                ids[((PeriodKPI)al[i]).ID] = true;
            }
            return ids;
        }

        /// <summary>
        /// Linear search that matches on KPICategoryID.
        /// </summary>
        private bool IsChild(ArrayList childCategoryList, Guid kpiCtyIdBeCheck)
        {
            for (int k = 0; k < childCategoryList.Count; k++)
            {
                PeriodKPICategory childPeriodKcty = (PeriodKPICategory)childCategoryList[k];
                if (childPeriodKcty.KPICategoryID == kpiCtyIdBeCheck)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Writes each grid row through PeriodKPI.Update after confirming that its ID belongs to
        /// the group. Any exception, such as a bad GUID, a non-numeric value or an ID from another
        /// group, sends the user to the error page, and rows already passed to Update are not
        /// undone here.
        /// </summary>
        private void SaveWeightSet(XmlNodeList nodeList)
        {
            try
            {
                Hashtable kpiIdsInGroup = GetKPIIdsInGroup();
                foreach (XmlElement row in nodeList)
                {
                    XmlNodeList cells = row.ChildNodes;
                    //指标ID在属性tag中，ID在属性value中
                    Guid id = new Guid(cells[1].Attributes["tag"].Value);
                    // The ID is cell 1's tag, the KPI ID written by Bind_XGrid; an ID that is not
                    // in the group throws, and the throw lands in the catch below.
                    if (!kpiIdsInGroup.Contains(id))
                    {
                        throw new ArgumentException("The indicator does not belong to the current group.");
                    }
                    string weightstr = cells[1].Attributes["text"].Value;
                    string targetTypeValue = cells[4].Attributes["text"].Value;

                    // Update receives cell 4's text converted to decimal and cell 1's text as its
                    // string argument.
                    PeriodKPI.Update(id, Convert.ToDecimal(targetTypeValue), weightstr);
                }
            }
            catch (Exception error)
            {
                // The message and the exception text are URL-encoded and joined with '~' in
                // ErrMsg; Response.Redirect ends the response, so the success script below is not
                // set.
                string msg = Server.UrlEncode(HRResource.GetResource("权重设置失败！", "009036042973"));
                string err = Server.UrlEncode(error.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + msg + "~" + err;
                Response.Redirect(url);
                return;
            }
            // The success message follows the same objectiveWeightType test that chose the column
            // 4 caption; pageReturnValue=true is set before the window closes.
            if (Request["objectiveWeightType"] == "0")
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 权重设置成功！", "009036043101") + "'); pageReturnValue=true; window.close();";
            }
            else
            {
                ltscript.Text = "alert('" + HRResource.GetResource("目标分值设置成功！", "009036043135") + "'); pageReturnValue=true; window.close();";
            }
        }

        #endregion
        #region 保存
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            string xml = this.KDXGrid1.DataXml;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            XmlNodeList rows = doc.GetElementsByTagName("ROW");
            ArrayList key = PeriodKPICategory.ListInGroup(GroupID);
            for (int i = 0; i < key.Count; i++)
            {
                PeriodKPICategory periodKpid = (PeriodKPICategory)key[i];
                KPICategory kpid = KPICategory.GetKPICategory(periodKpid.KPICategoryID);
                decimal sumWeight = 0;
                decimal sumWeightP = 0;
                foreach (XmlElement row in rows)
                {
                    XmlNodeList cells = row.ChildNodes;
                    //指标ID在属性tag中，ID在属性value中
                    Guid id = new Guid(cells[0].Attributes["value"].Value);
                    Guid periodKPIID = new Guid(cells[1].Attributes["value"].Value);
                    string weightstr = cells[3].Attributes["text"].Value;
                    sumWeightP += Convert.ToDecimal(weightstr);
                    if (sumWeightP > 100)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 所有父指标权重之和不能超过100 ", "009036043123") + "');";
                        return;
                    }
                    if (periodKPIID == periodKpid.KPICategoryID)
                    {
                        sumWeight += Convert.ToDecimal(weightstr);
                    }
                }

                if (periodKpid.Weight == -1)
                {
                    //如果为-1则它的父节点上不允许设置权重
                    decimal parentSumWeight = 0;
                    Guid parentType = PeriodKPICategory.GetId(periodKpid.GroupID, periodKpid.KPICategory.ParentId);
                    PeriodKPICategory parentPeriodKpiCty = PeriodKPICategory.GetPeriodKPICategory(parentType);

                    ArrayList parentKpiCties = KPICategory.GetChildKPICategory(parentPeriodKpiCty.KPICategoryID);
                    ArrayList periodKpiCties = PeriodKPICategory.List(PeriodID);
                    for (int j = 0; j < parentKpiCties.Count; j++)
                    {
                        KPICategory kpiTy = (KPICategory)parentKpiCties[j];
                        for (int k = 0; k < periodKpiCties.Count; k++)
                        {
                            PeriodKPICategory periodKpiTy = (PeriodKPICategory)periodKpiCties[k];
                            if (periodKpiTy.KPICategoryID == kpiTy.ID && periodKpiTy.Weight != -1)//已设置父指标权重
                            {
                                parentSumWeight += periodKpiTy.Weight;
                            }
                        }
                    }

                    decimal remainderParentWeight = parentPeriodKpiCty.Weight - parentSumWeight;
                    if (sumWeight > remainderParentWeight)
                    {
                        ltscript.Text = "alert('[" + kpid.FullName + HRResource.GetResource("]的所有父指标权重之和超过该类型的最大权重：", "009036043124") + remainderParentWeight + "');";
                        return;
                    }

                    //同级未附权重父指标类型的权重和不超过最大分配权重
                    decimal sumWeightOfSide = 0;
                    foreach (XmlElement row in rows)
                    {
                        XmlNodeList cells = row.ChildNodes;
                        Guid rowId = new Guid(cells[0].Attributes["value"].Value);
                        Guid id = new Guid(cells[1].Attributes["value"].Value);
                        KPICategory tempKpid = KPICategory.GetKPICategory(id);
                        string weightstr = cells[3].Attributes["text"].Value;
                        Guid periodkpicategoryid = PeriodKPICategory.GetId(GroupID, id);
                        PeriodKPICategory periodKpidCategory = PeriodKPICategory.GetPeriodKPICategory(periodkpicategoryid);
                        if (tempKpid.ParentId == kpid.ParentId && periodKpidCategory.Weight == -1)
                        {
                            sumWeightOfSide += Convert.ToDecimal(weightstr);
                        }
                    }

                    if (remainderParentWeight < sumWeightOfSide)
                    {
                        KPICategory parentCty = KPICategory.GetKPICategory(kpid.ParentId);
                        ltscript.Text = "alert('[" + parentCty.FullName + HRResource.GetResource("]的所有未附父指标权重类型的父指标权重之和超过该类型的最大未分配权重：", "009036043125") + remainderParentWeight + "');";
                        return;
                    }
                }
                else if (periodKpid.Weight < sumWeight)
                {
                    ltscript.Text = "alert('[" + kpid.FullName + HRResource.GetResource("]的所有父指标权重之和超过该类型的权重：", "009036043126") + periodKpid.Weight + "');";
                    return;
                }
            }

            try
            {
                Hashtable kpiIdsInGroup = GetKPIIdsInGroup();
                foreach (XmlElement row in rows)
                {
                    XmlNodeList cells = row.ChildNodes;
                    //指标ID在属性tag中，ID在属性value中
                    Guid id = new Guid(cells[0].Attributes["tag"].Value);
                    if (!kpiIdsInGroup.Contains(id))
                    {
                        throw new ArgumentException("The indicator does not belong to the current group.");
                    }
                    string weightstr = cells[3].Attributes["text"].Value;
                    string atp = "";
                    PeriodKPI.Update(id, Convert.ToDecimal(weightstr), atp);
                }
            }
            catch (Exception error)
            {
                string msg = Server.UrlEncode(HRResource.GetResource("权重设置失败！", "009036042973"));
                string err = Server.UrlEncode(error.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + msg + "~" + err;
                Response.Redirect(url);
                return;
            }
            ltscript.Text = "alert('" + HRResource.GetResource(" 权重设置成功！", "009036043101") + "'); pageReturnValue=true; window.close();";

        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit; it routes lbSure's Click to
            // lbSureSave_Click, attaches the grid's GetDataSource handler and Page_Load, and sets
            // the button captions.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new EventHandler(this.lbSureSave_Click);
            dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion
    }
}
