/*
 * Lists matching-rule schemes in a grid and deletes the ones the user selects. The grid gets its
 * rows through its GetDataSource event from MatchingRuleScheme.GetList, keyed by ID. lbnDelete
 * reads a comma-separated list of scheme IDs from a hidden field, deletes each scheme and rebinds
 * the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;

namespace SylaTro.CMPManage
{
    /// <summary>
    /// RuleScheme 的摘要说明。
    /// </summary>
    public class RuleScheme : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
        protected System.Web.UI.WebControls.LinkButton lbnDelete;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSchemeId;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(RuleScheme));
            this.MyBanner1.text = HRResource.GetResource("符合度方案", "009039048249");
            // Cleared on every request so that a script written on an earlier postback is not
            // emitted again.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                InitialGrid();
                // Registers the itemName attribute as the Name field before the first DataBind.
                this.KDGrid1.RequireGenerateAttributes.Add("itemName", "Name");
                this.KDGrid1.DataBind();
            }
        }

        /// <summary>
        /// 初始化表头
        /// </summary>
        private void InitialGrid()
        {
            // Only columns 1 to 3 get localised headers; column 0 keeps whatever the markup gives
            // it.
            KDGrid1.Columns[1].HeaderText = HRResource.GetResource("方案名称", "009039048254");
            KDGrid1.Columns[2].HeaderText = HRResource.GetResource("备注", "009039047283");
            KDGrid1.Columns[3].HeaderText = HRResource.GetResource("创建日期", "009039048255");
        }

        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid1.DataSource = GetDataSource();
            // DataKeyField ID ties each grid row to its scheme Guid.
            KDGrid1.DataKeyField = "ID";
        }

        private DataTable GetDataSource()
        {
            DataTable dt = MatchingRuleScheme.GetList();
            return dt;
        }

        private void lbnDelete_Click(object sender, System.EventArgs e)
        {
            string schemeIDS = hdSchemeId.Value;
            // Expects Guids joined by commas, such as "a,b"; each piece goes to new Guid, which
            // throws on an empty or malformed piece.
            string[] scheIDSs = schemeIDS.Split(',');
            foreach (string str in scheIDSs)
            {
                Guid schemeId = new Guid(str);
                MatchingRuleScheme scheme = new MatchingRuleScheme(schemeId);
                scheme.Delete();
            }
            // Rebinds once, after all deletes, so the grid shows the remaining schemes.
            KDGrid1.DataBind();
        }
        #region Web 窗体设计器生成的代码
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
            this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
            imgBtnSure.Text = HRResource.GetResource("确定", "009039044261");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009039044262");
        }
        #endregion
    }
}
