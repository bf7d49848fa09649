/*
 * Serves a page for setting the percentage weights of the KPI categories in one category group of
 * an appraisal period. On first load Bind_XGrid writes the group's period categories into the grid
 * as XML, one row per category. On submit the grid XML is parsed into _dt, and CheckSetValue walks
 * the category tree held in _dt to check that no level is given more than its share of 100.
 * SaveWeight then writes every row's weight through RunInTransaction. An unset weight is carried
 * as -1 throughout, and every helper after GetDataTableFromKDGridX reads _dt, so that table must
 * be filled before any check runs.
 */
namespace HrWebUIV92.Appraisal
{
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Business;
    using Kingdee.ERP.HRMS.BusinessFacade;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.HRMS.Web.Common;
    using Microsoft.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Xml;
    using Kingdee.ERP.HRMS.Xml;
    using System.Collections;

    public class PeriodKPICategoryUpdate : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected KDXGrid KDXGrid1;
        /// <summary>
        /// Set from the periodId query string value in Page_Load; new Guid throws if the value is
        /// not a well-formed GUID.
        /// </summary>
        protected System.Guid _periodId;
        /// <summary>
        /// Its text is emitted as page script; each handler puts an alert, and on success a close
        /// of the window, into it.
        /// </summary>
        protected Literal ltscript;
        protected LinkButton lbSure;

