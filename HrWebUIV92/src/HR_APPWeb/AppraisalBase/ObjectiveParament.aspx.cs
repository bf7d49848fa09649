/*
 * Builds a grid that lists the configured objective items of the scheme named by the schemeId
 * query value. On the first request Page_Load calls Init_Spread, which lays out the grid, defines
 * its nine columns through parallel pipe-separated strings and binds the table from GetDataTable.
 * Postbacks skip this and keep what the grid already holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HR_APPWeb.AppraisalBase
{
    public class ObjectiveParament : Kingdee.HR.Base.KDBasePage
    {
        protected KDSpread KDSpread1;
        protected Label MessInfo;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveParament));
            if (!IsPostBack)
            {
                Init_Spread();
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Page_Load is wired up here, before the Load phase, which is the only reason it runs at
        /// all.
        /// </summary>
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
            this.ID = "ObjectiveParament";
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// 初始化spread界面
        /// </summary>
        private void Init_Spread()
        {
                        KDSpread1.ExtentX = 0;
            KDSpread1.ExtentY = 0;
			KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = false; //设置初始支持列头排序
            KDSpread1.ShowColHeaders = true; //显示列头
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";

            // The four strings below are parallel: segment n of each describes the same column, so
            // all four must keep nine segments in the same order.
            string HeaderText = "";//KDSpread 列头信息
            string FieldText = "";//KDSpread 字段ID信息
            string CellTypes = "";//KDSpread 列头单元格数据类型
            string ColsWidth = "";//隐藏列和列宽度


            HeaderText = "FID|FItemTypeID|FIsEditable|" + HRResource.GetResource("类型", "009036040719") + "|" + HRResource.GetResource("顺序", "009036040720") + "|" + HRResource.GetResource("名称", "009036040721") + "|" + HRResource.GetResource("显示", "009036040722") + "|" + HRResource.GetResource("自定义名称", "009036040723") + "|" + HRResource.GetResource("备注", "009036040087");
            FieldText = "FID|FItemTypeID|FIsEditable|FTypeName|FSequence|FItemName|FIsDisplay|FDefinedName|FRemark";
            // A suffix such as =Int or =CheckBox sets a column's cell type. Segments without a
            // suffix only name the field.
            CellTypes = "FID|FItemTypeID|FIsEditable|FTypeName|FSequence=Int|FItemName|FIsDisplay=CheckBox|FDefinedName|FRemark";
            // Width 0 hides FID, FItemTypeID and FIsEditable, so they stay in the row data while
            // the six visible columns share the widths given.
            ColsWidth = "0|0|0|15|5|15|5|15|20";
            
            KDSpread1.HeaderText = HeaderText;
            KDSpread1.FieldText = FieldText;
            KDSpread1.CellTypes = CellTypes;
            KDSpread1.ColsWidth = ColsWidth;

            KDSpread1.DataSource = GetDataTable();
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataTable()
        {
            // schemeId must be present and a valid GUID. A missing value fails at ToString and a
            // malformed one in the Guid constructor, so the grid cannot be built without it.
            Guid configSchemeId = new Guid(Request.QueryString["schemeId"].ToString());
            APConfigureItemObjective configureItemObjective = new APConfigureItemObjective();
            // The second argument selects the language. Here it is the page's CultureName, whereas
            // AppraiseSummarize passes 0.
            return configureItemObjective.GetItemInfoData(configSchemeId, CultureName);
        }
    }
}
