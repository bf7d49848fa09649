/*
 * Shows a read-only grid of appraisal performers for one gather period and solution, either as
 * individual people or as organizational units. Page_Load sets the exam type from the examtype
 * request value on every request, then on first load sets the column headers and binds the grid.
 * Binding raises GetDataSource, whose handler calls GetDatasource to pick a business-facade query
 * from the datatype value. Because _examType is not kept in ViewState, Page_Load must set it
 * before any binding reads it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    public class PerformerList : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected KDGrid dgItemList;

        #region 自定义变量
        private ExamTypeEnum _examType;
        #endregion

        #region 自定义方法
        #region 初始化列表
        /// <summary>
        /// 初始化列表
        /// </summary>
        private void InitialGrid()
        {
            // In Monomer mode, columns 1 to 3 are labelled for a person: name, position and owning
            // unit. In Performers mode the same columns are relabelled for an organizational unit:
            // name, full name and head. Column 0 keeps its markup header.
            if (this._examType != ExamTypeEnum.Performers)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009036040054");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039658");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("所属组织单元", "009036042953");
            }
            else
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040842");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元全称", "009036040860");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
            }
        }
        #endregion
        
        
        #endregion
        #region 事件定义
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PerformerList)); 
            string examType = Request["examtype"];

            // Only the exact value "1" selects Performers; a missing value or any other value
            // falls back to Monomer.
            if ("1" != examType)
            {
                this._examType = ExamTypeEnum.Monomer;
            }
            else
            {
                this._examType = ExamTypeEnum.Performers;
            }

            if (!IsPostBack)
            {
                this.InitialGrid();
                dgItemList.RegisteRequireGenerateAttribute("name", "PerformerName");
                dgItemList.DataBind();


            }
        }
        #endregion

        #region 业务处理
        protected DataTable GetDatasource()
        {
            // Both request values must be GUID strings; a missing or malformed one makes the Guid
            // constructor throw.
            Guid gatherPeriodID = new Guid(Request["gatherperiodid"]);
            Guid solutionId = new Guid(Request["solutionid"]);
            DataTable table = null;
            // datatype "refobject" lists performers from historical objectives and
            // "refresultscore" lists them from appraisal results; any other value leaves table
            // null.
            if ("refobject" == Request["datatype"])
            {
                table = HistoryObjective.GetObjectivePerformers(gatherPeriodID, solutionId, this._examType);
            }
            else if("refresultscore"== Request["datatype"])
            {
                table = AppraisalResultManage.GetAppraisalResultPerformers(gatherPeriodID, solutionId, this._examType);
            }
            // Falling back to an empty DataTable binds the grid to no rows instead of to null.
            if (table != null) return table;
            return new DataTable();
        }
        #endregion

        #region INIT control
        /// <summary>
        /// 设置列表的数据源。
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid kgt = (KDGrid)sender;
            kgt.DataSource = this.GetDatasource();
            // Rows are keyed by their ID column.
            kgt.DataKeyField = "ID";

        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
             
        #endregion
    }
}