        /// <summary>
        /// Parsed again on every access from the groupid request value; a missing or empty value
        /// gives Guid.Empty, which Page_Load treats as an error, while a malformed value makes new
        /// Guid throw.
        /// </summary>
        protected Guid GroupID
        {
            get
            {
                if (Request["groupid"] != null && Request["groupid"].Length > 0)
                {
                    return new Guid(Request["groupid"]);
                }
                return Guid.Empty;
            }
        }
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(PeriodKPICategoryUpdate));
            // The ticks returned here are handed to LogEnd at the end of the method; the early
            // return for an empty group skips that call.
            int ticks = SystemManager.K3Log.LogStart(this);
            if (Request.QueryString["periodId"] != null && Request.QueryString["periodId"] != "")
            {
                this._periodId = new Guid(Request.QueryString["periodId"]);
            }
            else
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 周期periodId不能为空！ ", "009036042809") + "');window.close();";
            }
            // An empty group ID leaves only the alert-and-close script and stops before the grid
            // is bound.
            if (GroupID == Guid.Empty)
            {
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("分组ID不能为空！", "009036043102") + "');window.close();";
                return;
            }

            // Literal text is kept in view state, so it is cleared here so that an alert from an
            // earlier request is not replayed on this one.
            ltscript.Text = "";

            // Captions and rows are set only on the first load; on postback the click handlers
            // read KDXGrid1.DataXml as the browser sent it back, and rebinding here would replace
            // those edits with the stored weights.
            if (!this.IsPostBack)
            {
                KDXGrid1.Headers[0].Columns[0].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("绩效指标类型","009036042248");
                KDXGrid1.Headers[0].Columns[1].Caption = Kingdee.ERP.HRMS.Common.HRResource.GetResource("权重（%）","009036043095");
                Bind_XGrid();
            }

            SystemManager.K3Log.LogEnd(ticks, 0);
        }


        private void Bind_XGrid()
        {

            // Row template for KDXGrid1; the @@rows placeholder is swapped for the built rows near
            // the end of the method.
            string xml = @"<DATA>
				<ROWGROUP>
					@@rows
   				</ROWGROUP>
				<FUNCGROUP>		
				</FUNCGROUP>
			</DATA>
			";

            // Each listed item is reloaded by its ID, and its KPICategory is loaded to supply the
            // name, level and parent.
            ArrayList pk = PeriodKPICategory.ListInGroup(GroupID);
            StringBuilder groupsBuilder = new StringBuilder();
            for (int i = 0; i < pk.Count; i++)
            {
                PeriodKPICategory pec = PeriodKPICategory.GetPeriodKPICategory(((PeriodKPICategory)pk[i]).ID);
                KPICategory kpo = KPICategory.GetKPICategory(pec.KPICategoryID);
                // The name is indented by level so that the grid reads as a tree;
                // GetDataTableFromKDGridX keeps the indented text as Name, which is why
                // CheckSetValue trims it.
                string kpoName = GetBlank(kpo.Level) + kpo.Name;
                // The first cell carries the period category ID as value, which SaveWeight and the
                // leaf checks use, and a tag such as "kpiId|parentId|2" that
                // GetDataTableFromKDGridX splits back into KPICategoryID, ParentKPICategoryID and
                // Level.
                groupsBuilder.Append("<ROW>" +
                            "<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(kpoName) + "' " +
                            "value='" + pec.ID.ToString() + "' " +
                            "tag='" + kpo.ID.ToString() + "|" + kpo.ParentId.ToString() + "|" + kpo.Level.ToString() + "'>" +
                            "</CELL>");
                string strWeight = "";
                decimal weight = pec.Weight;
                // A stored weight of -1 means unset and is shown as an empty cell;
                // GetDataTableFromKDGridX and SaveWeight map an empty cell back to -1.
                if (weight == -1)
                {
                    strWeight = "";
                }
                else
                {
                    strWeight = weight.ToString();
                }

                groupsBuilder.Append("<CELL text='" + Kingdee.ERP.HRMS.Xml.XmlUtils.ConvertXmlTag(strWeight) + "' " +
                    "value='" + "" + "' " +
                    "tag='" + "" + "'>" +
                       "</CELL>");
                groupsBuilder.Append("</ROW>");
            }

            // The finished XML becomes the grid's data, and the submit handlers later parse it
            // with the same ROW and CELL layout.
            xml = xml.Replace("@@rows", groupsBuilder.ToString());
            KDXGrid1.DataXml = xml;

        }

        /// <summary>
        /// Returns four spaces for each level below the first: level 3 gives 8 spaces, and level 1
        /// or any lower value gives an empty string.
        /// </summary>
        private string GetBlank(int level)
        {
            int iLen = level - 1;
            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < iLen; i++)
            {
                strB.Append("    ");
            }
            return strB.ToString();
        }

        /// <summary>
        /// Per-request working table of category rows built from the grid XML; all columns hold
        /// strings, with Weight set to "-1" when the cell was blank.
        /// </summary>
        private DataTable _dt;

        /// <summary>
        /// 设定目标类型权重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSureNew_Click(object sender, EventArgs e)
        {
            // 保存数据到公用的临时表中
            GetDataTableFromKDGridX(out _dt);
            // 检查输入的权重是否合法
            if (!CheckSetValue())
            {
                return;
            }
            // 处理设定数据
            try
            {
                // SaveWeight runs as a delegate through RunInTransaction and reads the grid XML
                // itself rather than _dt.
                RunInTransaction runner = new RunInTransaction();
                RunInTransactionDelegate de = new RunInTransactionDelegate(SaveWeight);
                runner.Run(de);
            }
            catch (Exception ex)
            {
                // Any exception from the save leads to the error page, with the localized message
                // and the exception message each URL-encoded and joined by "~".
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("权重设置失败！", "009036042973"));
                string strSysMsg = Server.UrlEncode(ex.Message);
                string sRedictUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strSysMsg;
                Response.Redirect(sRedictUrl);
                return;
            }
            // pageReturnValue is set to true before the window closes, once every row has been
            // saved.
            ltscript.Text = "alert('" + HRResource.GetResource(" 权重设置成功！ ", "009036043101") + "');pageReturnValue=true;window.close();";


        }
        /// <summary>
        /// 检查输入的权重是否合法
        /// </summary>
        /// <returns>成功返回true,否则返回false</returns>
        private bool CheckSetValue()
        {
            // 取得整个类型组剩余的权重
            decimal remainWeightInGroup = GetRemainWeightInGroup();
            // Checks the top level first, for example top-level weights of 40 and 70 leave 100 -
            // 110 = -10, which is rejected here.
            if (remainWeightInGroup < 0)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("类型权重的总和不能超过100%！", "009036043103") + "');";
                return false;
            }

            //如果各类型设定值已经大于等于可以设置的最大权重，则不能再设置该类型的子类型
            decimal irWeightAvailable;
            decimal irWeightSumHasSetOfChildCategory;
            // For every row, the weights already given to its direct children must fit within the
            // weight that row may take, as worked out by GetRemainWeightOfCategory.
            foreach (DataRow dr in _dt.Rows)
            {
                irWeightAvailable = GetRemainWeightOfCategory(dr);
                irWeightSumHasSetOfChildCategory = GetWeightHasSetOfChildCategory(dr);
                // For example a category set to 30 whose children are set to 20 and 15 has 35 > 30
                // and is rejected.
                if (irWeightSumHasSetOfChildCategory > irWeightAvailable)
                {
                    string name = dr["Name"].ToString().Trim();
                    string strInfo = HRResource.GetResource("\"{0}\"下设定的权重之和{1}已大于它可以设置的最大权重{2}！", "009036043104");
                    // The name is JavaScript-encoded because the message is placed inside a
                    // single-quoted alert string; both sums are rounded to two places.
                    strInfo = string.Format(strInfo, HttpUtility.JavaScriptStringEncode(name), Convert.ToString(Math.Round(irWeightSumHasSetOfChildCategory, 2)), Convert.ToString(Math.Round(irWeightAvailable, 2)));
                    ltscript.Text = "alert('" + strInfo + "');";
                    return false;
                }
            }

            // 保证子类型的指标权重之和等于或小于类型权重
            if (!CheckLeafCategory())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查叶节点指标类型的权重设置是否合法
        /// </summary>
        /// <returns>如果合法，则返回true,否则返回false</returns>
        private bool CheckLeafCategory()
        {
            // 记录所有的叶节点类型
            foreach (DataRow dr in _dt.Rows)
            {
                // A leaf here means that no row of this group has this row as its parent, judged
                // only from _dt.
                if (IsLeafCategory(dr))
                {
                    // 如果设定值为-1，则检查其父节点是否拥有实际值
                    if (dr["Weight"].ToString() == "-1")
                    {
                        DataRow drParent;
                        // Finds the nearest ancestor with a set weight; when no ancestor has one,
                        // the leaf is skipped.
                        decimal parentWeight = GetParentWeightSet(dr, out drParent);
                        if (parentWeight == -1)
                        {
                            continue;
                        }
                        // 则其父结点的实际权重必须大于等于叶节点的相关权重的和

                        // 如果没有设置权重,检查实际的权重和他的父类型的设定值
                        decimal sumOfChild = GetSubKPIWeightCount(drParent);
                        // Compares the ancestor's set weight with the weights of all leaves below
                        // it, where an unset leaf counts as the sum of its objectives; for example
                        // an ancestor at 50 with leaves of 30 and 25 fails with 55.
                        if (sumOfChild > parentWeight)
                        {
                            PeriodKPICategory periodCategory = PeriodKPICategory.GetPeriodKPICategory(new Guid(drParent["ID"].ToString()));

                            string strInfo = string.Format(HRResource.GetResource("\"{0}\"的权重{1}小于它的子类型的实际权重之和{2}！", "009036043106"), HttpUtility.JavaScriptStringEncode(periodCategory.KPICategory.Name), parentWeight.ToString(), Convert.ToString(Math.Round(sumOfChild, 2)));
                            ltscript.Text = "alert('" + strInfo + "');";
                            return false;
                        }
                    }
                    else
                    {
                        // 检查类型的权重是否大于等于该类型拥有的目标实际权重的和
                        PeriodKPICategory objective = new PeriodKPICategory();
                        // The row's ID, which is the period category ID, is passed with Guid.Empty
                        // to get the weight of the objectives already in this category; a leaf set
                        // below that sum is rejected.
                        decimal sumObjectivesWeight = objective.GetWeightOfObjectiveInCategory(new Guid(dr["ID"].ToString()), Guid.Empty);
                        decimal weight = decimal.Parse(dr["Weight"].ToString());
                        if (weight < sumObjectivesWeight)
                        {
                            PeriodKPICategory periodCategory = PeriodKPICategory.GetPeriodKPICategory(new Guid(dr["ID"].ToString()));

                            string strInfo = string.Format(HRResource.GetResource("\"{0}\"的权重{1}小于该类型下已有目标的权重之和{2}！", "009036043105"), HttpUtility.JavaScriptStringEncode(periodCategory.KPICategory.Name), weight.ToString(), Convert.ToString(Math.Round(sumObjectivesWeight, 2)));
                            ltscript.Text = "alert('" + strInfo + "');";
                            return false;
                        }
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// 取得某个类型下所有子类型的实际权重之和（包括间接子类型的权重）
        /// </summary>
        /// <param name="parentCategoryRow"></param>
        /// <returns></returns>
        private decimal GetSubKPIWeightCount(DataRow parentCategoryRow)
        {
            // Adds up weights down to the leaves only, so the set weight of an inner child is
            // never used: a parent whose children are a leaf at 10 and an inner node with leaves
            // at 5 and 7 gives 22.
            decimal sumWeight = 0;
            decimal increment;

            // 取得它的所有子类型
            DataRow[] childRows = GetChildRows(parentCategoryRow["KPICategoryID"].ToString());
            foreach (DataRow childRow in childRows)
            {
                // 如果不是叶节点
                if (!IsLeafCategory(childRow))
                {
                    // 取得该类型下面所有叶节点的权重之和
                    // 取得它的所有子类型，递归
                    increment = GetSubKPIWeightCount(childRow);
                }
                else
                {
                    increment = GetLeafCategoryWeight(childRow);
                }
                sumWeight += increment;
            }
            return sumWeight;
        }

        /// <summary>
        /// A set weight is parsed and returned as it stands; an unset leaf counts as the weight of
        /// the objectives in its period category.
        /// </summary>
        private decimal GetLeafCategoryWeight(DataRow categoryRow)
        {
            if (categoryRow["Weight"].ToString() != "-1")
            {
                return decimal.Parse(categoryRow["Weight"].ToString());
            }

            // 如果没有设置权重,则取该类型下目标的权重之和
            string kpiCategoryID = categoryRow["ID"].ToString();
            decimal weightOfObjectives = (new PeriodKPICategory()).GetWeightOfObjectiveInCategory(new Guid(kpiCategoryID), Guid.Empty);
            return weightOfObjectives;
        }

        /// <summary>
        /// 判断是否是叶节点kpi类型
        /// </summary>
        /// <param name="categoryRow">kpi类型行</param>
        /// <returns>叶节点kpi类型返回true，否则返回false</returns>
        private bool IsLeafCategory(DataRow categoryRow)
        {
            // Only the first level of children is looked up, and any match makes the row a
            // non-leaf.
            DataRow[] childRows = GetChildRows(categoryRow["KPICategoryID"].ToString());
            if (childRows.Length > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获得所有一级子类型
        /// </summary>
        /// <param name="parentKPICategoryID">父类型ID</param>
        /// <returns>一级子类型集合</returns>
        private DataRow[] GetChildRows(string parentKPICategoryID)
        {
            // The ID is placed between quotes in a DataTable.Select expression, so a value
            // containing a quote would break the filter.
            string filter = "ParentKPICategoryID = '" + parentKPICategoryID + "'";
            DataRow[] childRows = _dt.Select(filter);
            return childRows;
        }

        /// <summary>
        /// 获取输入的权重值
        /// </summary>
        /// <param name="ctyId">kpicategoryid</param>
        /// <returns>如果输入了为权重值,则返回,否则返回-1</returns>
        private decimal GetCategoryWeightSetValue(string ctyId)
        {
            // Returns the parsed weight of the first row with this KPICategoryID, or -1 when there
            // is no such row or its weight is empty.
            DataRow[] drs = _dt.Select("KPICategoryID='" + ctyId + "'");
            if (drs.Length > 0)
            {
                if (drs[0]["Weight"] != null && drs[0]["Weight"].ToString().Length > 0)
                {
                    return decimal.Parse(drs[0]["Weight"].ToString());
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 取得一个类型剩余的可设定权重
        /// </summary>
        /// <param name="categoryRow">一个类型</param>
        /// <returns>剩余的权重</returns>
        private decimal GetRemainWeightOfCategory(DataRow categoryRow)
        {
            // 如果已经给类型设置权重，返回设定的权重
            string weightValue = categoryRow["Weight"].ToString().Trim();
            // A set weight is the whole answer; the recursion below runs only for rows whose
            // weight is "-1".
            if (weightValue != "-1")
            {
                return Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(weightValue);

            }
            else
            {
                //　如果他自己没有设定权重
                DataRow parentDataRow;
                // With an ancestor weight found, the result is that weight less the set weights of
                // the other rows whose parent is the found row: a parent at 60 with other children
                // at 20 and 10 leaves 30.
                decimal weight = GetParentWeightSet(categoryRow, out parentDataRow);
                if (weight != -1)
                {
                    // 如果他的父节点设定了权重，则它的可设置值为
                    // = 父节点可设置的权重-其兄弟节点设定的权重和
                    return GetRemainWeightWhenParentCategoryHasWeightSet(categoryRow, parentDataRow);
                }
                else
                {
                    // 如果他的父节点也没有设置权重,则需要递归继续查找，
                    parentDataRow = _dt.NewRow();
                    // With no set ancestor, the direct parent is looked up by KPICategoryID and
                    // stands in as the limit, using a detached row from _dt.NewRow.
                    string parentKpiCategoryId = categoryRow["ParentKPICategoryID"].ToString();
                    DataRow ParentOfParentRow = GetRow(parentKpiCategoryId);
                    // A top-level row has no parent row, so the limit becomes the empty-GUID root
                    // with weight 100, and the other top-level rows are subtracted from it.
                    if (ParentOfParentRow == null)
                    {
                        // 取顶层设定值
                        parentDataRow["KPICategoryID"] = "00000000-0000-0000-0000-000000000000";
                        parentDataRow["Weight"] = "100";
                    }
                    else
                    {
                        parentDataRow["KPICategoryID"] = ParentOfParentRow["KPICategoryID"];
                        // The parent's own remaining weight is worked out by the same method, one
                        // level further up, and written into the detached row as the limit.
                        parentDataRow["Weight"] = GetRemainWeightOfCategory(ParentOfParentRow);
                    }
                    return GetRemainWeightWhenParentCategoryHasWeightSet(categoryRow, parentDataRow);
                }
            }
        }

        /// <summary>
        /// 取得整个类型组剩余的权重
        /// </summary>
        /// <returns>100减去所有一级类型已设定的权重和</returns>
        private decimal GetRemainWeightInGroup()
        {
            decimal weightSum = 0;
            // 算出所有的一级Category的已设定权重
            string strFilter = "ParentKPICategoryID = '00000000-0000-0000-0000-000000000000'";
            // Top-level rows are the ones whose parent is the all-zero GUID, matching what
            // Bind_XGrid wrote into the tag for a category without a parent.
            DataRow[] drTopes = _dt.Select(strFilter);
            foreach (DataRow drTop in drTopes)
            {
                weightSum += GetWeightHasSetOfOneCategory(drTop);
            }
            return 100 - weightSum;
        }

        /// <summary>
        /// Sums the weight already given to each direct child, where an unset child counts as what
        /// its own descendants hold.
        /// </summary>
        private decimal GetWeightHasSetOfChildCategory(DataRow categoryRow)
        {
            decimal result = 0;
            string kpiCategoryId = categoryRow["KPICategoryID"].ToString();
            string strFilter = "ParentKPICategoryID = '" + kpiCategoryId + "'";
            DataRow[] drChildes = _dt.Select(strFilter);
            foreach (DataRow dr in drChildes)
            {
                result += GetWeightHasSetOfOneCategory(dr);
            }
            return result;
        }

        /// <summary>
        /// 计算设置了父类型权重时，子类型可设置的最大权重
        /// </summary>
        /// <param name="categoryRow">子类型</param>
        /// <param name="parentCategoryRow">父类型</param>
        /// <returns>给定父类型的情况下，子类型可设置的最大权重</returns>
        private decimal GetRemainWeightWhenParentCategoryHasWeightSet(DataRow categoryRow, DataRow parentCategoryRow)
        {
            decimal weightOfSiblings = 0;
            string parentCategoryKpiCategoryId = parentCategoryRow["KPICategoryID"].ToString();
            string strKpiCategoryId = categoryRow["KPICategoryID"].ToString();
            decimal parentCategoryWeightSet = Convert.ToDecimal(parentCategoryRow["Weight"]);

            // 算出所有兄弟节点的权重,它所有的兄弟节点是所有父节点相同的节点
            // 加上自身的权重，等于父节点的权重
            string strFilter = @"ParentKPICategoryID = '" + parentCategoryKpiCategoryId + @"' and KPICategoryID <> '" + strKpiCategoryId + "'";
            // Siblings are all rows under the given parent except this row, and each counts with
            // its set weight or, when unset, with its children's sum.
            DataRow[] drSiblings = _dt.Select(strFilter);
            foreach (DataRow drSibling in drSiblings)
            {
                weightOfSiblings += GetWeightHasSetOfOneCategory(drSibling);
            }
            decimal ir = parentCategoryWeightSet - weightOfSiblings;
            return ir;
        }



        /// <summary>
        /// 判断两个节点是否是祖孙节点
        /// </summary>
        /// <param name="row"></param>
        /// <param name="parentRow"></param>
        /// <returns></returns>
        private bool IsChildNode(DataRow row, DataRow parentRow)
        {
            // Walks up the parent chain and returns true when parentRow is found at any depth
            // above row.
            string srcParentID = row["ParentKPICategoryID"].ToString();
            string parentId = parentRow["KPICategoryID"].ToString();
            // The IDs are compared without regard to case, unlike the DataTable filters used
            // elsewhere.
            if (srcParentID.ToLower() == parentId.ToLower())
            {
                return true;
            }
            // The walk stops with false at the all-zero root or an empty parent ID.
            if (srcParentID == "00000000-0000-0000-0000-000000000000" || srcParentID.Trim().Length < 1)
            {
                return false;
            }
            DataRow drParent = GetRow(srcParentID);
            return IsChildNode(drParent, parentRow);
        }
        /// <summary>
        /// 依据kpicategoryid获得对应的类型行
        /// </summary>
        /// <param name="kpiCategoryId">kpicategoryid</param>
        /// <returns>类型行</returns>
        private DataRow GetRow(string kpiCategoryId)
        {
            // Returns the first row with this KPICategoryID, or null when the table has none.
            string filter = "KPICategoryID = '{0}'";
            filter = string.Format(filter, kpiCategoryId);
            DataRow[] drs = _dt.Select(filter);
            if (drs.Length > 0)
            {
                return drs[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 算出某一类型已设定的权重，未设定时为其子节点类型的权重和
        /// </summary>
        /// <param name="categoryRow">一个类型</param>
        /// <returns>该类型已设定的权重</returns>
        private decimal GetWeightHasSetOfOneCategory(DataRow categoryRow)
        {
            decimal sumWeight = 0;
            // A set weight is returned directly; "-1" falls through to the recursive sum over
            // children, and an unset row without children counts as 0.
            decimal categoryWeight = Convert.ToDecimal(categoryRow["Weight"]);
            if (categoryWeight != -1)
            {
                return categoryWeight;
            }
            string kpiCategoryId = categoryRow["KPICategoryID"].ToString();
            string strFilter = "ParentKPICategoryID = '" + kpiCategoryId + "'";
            DataRow[] childrenDr = _dt.Select(strFilter);
            foreach (DataRow drChild in childrenDr)
            {
                sumWeight += GetWeightHasSetOfOneCategory(drChild);
            }
            return sumWeight;
        }

        /// <summary>
        /// 取得父节点类型设定的权重
        /// </summary>
        /// <param name="categoryRow">子节点类型</param>
        /// <returns>父节点类型权重,如果父节点权重没有设置,则返回-1</returns>
        private decimal GetParentWeightSet(DataRow categoryRow, out DataRow findParentCategoryRow)
        {
            // The out row starts as a detached blank row, so callers always get a row even when
            // the method returns -1.
            findParentCategoryRow = _dt.NewRow();
            string parentKpiCategory = categoryRow["ParentKPICategoryID"].ToString();
            string strFilter = "KPICategoryID='" + parentKpiCategory + "'";
            DataRow[] drParentes = _dt.Select(strFilter);
            if (drParentes.Length > 0)
            {
                DataRow drResult = drParentes[0];
                // 判断父节点设定的权重
                string weightSet = drResult["Weight"].ToString().Trim();
                // The first ancestor with a set weight ends the climb; an unset one passes the
                // search on to its own parent.
                if (weightSet != "-1")
                {
                    findParentCategoryRow = drResult;
                    return Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(weightSet);
                }
                else
                {
                    return GetParentWeightSet(drResult, out findParentCategoryRow);
                }
            }
            else
            {
                // Reached when the parent ID matches no row, such as the root above a top-level
                // category, meaning no ancestor has a weight.
                return -1;
            }
        }

        /// <summary>
        /// 将kdgridx控件中的数据转换到dt
        /// </summary>
        /// <param name="dt">dt</param>
        private void GetDataTableFromKDGridX(out DataTable dt)
        {
            // Every column is a string, so the helpers compare weights with "-1" as text and parse
            // them with decimal.Parse or Convert.ToDecimal.
            dt = new DataTable("data");
            DataColumn ctyId = new DataColumn("ID", typeof(string));
            DataColumn ctyName = new DataColumn("Name", typeof(string));
            DataColumn ctyPeriodCategoryID = new DataColumn("KPICategoryID", typeof(string));
            DataColumn parentctyPeriodCategoryId = new DataColumn("ParentKPICategoryID", typeof(string));
            DataColumn weight = new DataColumn("Weight", typeof(string));
            DataColumn level = new DataColumn("Level", typeof(string));

            dt.Columns.Add(ctyId);
            dt.Columns.Add(ctyName);
            dt.Columns.Add(ctyPeriodCategoryID);
            dt.Columns.Add(parentctyPeriodCategoryId);
            dt.Columns.Add(weight);
            dt.Columns.Add(level);

            // The grid's current XML is read after the postback, so the table reflects the weights
            // as the user entered them.
            string xmlData = KDXGrid1.DataXml;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlData);
            XmlNodeList rowNodes = xml.GetElementsByTagName("ROW");
            foreach (XmlElement rowNode in rowNodes)
            {
                XmlNodeList cellNodes = rowNode.ChildNodes;
                string rowID = cellNodes[0].Attributes["value"].Value;
                string categoryName = cellNodes[0].Attributes["text"].Value;
                string trueData = cellNodes[0].Attributes["tag"].Value;
                string strWeight = cellNodes[1].Attributes["text"].Value;
                // A blank or whitespace-only weight is stored as "-1", the same unset marker that
                // the database uses.
                if (strWeight.Trim().Length < 1)
                {
                    strWeight = "-1";
                }

                // The tag written by Bind_XGrid splits into three parts: KPICategoryID, parent ID
                // and level.
                string[] recs = trueData.Split('|');
                string categoryCategoryId = recs[0];
                string parentCategotyCategoryId = recs[1];
                string categroyLevel = recs[2];

                DataRow drNew = dt.NewRow();
                drNew["ID"] = rowID;
                drNew["Name"] = categoryName;
                drNew["Weight"] = strWeight;
                drNew["KPICategoryID"] = categoryCategoryId;
                drNew["ParentKPICategoryID"] = parentCategotyCategoryId;
                drNew["Level"] = categroyLevel;

                dt.Rows.Add(drNew);
            }
        }

        /// <summary>
        /// Sums the weights of leaf categories, judged by KPICategory.IsExistChildCategory rather
        /// than by _dt, and refuses to save when every leaf is set and the total is under 100.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            decimal value = 0;
            bool valueEmpty = false;
            Guid periodCategoryID = Guid.Empty;
            string xmlData = KDXGrid1.DataXml;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlData);
            Guid kpiCategoryID;
            XmlNodeList rowNodes = xml.GetElementsByTagName("ROW");
            foreach (XmlElement rowNode in rowNodes)
            {
                XmlNodeList cellNodes = rowNode.ChildNodes;
                periodCategoryID = new Guid(cellNodes[0].Attributes["value"].Value);
                PeriodKPICategory pc = PeriodKPICategory.GetPeriodKPICategory(periodCategoryID);
                kpiCategoryID = pc.KPICategory.ID;
                string strWeight = cellNodes[1].Attributes["text"].Value;
                // Only leaf weights are added; an empty leaf counts as 0 and sets valueEmpty.
                if (!KPICategory.IsExistChildCategory(kpiCategoryID))
                {
                    if (strWeight == "")
                    {
                        strWeight = "0";
                        valueEmpty = true;
                    }
                    decimal cellValue = Convert.ToDecimal(strWeight);
                    value = value + cellValue;
                }

            }

            // For example leaves of 30 and 50 with none blank give 80 and are refused, while the
            // same weights with one blank leaf pass.
            if (!valueEmpty && value < 100)
            {
                ltscript.Text = "showErrorMsg('" + HRResource.GetResource("所有叶结点指标类型的权重和小于100%，并且没有未设权重的叶结点指标类型！提示建议：引入新的类型或修改权重值以使权重总和为100%。", "009036043099") + "');";
                return;
            }

            try
            {

                RunInTransaction runner = new RunInTransaction();
                RunInTransactionDelegate de = new RunInTransactionDelegate(SaveWeight);
                // 保存数据库
                runner.Run(de);
            }
            catch (Exception ex)
            {
                //跳转至错误页面
                string strErrMsg = Server.UrlEncode(HRResource.GetResource("权重设置失败！", "009036042973"));
                string strSysMsg = Server.UrlEncode(ex.Message);
                string sRedictUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strSysMsg;
                Response.Redirect(sRedictUrl);
                return;
            }
            ltscript.Text = "alert('" + HRResource.GetResource(" 权重设置成功！ ", "009036043101") + "');pageReturnValue=true;window.close();";
        }

        /// <summary>
        /// Writes the weight of every grid row by its period category ID, with a blank cell stored
        /// as -1.
        /// </summary>
        private void SaveWeight()
        {
            Guid periodCategoryID = Guid.Empty;
            string xmlData = KDXGrid1.DataXml;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlData);
            XmlNodeList rowNodes = xml.GetElementsByTagName("ROW");
            foreach (XmlElement rowNode in rowNodes)
            {
                XmlNodeList cellNodes = rowNode.ChildNodes;
                periodCategoryID = new Guid(cellNodes[0].Attributes["value"].Value);
                string strWeight = cellNodes[1].Attributes["text"].Value;
                if (strWeight == "")
                {
                    strWeight = "-1";
                }
                decimal curValue = Convert.ToDecimal(strWeight);

                PeriodKPICategory.Update(periodCategoryID, curValue);
            }
            // 将状态置成已设定
            PeriodKPICategory pc = PeriodKPICategory.GetPeriodKPICategory(periodCategoryID);
            // The group is taken from the last row written, since every row was listed from the
            // same group, and that group is marked as having its weights set.
            Guid groupID = pc.GroupID;
            PeriodKPICategoryGroup pg = PeriodKPICategoryGroup.GetPeriodKPICategoryGroup(groupID);
            pg.SetWeightFlag = true;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The submit button is wired to lbSureNew_Click and Load to Page_Load before base.OnInit
        /// runs, and the button captions are localized here.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // 已有事件处理程序。
            //
            lbSure.Click += new System.EventHandler(this.lbSureNew_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            //设置页面显示的资源
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            //
            // 必须的设计器支持。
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

        }
        #endregion

    }
}
