/*
 * For the position named by the positionId query string, the page lists the competency items
 * attached to that position in a grid, with each item's level standards joined into one text
 * column. On the first request, Page_Load sets localized column headers and stores the position id
 * and name in view state. It then registers the AllStandard and Content fields as generated grid
 * attributes and binds the grid. The grid gets its rows from dgItemList_GetDataSource, wired to
 * its GetDataSource event, which calls GetDatasource. GetDatasource fills AllStandard through
 * GetStandard, one competency at a time. The three buttons only receive localized captions in this
 * code.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;


using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 员工对象的素质指标引入
    /// </summary>
    public class ObjectiveSelectSkill : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnRef;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCopy;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnClose;
        protected KDGrid dgItemList;

        /// <summary>
        /// 当前职位的Id
        /// </summary>
        protected Guid m_PositionID
        {
            // Reading this before it is set throws, because unboxing a missing view-state entry to
            // Guid fails. Page_Load sets it on the first request, before anything reads it.
            get { return (Guid)ViewState["PositionID"]; }
            set { ViewState["PositionID"] = value; }
        }
        /// <summary>
        /// 当前职位的名称
        /// 和positionID同时产生
        /// </summary>
        protected string PositionName
        {
            // Returns null until Page_Load stores the name. Keeping it in view state lets it
            // survive postbacks.
            get { return (string)ViewState["PositionName"]; }
            set { ViewState["PositionName"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ObjectiveSelectSkill));
            // Headers, ids and binding are set up only on the first request. Postbacks reuse the
            // values kept in view state.
            if (!IsPostBack)
            {
                // Column 0 keeps its markup header and columns 1 to 7 get localized text by index.
                // Reordering the grid columns in the markup would put these labels on the wrong
                // columns.
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("素质指标类型", "009036042936");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("素质指标编号", "009036042937");
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("素质指标内容", "009036042938");
                this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("素质指标级别", "009036042939");
                this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("级别说明", "009036042940");
                this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("级别备注", "009036042941");
                this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("重要性", "009036042003");

                // A missing or empty positionId stops the page with ArgumentNullException. A value
                // that is not a Guid makes the Guid constructor throw FormatException.
                if (Request.QueryString["positionId"] != null && Request.QueryString["positionId"] != string.Empty)
                {
                    m_PositionID = new Guid(Request.QueryString["positionId"]);
                }
                else
                {
                    throw new ArgumentNullException("positionId 参数不应该为空!");
                }
                this.PositionName = Position.GetPosition(m_PositionID).Name;
                // Exposes the AllStandard and Content fields under the names standard and content.
                // Both fields must exist in the table GetDatasource returns, and AllStandard is
                // added there.
                this.dgItemList.RegisteRequireGenerateAttribute("standard", "AllStandard");
                this.dgItemList.RegisteRequireGenerateAttribute("content", "Content");
                this.dgItemList.DataBind();
            }
        }
        /// <summary>
        /// 素质指标
        /// </summary>
        protected DataTable GetDatasource()
        {
            // Reads positionId through the Request indexer, which searches the query string, form,
            // cookies and server variables. The view-state property is not used here, so every
            // request that binds the grid needs the parameter.
            Guid positionId = new Guid(Request["positionId"]);
            DataTable listTable = PositionCompetency.List(positionId);
            // AllStandard is a new string column on the returned table, filled row by row below.
            // The listed table must carry a CompetencyID column.
            listTable.Columns.Add("AllStandard", typeof(string));
            for (int i = 0; i < listTable.Rows.Count; i++)
            {
                // CompetencyID is turned into text and parsed again, so a null or non-Guid value
                // throws here.
                Guid competcyID = new Guid(listTable.Rows[i]["CompetencyID"].ToString());
                listTable.Rows[i]["AllStandard"] = GetStandard(competcyID);
            }
            return listTable;
        }

        /// <summary>
        /// 查找评分标准
        /// </summary>
        /// <param name="competencyId">素质指标Id</param>
        /// <returns>素质指标对应的评分标准</returns>
        public String GetStandard(Guid competencyId)
        {
            ICollection arry = CompetencyStandard.List(competencyId);
            StringBuilder standard = new StringBuilder();
            // i counts the standards seen so far, so only the last one gets no separator. With
            // levels A, B and C the text is "A(a)", a blank line, "B(b)", a blank line, then
            // "C(c)". With no standards the result is an empty string.
            int i = 0, count = arry.Count;
            foreach (CompetencyStandard objCompetencyStandard in arry)
            {
                i++;
                if (i != count)
                    standard.Append(objCompetencyStandard.LevelName + "(" + objCompetencyStandard.LevelDescription + ")" +
            "\r" + "\n" + "\r" + "\n");
                else standard.Append(objCompetencyStandard.LevelName + "(" + objCompetencyStandard.LevelDescription + ")");
            }
            return standard.ToString();
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The sender is the grid raising the event. The table's ID column becomes the key
            // field, so it must be present in GetDatasource's result.
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            grid.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs 对象。</param>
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnRef.Text = HRResource.GetResource("引用素质指标", "009036042943");
            this.imgBtnCopy.Text = HRResource.GetResource("复制素质指标", "009036042944");
            this.imgBtnClose.Text = HRResource.GetResource("关闭", "009036039599");
        }
        #endregion


    }
}
