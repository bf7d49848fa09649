/*
 * Contract dialog that lists selectable contract fields and two category dropdowns fed from the
 * same leaf-category table. The first load fills the lists, and the save link button writes a
 * script that returns dest, an empty string, and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.DataAccess;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;


namespace HrWebUIV92.HumanManage
{
    public class ContractOfEmployeesMutliCalculator : KDBasePage
    {
        protected DropDownList drpDisplayItems;
        protected DropDownList ContractCategory;
        protected DropDownList ContractCategory1;
        protected TextBox txtContent;
        protected Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected LinkButton lbSave;

        private void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every request so that a close script written by an earlier save is not
            // sent again.
            ltscript.Text = "";

            if (!IsPostBack)
            {
                // A blank item comes first and is selected; the other items use contract field
                // names such as ContractID or EndDate as their values.
                ListItem item = new ListItem();
                item.Text = "";
                item.Value = "";
                item.Selected = true;
                drpDisplayItems.Items.Add(item);
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("合同类别", "009019031154"),"ContractCategoryID"));
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("合同名称", "009019031155"), "ContractID"));
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("合同签订日期", "009019031301"), "SignatureDate"));
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("合同生效日期", "009019031302"), "BeginDate"));
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("合同到期日", "009019031303"), "EndDate"));
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("合同终止日期", "009019031304"), "TerminateDate"));
                drpDisplayItems.Items.Add(new ListItem(HRResource.GetResource("备注", "009019031159"),"Remark"));
                // The same table feeds both category dropdowns: ContractCategory is data-bound
                // directly, while ContractCategory1 is filled by hand after a blank item.
                DataTable dtItem = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.ContractCategory.LeafageList();
                this.ContractCategory.DataValueField = "ID";
                this.ContractCategory.DataTextField = "Name";
                this.ContractCategory.DataSource = dtItem;
                this.ContractCategory.DataBind();
                ListItem itemNull = new ListItem();
                itemNull.Text = "";
                itemNull.Value = "";
                this.ContractCategory1.Items.Add(itemNull);

                // Because of the leading blank item, row 0 sits at index 1 in ContractCategory1
                // but at index 0 in ContractCategory.
                for(int i=0;i<dtItem.Rows.Count;i++)
                {
                    ListItem categoryItem = new ListItem();
                    categoryItem.Text = dtItem.Rows[i]["Name"].ToString();
                    categoryItem.Value = dtItem.Rows[i]["ID"].ToString();
                    this.ContractCategory1.Items.Add(categoryItem);
                }
            }
        }
        /// <summary>
        /// Builds the script that hands the value in dest back through pageReturnValue.
        /// </summary>
        private void lbSave_Click(object sender, EventArgs e)
        {
            string dest = "";
            string cvalue = this.txtContent.Text;

            // The value is wrapped in single quotes in the script, so here pageReturnValue becomes
            // the empty string before the window closes.
            ltscript.Text = "pageReturnValue='" + dest + "';window.close();";
        }

        /// <summary>
        /// InitializeComponent wires the handlers and sets the localized OK and Cancel captions
        /// before base.OnInit runs.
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
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            btnOK.Text = HRResource.GetResource("确定", "009019027594");
            imgCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
    }
}
