/*
 * Dialog for picking one entry from the HR_CMP_Match table and returning the choice to the window
 * that opened it. Page_Load fills the drop-down once. lbSave_Click returns the selected id and
 * name as one string and closes the window.
 */
using HRMSUIV92.UserControls.StandardControl;
using Kingdee.ERP.HRMS.SystemFrameworks;
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using System.Data;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Xml;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.Web.UserComponent;

using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using DropDownList = System.Web.UI.WebControls.DropDownList;

namespace HrWebUIV92.CMPManage
{
    public class CompetencyRuleSetCalculator : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Button captions and the cleared script literal are set on every request; the list items
        /// are added only on the first, and the drop-down keeps them through view state on
        /// postbacks.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(CompetencyRuleSetCalculator));

            btnOk.Text = HRResource.GetResource("确定", "009039045151");
            btnCancel.Text = HRResource.GetResource("取消", "009039044262");

            ltscript.Text = "";
            if (!IsPostBack)
            {

                // Rows come in Index_ order, each giving ID as the item value and Name as the
                // display text.
                string sql = "select * from HR_CMP_Match order by Index_";
                DataTable list;
                DbUtils.RunSelectCommand(sql, out list);
                foreach (DataRow dr in list.Rows)
                {
                    string id = dr["ID"].ToString();
                    string name = dr["Name"].ToString();
                    ListItem el = new ListItem(name, id);
                    drpLevelItems.Items.Add(el);
                }
            }
        }
        //保存
        private void lbSave_Click(object sender, EventArgs e)
        {
            //处理素质指标级别
            string rlt = "";
            // The result is 'id,name': id g and name High give 'g,High'. It is encoded for a
            // JavaScript string literal before being set as pageReturnValue.
            rlt = drpLevelItems.SelectedItem.Value;
            rlt = rlt + "," + drpLevelItems.SelectedItem.Text;
            ltscript.Text = "pageReturnValue='" + System.Web.HttpUtility.JavaScriptStringEncode(rlt) + "';window.close();";
        }
        #region Web 窗体设计器生成的代码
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        protected DropDownList drpLevelItems;
        protected Literal ltscript;
        protected LinkButton lbSave;
        protected KDErpButton btnOk;
        protected KDErpButton btnCancel;
    }
}
