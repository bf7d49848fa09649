/*
 * Shows competency levels in a grid. When the "type" query value is "root" it shows them for all
 * competencies; otherwise it shows them for the one category named by "categoryId". It also
 * deletes the competencies whose IDs are posted in a hidden field. Button captions are set on
 * every request, while the grid columns and generated attributes are set up and bound only on the
 * first one. The grid's GetDataSource handler calls GetDatasource, and the grid is bound again
 * after a deletion.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;

using Kingdee.ERP.HRMS.SystemFrameworks.SystemCommon;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB; 

namespace HrWebUIV92.CMPManage
{
    public class CompetencyList : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected LinkButton lbDrop;
        protected Literal ltscript;
        protected HtmlInputHidden hdErrorMsg;
        protected HtmlInputHidden hdSelectedIds;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(CompetencyList));
            this.btnOk.Text = HRResource.GetResource("确定", "009039044261");
            this.btnCancel.Text = HRResource.GetResource("取消", "009039044262");

            // Cleared on every request so that script written into the literal for an earlier
            // response is not sent again.
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                // For any type other than "root", categoryId must be a valid GUID; a missing or
                // malformed value makes new Guid throw before the grid is set up.
                if (Request["type"] != "root")
                {
                    Guid categoryId = new Guid(Request["categoryId"]);
                    CompetencyCategory category = new CompetencyCategory(categoryId);
                }
                this.InitialGrid();
                this.dgItemList.RegisteRequireGenerateAttribute("Content","Content");
                this.dgItemList.RegisteRequireGenerateAttribute("IsRef", "IsRef");
                this.dgItemList.RegisteRequireGenerateAttribute("CompetencyId", "CompetencyId");
                this.dgItemList.DataBind();
            }
        }

        private void InitialGrid()
        {
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("类型编码", "009039048165");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("类型名称", "009039048166");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("指标编码", "009039048167");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("素质指标", "009039047996");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("指标级别", "009039048168");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("级别说明", "009039048169");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("级别备注", "009039048088");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("是否被引用", "009039048086");

        }

        protected DataTable GetDatasource()
        {
            DataTable table;
            // Root mode passes an empty code with true, while category mode passes the category's
            // Code with false.
            if (Request["type"] == "root")
            {
                table = Competency.GetCompetencyLevels("", true);
            }
            else
            {
                Guid categoryId = new Guid(Request["categoryId"]);
                CompetencyCategory category = new CompetencyCategory(categoryId);
                table = Competency.GetCompetencyLevels(category.Code, false);
            }
            return table;
            
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            Kingdee.Web.UI.WebControls.KDGrid objThis = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            objThis.DataSource = GetDatasource();
            // The returned table must carry an "ID" column, which the grid uses as its key field.
            objThis.DataKeyField = "ID";
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///      Designer Surpot - DoNot use this function
        /// </summary>
        private void InitializeComponent()
        {
            this.lbDrop.Click += new System.EventHandler(this.lbDrop_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void lbDrop_Click(object sender, System.EventArgs e)
        {
            string selectedIds = this.hdSelectedIds.Value;
            // IDs are comma-separated, as in "guidA,guidB". An empty field still yields one empty
            // element, new Guid throws on it, and this handler has no catch.
            string[] ids = selectedIds.Split(',');

            for (int i = 0; i < ids.Length; i++)
            {
                // For each ID the competency is deleted first, then the rules tied to it through
                // CompetencyRuleDB. If a later ID fails, the earlier ones stay deleted.
                Competency ret = new Competency(new Guid(ids[i]));

                ret.Delete();

                
                CompetencyRuleDB ruleDB = new CompetencyRuleDB();
                ruleDB.DeleteRulesByCompetency(ids[i].ToString());
                
            }
            this.dgItemList.DataBind();
        }


        /// <summary>
        /// Maps the IsRef value to a localized yes or no. "yes" in any letter case gives the first
        /// resource; anything else gives the second, including DBNull, whose ToString is empty. A
        /// null argument throws on ToString.
        /// </summary>
        protected string GetRefString(object isRef) 
        {
            string ret = isRef.ToString();
            if (ret.ToLower() == "yes")
            {
                return HRResource.GetResource("是", "009039045554");
            }
            else
            {
                return HRResource.GetResource("否", "009039045530");
            }
        
        }
    }
}
