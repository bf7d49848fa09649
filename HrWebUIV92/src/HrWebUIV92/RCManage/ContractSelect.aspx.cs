/*
 * A pop-up dialog for choosing a contract. One drop-down holds contract types, and a second holds
 * the contracts of the selected type. The first request fills the types and the contracts of the
 * first type. A change of type reloads the second list from that type's id. OK writes a script
 * that stores "id|name" of the chosen contract in m_dictReturn and closes the window. Cancel is
 * only given its text here.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.RCManage
{
    public class ContractSelect : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.DropDownList ddlcontracttype;
        protected System.Web.UI.WebControls.DropDownList ddlcontractname;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(ContractSelect), true);
            if (!IsPostBack)
            {
                // Each type row supplies "name" as the shown text and "id" as the value. The id is
                // later parsed as a Guid.
                DataTable tabletype = IOHRDept.GetContractTypeList();
                ddlcontracttype.DataSource = tabletype;
                ddlcontracttype.DataTextField = "name";
                ddlcontracttype.DataValueField = "id";
                ddlcontracttype.DataBind();
            
                // With no types, the contract list stays empty. This guard also keeps Rows[0] from
                // being read on an empty table.
                if (tabletype.Rows.Count > 0)
                {
                    // The first type is the one the type list shows as selected after binding, so
                    // the two lists start in agreement.
                    DataTable tablename = IOHRDept.GetContractList(new Guid(tabletype.Rows[0]["id"].ToString()));
                    ddlcontractname.DataSource = tablename;
                    ddlcontractname.DataTextField = "name";
                    ddlcontractname.DataValueField = "contractid";
                    ddlcontractname.DataBind();
                }
            }
        }
        private void ddlcontracttype_SelectedIndexChanged(object sender, EventArgs e)
        {
           // SelectedValue is a type id taken from the "id" column. If it is not a valid Guid, new
           // Guid throws a FormatException.
           DataTable tablename = IOHRDept.GetContractList(new Guid(ddlcontracttype.SelectedValue));
           // The old contracts are removed first, so that only the newly selected type's contracts
           // stay in the list.
           ddlcontractname.Items.Clear();
           ddlcontractname.DataSource = tablename;
           ddlcontractname.DataTextField = "name";
           ddlcontractname.DataValueField = "contractid";
           ddlcontractname.DataBind();
        }
        protected void btnOK_Click(object sender, EventArgs e)
        {
            // When the contract list is empty, nothing is selected. The handler then writes no
            // script, and the dialog stays open.
            if (ddlcontractname.SelectedItem == null)
            {
                return;
            }
            string id = ddlcontractname.SelectedItem.Value;
            string name = ddlcontractname.SelectedItem.Text;
            // Each part is escaped for a JavaScript string before joining, so quotes in a name
            // cannot end the single-quoted literal. For example, id "c1" and name "Std" produce
            // m_dictReturn ='c1|Std';window.close();.
            ltscript.Text = "m_dictReturn ='" + HttpUtility.JavaScriptStringEncode(id) + "|" + HttpUtility.JavaScriptStringEncode(name) + "';window.close();";
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The button captions are set on every request in OnInit, so they are in place before
            // Load and before any click handler runs.
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
            btnOK.Text = HRResource.GetResource("确定", "009039044261");
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
            this.ddlcontracttype.SelectedIndexChanged += new EventHandler(this.ddlcontracttype_SelectedIndexChanged);
            this.btnOK.Click +=new EventHandler(this.btnOK_Click);
        }
        #endregion
    }
}
