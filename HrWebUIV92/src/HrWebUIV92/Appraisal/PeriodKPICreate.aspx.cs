/*
 * Copies KPIs from a category into an appraisal group's period KPI category and keeps their
 * two-level parent/child structure. On the first request Page_Load reads PeriodID, categoryId and
 * groupId into view-state-backed properties, resolves the period KPI category id and binds the
 * grid; later postbacks read those properties back from view state. The grid marks level-1 rows
 * and adds per-row code, content, parent id and level attributes. lknSave_Click reads
 * comma-separated KPI ids together with '~'-separated codes, contents, parent ids and levels, all
 * aligned by index. It inserts parents before children, collects one message per item and shows a
 * summary popup.
 */
namespace HrWebUIV92.Appraisal
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Drawing;
    using System.EnterpriseServices;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class PeriodKPICreate : KDBasePage
    {
        private KPICategory _kpiCategory;
        protected Literal ltscript;
        protected KDGrid dgItemList;
        protected LinkButton lknSave;
        protected CheckBox cbxContinueAdd;
        protected ImageButton imgBtnSure;
        protected HtmlInputHidden hdCodes;
        protected HtmlInputHidden hdContents;
        protected HtmlInputHidden hdParentIDs;
        protected HtmlInputHidden hdKpiIDs;
        protected HtmlInputHidden hdLevels;
        protected TextBox txtComment;
        protected TextBox txtCode;
        protected TextBox txtWeight;
        protected TextBox txtName;

        /// <summary>
        /// Kept in view state so the id survives postbacks. The Guid is stored boxed and read back
        /// by parsing its string form, and Guid.Empty means not set. GroupID, PeriodID and
        /// PeriodKpiCategoryID work the same way.
        /// </summary>
        public System.Guid CategoryID
        {
            get
            {
                if (this.ViewState["CategoryID"] != null)
                {
                    return new Guid(this.ViewState["CategoryID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["CategoryID"] = value;
            }
        }

        /// <summary>
        /// Group against which every selected KPI is checked for an existing entry.
        /// </summary>
        public System.Guid GroupID
        {
            get
            {
                if (this.ViewState["GroupID"] != null)
                {
                    return new Guid(this.ViewState["GroupID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["GroupID"] = value;
            }
        }

        public System.Guid PeriodID
        {
            get
            {
                if (this.ViewState["PeriodID"] != null)
                {
                    return new Guid(this.ViewState["PeriodID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodID"] = value;
            }
        }

        /// <summary>
        /// Period KPI category that every inserted PeriodKPI is attached to. It is Guid.Empty when
        /// the group and category are not linked.
        /// </summary>
        public System.Guid PeriodKpiCategoryID
        {
            get
            {
                if (this.ViewState["PeriodKpiCategoryID"] != null)
                {
                    return new Guid(this.ViewState["PeriodKpiCategoryID"].ToString());
                }
                return System.Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodKpiCategoryID"] = value;
            }
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid) sender;
            grid.DataSource = this.GetDatasource();
            grid.DataKeyField = "ID";
        }

        /// <summary>
        /// Rows whose hplLevel text is '1' get the dot image and a light blue background, and every
        /// other row hides the image. Rows that lack either control are left alone.
        /// </summary>
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            System.Web.UI.WebControls.Image image = (System.Web.UI.WebControls.Image) e.Item.FindControl("img");
            HyperLink link = (HyperLink) e.Item.FindControl("hplLevel");
            if ((image != null) && (link != null))
            {
                if (link.Text == "1")
                {
                    image.ImageUrl = "../images/dot.gif";
                    e.Item.BackColor = Color.FromName("#DBFBFF");
                    return;
                }
                image.Visible = false;
            }
        }

        private void InitGrid()
        {
            // Column 0 keeps its markup header and column 6 is hidden.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("分解", "009036042008");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("指标编号", "009036041999");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标类型", "009036042303");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("指标内容", "009036042254");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("评价标准", "009036042996");
            this.dgItemList.Columns[6].Visible = false;
            // Each call maps a row attribute name to a data field; for example, parentID comes
            // from fparentid and level from flevel.
            this.dgItemList.RegisteRequireGenerateAttribute("code", "code");
            this.dgItemList.RegisteRequireGenerateAttribute("content", "content");
            this.dgItemList.RegisteRequireGenerateAttribute("parentID", "fparentid");
            this.dgItemList.RegisteRequireGenerateAttribute("level", "flevel");
        }

        private void InitializeComponent()
        {
            this.lknSave.Click += new EventHandler(this.lknSave_Click);
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void lknSave_Click(object sender, EventArgs e)
        {
            StringBuilder resultMessages = new StringBuilder();
            string summary = "";
            int successCount = 0;
            int failCount = 0;
            string kpiIdsValue = this.hdKpiIDs.Value;
            string contentsValue = this.hdContents.Value;
            string codesValue = this.hdCodes.Value;
            string parentIdsValue = this.hdParentIDs.Value;
            string levelsValue = this.hdLevels.Value;
            // kpiIds is split on commas and the other four values on '~'. Entry i of each array
            // must describe the same KPI, and a shorter array raises an index error that the catch
            // below reports.
            string[] kpiIds = kpiIdsValue.Split(new char[] { ',' });
            string[] codes = codesValue.Split(new char[] { '~' });
            string[] contents = contentsValue.Split(new char[] { '~' });
            string[] parentIds = parentIdsValue.Split(new char[] { '~' });
            string[] levels = levelsValue.Split(new char[] { '~' });
            string code = "";
            // These two lookups sit outside the try, so an exception from them is not turned into
            // the notice popup.
            string categoryCode = KPICategory.GetKPICategory(this.CategoryID).Code;
            Period period = Period.GetPeriod(this.PeriodID);
            try
            {
                int parentIndex;
                PeriodKPI parentKpi;
                int childIndex;
                DataTable parentKpiTable;
                PeriodKPI childKpi;
                string parentCode;
                // The first pass inserts only level-1 (parent) KPIs. That way a child selected
                // together with its parent finds the parent already in the group during the second
                // pass.
                for (parentIndex = 0; parentIndex < kpiIds.Length; parentIndex++)
                {
                    if (levels[parentIndex] == "1")
                    {
                        // A parent already in the group is reported and counted as a failure
                        // instead of being inserted twice.
                        if (PeriodKPI.IsExistGuideline(this.GroupID, new Guid(kpiIds[parentIndex])))
                        {
                            resultMessages.Append(string.Format(HRResource.GetResource("父指标“{0}”已经被引用，不能再次被引用！", "009036043109"), contents[parentIndex]) + "\n");
                            failCount++;
                        }
                        else
                        {
                            parentKpi = new PeriodKPI {
                                PeriodKPICategoryId = this.PeriodKpiCategoryID,
                                Flag = 0,
                                TargetId = new Guid(kpiIds[parentIndex])
                            };
                            // A parent code is the category code plus the KPI code: category 'A'
                            // and code '01' give 'A.01'. An empty ParentID and Level 1 mark the
                            // entry as top-level.
                            code = categoryCode + "." + codes[parentIndex];
                            parentKpi.Code = code;
                            parentKpi.ParentID = System.Guid.Empty;
                            parentKpi.Level = 1;
                            parentKpi.Insert(0);
                            resultMessages.Append(string.Format(HRResource.GetResource("父指标“{0}”被引用成功！", "009036043110"), contents[parentIndex]) + "\n");
                            successCount++;
                        }
                    }
                }
                // The second pass handles level-2 (child) KPIs. Level values other than 1 or 2 are
                // ignored by both passes.
                for (childIndex = 0; childIndex < kpiIds.Length; childIndex++)
                {
                    if (levels[childIndex] == "2")
                    {
                        // When the period's ObjectiveFormMode is 0, every child is refused,
                        // whatever its parent's state.
                        if (period.ObjectiveFormMode == 0)
                        {
                            resultMessages.Append(string.Format(HRResource.GetResource("固定评分表单不允许引用子指标，子指标“{0}”不能被引用！", "009036043111"), contents[childIndex]) + "\n");
                            failCount++;
                        }
                        else if (PeriodKPI.IsExistGuideline(this.GroupID, new Guid(kpiIds[childIndex])))
                        {
                            resultMessages.Append(string.Format(HRResource.GetResource("子指标“{0}”已经被引用，不能再次被引用！", "009036043112"), contents[childIndex]) + "\n");
                            failCount++;
                        }
                        else if (PeriodKPI.IsExistGuideline(this.GroupID, new Guid(parentIds[childIndex])))
                        {
                            // The child links to the group's existing period entry for its parent.
                            // ParentID is the ID of the first row that GetPeriodKPIByID returns,
                            // not the master KPI id.
                            parentKpiTable = PeriodKPI.GetPeriodKPIByID(this.GroupID, new Guid(parentIds[childIndex]));
                            childKpi = new PeriodKPI {
                                PeriodKPICategoryId = this.PeriodKpiCategoryID,
                                Flag = 0,
                                TargetId = new Guid(kpiIds[childIndex])
                            };
                            // The middle part of the code comes from the parent's master KPI:
                            // category 'A', parent code '01' and child code '02' give 'A.01.02'.
                            parentCode = KPI.GetKPIById(new Guid(parentIds[childIndex])).Code;
                            code = categoryCode + "." + parentCode + "." + codes[childIndex];
                            childKpi.Code = code;
                            childKpi.ParentID = new Guid(parentKpiTable.Rows[0]["ID"].ToString());
                            childKpi.Level = 2;
                            childKpi.Insert(0);
                            resultMessages.Append(string.Format(HRResource.GetResource("子指标“{0}”被引用成功！", "009036043113"), contents[childIndex]) + "\n");
                            successCount++;
                        }
                        else
                        {
                            // A child is refused when its parent was neither already in the group
                            // nor inserted in the first pass.
                            resultMessages.Append(string.Format(HRResource.GetResource("子指标“{0}”的父指标没有被引用，不能被引用！", "009036043114"), contents[childIndex]) + "\n");
                            failCount++;
                        }
                    }
                }
                // successCount is compared with the total number of ids, so items at another level
                // count as neither success nor failure. With 3 ids, 2 inserted and 1 at level 3,
                // the mixed message reports 2 succeeded and 0 failed.
                if (successCount == 0)
                {
                    summary = HRResource.GetResource("您选择的所有指标引用失败！", "009036043115");
                }
                else if (successCount == kpiIds.Length)
                {
                    summary = HRResource.GetResource("您选择的所有指标引用成功！", "009036043116");
                }
                else
                {
                    summary = string.Format(HRResource.GetResource("{0}条指标引用成功，{1}条指标引用失败！", "009036043117"), successCount, failCount);
                }
                // An empty hdKpiIDs splits into one empty entry that matches neither level.
                // resultMessages then stays empty, so there is no rebind, return value or popup.
                if (resultMessages.Length != 0)
                {
                    this.dgItemList.DataBind();
                    // The parent's return value is set to 'true' whenever any item was processed,
                    // whether it succeeded or failed. A new Guid key keeps this script block from
                    // clashing with other registrations.
                    this.ltscript.Text = "SetParentReturnValue('true');";
                    this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", summary, resultMessages.ToString()));
                }
            }
            catch (System.Exception exception)
            {
                // The catch only reports the error and does not undo inserts already made earlier
                // in this call.
                this.Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", "", HRResource.GetResource("引入绩效指标失败！", "009036043064"), exception.Message));
            }
        }

        /// <summary>
        /// Query values and derived ids are read only on the first request. Postbacks rely on the
        /// view-state properties instead.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(PeriodKPICreate));
            if (!base.IsPostBack)
            {
                if ((base.Request.QueryString["PeriodID"] != "") && ((base.Request.QueryString["categoryId"] != "") && (base.Request.QueryString["groupId"] != "")))
                {
                    this.PeriodID = new Guid(base.Request.QueryString["PeriodID"]);
                    Period.GetPeriod(this.PeriodID);
                    this.CategoryID = new Guid(base.Request.QueryString["categoryId"]);
                    this.GroupID = new Guid(base.Request.QueryString["groupId"]);
                    this.PeriodKpiCategoryID = PeriodKPICategory.GetId(this.GroupID, this.CategoryID);
                    // Empty means the group and category are not linked. The alert closes the
                    // window, but loading continues.
                    if (this.PeriodKpiCategoryID == System.Guid.Empty)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 未传入合适的参数！", "009036043108") + "');window.close();";
                    }
                    this._kpiCategory = KPICategory.GetKPICategory(this.CategoryID);
                }
                // A category with child categories shows no grid.
                if (KPICategory.IsExistChildCategory(this.CategoryID))
                {
                    this.dgItemList.Visible = false;
                }
                this.InitGrid();
                this.dgItemList.DataBind();
            }
        }

        protected DataTable GetDatasource()
        {
            return KPICategory.GetKPIList(this.CategoryID);
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the handlers, Load included, are attached
        /// before those events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
