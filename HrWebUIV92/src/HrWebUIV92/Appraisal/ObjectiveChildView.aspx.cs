/*
 * Shows a read-only view of an objective together with the child objectives of its level-1 parent.
 * The page reads the id query parameter and resolves the parent: the objective itself when it is
 * level 1, otherwise its ParentID. It stores the parent, the period and the solution's weight mode
 * in view state, and fills the header text boxes from the performer, creator, period and solution.
 * InitGrid then builds one shared set of bound columns for both grids from a configured
 * display-item table. The top grid binds a one-element list holding the parent and the lower grid
 * binds the parent's children; both ItemDataBound handlers format dates, multiline text and the
 * weight column according to the weight mode.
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

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class ObjectiveChildView : KDBasePage
    {
        protected TextBox txtPerformer;
        protected TextBox txtCreator;
        protected TextBox txtPerformerPosition;
        protected TextBox txtCreatorPosition;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected TextBox txtSolution;
        protected TextBox txtPeriod;
        protected KDGrid dgItemList;
        protected KDGrid dgChildObjective;

        #region Properity

        /// <summary>
        /// Returns Guid.Empty when nothing was stored; otherwise it parses the stored value's
        /// string form.
        /// </summary>
        public Guid ParentID
        {
            get
            {
                if (this.ViewState["ParentID"] != null)
                {
                    return new Guid(this.ViewState["ParentID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["ParentID"] = value;
            }
        }

        public Guid PeriodID
        {
            get
            {
                if (this.ViewState["PeriodID"] != null)
                {
                    return new Guid(this.ViewState["PeriodID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["PeriodID"] = value;
            }
        }

        /// <summary>
        /// Only the stored string "MaxScore" selects MaxScore; a missing value or any other value
        /// falls back to Weight. The setter stores the enum itself, whose ToString gives its member
        /// name, so a stored MaxScore reads back as MaxScore.
        /// </summary>
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            get
            {
                if (this.ViewState["ObjectiveWeightType"] != null
                    && this.ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                return ObjectiveWeightEnum.Weight;
            }
            set
            {
                this.ViewState["ObjectiveWeightType"] = value;
            }
        }
        #endregion

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveChildView));
            if (!IsPostBack)
            {
                //载入时完成初始化数据的初始化
                Guid objectiveId = Guid.Empty;
                // A missing or empty id throws an exception with a localized message; a malformed
                // value makes the Guid constructor throw.
                if (Request.QueryString["id"] != null && Request.QueryString["id"].Length != 0)
                {
                    objectiveId = new Guid(Request.QueryString["id"]);
                }
                else
                {
                    throw new Exception(HRResource.GetResource("目标ID不能为空！", "009036042570"));
                }
                Objective objective = Objective.GetObjective(objectiveId);
                // Level 1 marks a top-level objective, which is its own parent here; for any other
                // level the grids show the objective's parent and that parent's children.
                if (objective.Level == 1)
                {
                    this.ParentID = objectiveId;
                }
                else
                {
                    ParentID = objective.ParentID;
                }
                PeriodID = objective.PeriodID;
                Employee performer = objective.Performer;
                Employee creator = objective.Creator;
                this.txtPerformer.Text = performer.Name;
                this.txtPerformerPosition.Text = performer.PrimaryPosition.Name;
                this.txtCreator.Text = creator.Name;
                this.txtCreatorPosition.Text = creator.PrimaryPosition.Name;
                Period objectivePeriod = Period.GetPeriod(objective.PeriodID);
                this.txtSolution.Text = objectivePeriod.Solution.Name;
                this.txtSolution.ToolTip = objectivePeriod.Solution.Name;
                this.txtPeriod.Text = objectivePeriod.Name;
                this.txtPeriod.ToolTip = objectivePeriod.Name;
                // Must be set before InitGrid, which reads it to choose between the weight and
                // max-score columns, and before binding, where the weight format depends on it.
                ObjectiveWeightType = objectivePeriod.Solution.ObjectiveWeightType;

                // The index column is off by default; InitGrid turns it back on for the child grid
                // only when the template contains FSEQUENCE.
                this.dgItemList.DisplayIndexColumn = false;
                this.dgChildObjective.DisplayIndexColumn = false;

                this.dgItemList.ShowKDGridFooter = false;
                this.dgChildObjective.ShowKDGridFooter = false;

                // The columns must exist before DataBind, so InitGrid runs first.
                this.InitGrid();
                this.dgItemList.DataBind();
                this.dgChildObjective.DataBind();
            }
        }

        #endregion

        #region WebForm Designer generated code

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new DataGridItemEventHandler(dgItemList_ItemDataBound);
            this.dgChildObjective.ItemDataBound += new DataGridItemEventHandler(dgChildObjective_ItemDataBound);
            this.dgChildObjective.GetDataSource += new EventHandler(dgChildObjective_GetDataSource);

            this.btnCancel.Text = HRResource.GetResource("关闭", "009036039599");
        }

        private void InitGrid()
        {
            // Session["CurrentLanguage"] must be set or ToString throws; the lowercased code is
            // passed with a fixed Guid to fetch the display-item rows.
            string languageCode = this.Session["CurrentLanguage"].ToString().ToLower();
            DataTable dtTemplate = new DataTable();
            APConfigureItemObjective apItem = new APConfigureItemObjective();
            dtTemplate = apItem.GetDisplayItemInfoData(new Guid("9FE093D6-94A3-493A-8C95-64EFD9ADC607"), languageCode);
            // Each template row describes one column: FRefFieldName is the bound field,
            // FDefinedName the header and FElementWidth the width. Columns are added in row order.
            if (dtTemplate.Rows.Count > 0)
            {
                string itemType = "";
                string colHeader = "";
                string colWdith = "";
                foreach (DataRow dr in dtTemplate.Rows)
                {
                    itemType = dr["FRefFieldName"].ToString();
                    // FSEQUENCE adds no column; it only enables the child grid's index column.
                    if (itemType.ToUpper() == "FSEQUENCE")
                    {
                        this.dgChildObjective.DisplayIndexColumn = true;
                        continue;
                    }
                    // These two fields never get a column on this page.
                    if (itemType.ToUpper() == "FDECOMPOSE" || itemType.ToUpper() == "ESSENTIALITYNAME")
                    {
                        continue;
                    }
                    // Only one of the two weight columns is kept: MaxScore skips OBJECTIVEWEIGHT
                    // and Weight skips OBJECTIVEMAXSCORE. Whichever remains binds to the Weight
                    // property, so a MaxScore solution shows the OBJECTIVEMAXSCORE header over the
                    // Weight value.
                    if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore && itemType.ToUpper() == "OBJECTIVEWEIGHT")
                    {
                        continue;
                    }
                    if (ObjectiveWeightType == ObjectiveWeightEnum.Weight && itemType.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        continue;
                    }
                    colHeader = dr["FDefinedName"].ToString();
                    colWdith = dr["FElementWidth"].ToString();
                    BoundColumn boundCol = new BoundColumn();
                    boundCol.HeaderText = colHeader;

                    //字段"OBJECTIVEWEIGHT""OBJECTIVEMAXSCORE"
                    if (itemType.ToUpper() == "OBJECTIVEWEIGHT" || itemType.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        boundCol.DataField = "Weight";
                    }
                    else
                    {
                        boundCol.DataField = itemType;
                    }
                    // Content and comment columns get no fixed width. Every other column takes
                    // FElementWidth, which must be a string the Unit constructor can parse, such
                    // as "80px".
                    if (itemType.ToUpper() != "CONTENT" && itemType.ToUpper() != "COMMENT")
                    {
                        boundCol.HeaderStyle.Width = new Unit(colWdith);
                    }
                    // The same BoundColumn instance goes into both grids, so both get identical
                    // columns in the same order.
                    this.dgItemList.Columns.Add(boundCol);
                    this.dgChildObjective.Columns.Add(boundCol);
                }
            }
        }


        /// <summary>
        /// The loop starts at cell 1, so the first cell is never reformatted. Each cell is matched
        /// to the column at the same index, and that column's DataField decides the format.
        /// </summary>
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string value = "";
                for (int i = 1; i < e.Item.Cells.Count; i++)
                {
                    value = e.Item.Cells[i].Text;
                    BoundColumn column = (BoundColumn)dgItemList.Columns[i];
                    switch (column.DataField.ToUpper())
                    {
                        case "VALIDFROM":
                        case "VALIDTO":
                            e.Item.Cells[i].Text = Convert.ToDateTime(value).ToShortDateString();
                            break;
                        case "CONTENT":
                        case "COMMENT":
                            // The grid renders empty values as "&nbsp;", which is kept as is.
                            // Other text is HTML-encoded and newlines become <br>, so "a<b\nc"
                            // becomes "a&lt;b<br>c".
                            e.Item.Cells[i].Text = value == "&nbsp;" ? value : HttpUtility.HtmlEncode(value).Replace("\n", "<br>");
                            break;
                        // Weight is shown with two decimals. In Weight mode a percent sign
                        // follows, so 25 becomes "25.00%"; in MaxScore mode it becomes "25.00".
                        case "WEIGHT":
                            if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
                            {
                                e.Item.Cells[i].Text = decimal.Parse(value).ToString("0.00");
                            }
                            else
                            {
                                e.Item.Cells[i].Text = decimal.Parse(value).ToString("0.00") + "%";
                            }
                            break;
                    }
                }
            }
        }

        private void dgChildObjective_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string value = "";
                for (int i = 1; i < e.Item.Cells.Count; i++)
                {
                    value = e.Item.Cells[i].Text;
                    // Column definitions are read from dgItemList; InitGrid added the same columns
                    // to both grids in the same order, so index i names the same field in each.
                    BoundColumn column = (BoundColumn)dgItemList.Columns[i];
                    switch (column.DataField.ToUpper())
                    {
                        case "VALIDFROM":
                        case "VALIDTO":
                            e.Item.Cells[i].Text = Convert.ToDateTime(value).ToShortDateString();
                            break;
                        case "CONTENT":
                        case "COMMENT":
                            e.Item.Cells[i].Text = value == "&nbsp;" ? value : HttpUtility.HtmlEncode(value).Replace("\n", "<br>");
                            break;
                        case "WEIGHT":
                            if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
                            {
                                e.Item.Cells[i].Text = decimal.Parse(value).ToString("0.00");
                            }
                            else
                            {
                                e.Item.Cells[i].Text = decimal.Parse(value).ToString("0.00") + "%";
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the single parent objective in a list so the grid binds it as one row.
        /// </summary>
        private ArrayList GetDatasource()
        {
            ArrayList array = new ArrayList();
            Objective parent = Objective.GetObjective(this.ParentID);
            array.Add(parent);
            return array;

        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = this.GetDatasource();
            // Rows are keyed by the objective's ID property.
            dg.DataKeyField = "ID";
        }

        private ArrayList GetChildDatasource()
        {
            ArrayList array = new ArrayList();
            // Each returned DataRow is wrapped in an Objective built from that row, so both grids
            // bind the same type.
            DataTable dt = Objective.GetChildObjectiveList(this.ParentID);
            for (int i = 0; i < dt.Rows.Count; ++i)
            {
                array.Add(new Objective(dt.Rows[i]));
            }
            return array;
        }
        private void dgChildObjective_GetDataSource(object sender, EventArgs e)
        {
            KDGrid dg = (KDGrid)sender;
            dg.DataSource = this.GetChildDatasource();
            dg.DataKeyField = "ID";
        }
        #endregion
    }
}
