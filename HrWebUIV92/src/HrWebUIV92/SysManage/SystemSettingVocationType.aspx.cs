/*
 * Shows every vocation type from VocationTypeFactory.List with a two-option radio list: no quota
 * ("0") or quota required ("1"). Page_Load reloads the list and rebuilds the radio lists on every
 * request, postbacks included, so the controls exist again when the save click reads them. Each
 * radio list's ID is its type's VocationTypeID, which lets lbsave_Click find it and call
 * SetTypeQuota with the selected value. ltscript carries an alert only in the response to a save.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.HR.Base;
namespace HrWebUIV92.SysManage
{
    public class SystemSettingVocationType : KDBasePage
    {
        protected System.Web.UI.WebControls.Table Table;
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// On the first request it is replaced by an empty copy of TypeList's schema.
        /// </summary>
        protected DataTable tempTable = new DataTable();//上一次查询临时表
        protected DataTable TypeList = new DataTable(); //休假类型表
        /// <summary>
        /// Reads as true when nothing is stored; otherwise the stored text is parsed with
        /// Boolean.Parse.
        /// </summary>
        public bool enableChange
        {
            get
            {
                return ViewState["enableChange"] == null || Boolean.Parse(ViewState["enableChange"].ToString());
            }
            set
            {
                ViewState["enableChange"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SystemSettingVocationType));

            // Reloaded on every request, so CreateControls and lbsave_Click walk the same freshly
            // read rows in the same order.
            TypeList = VocationTypeFactory.List();
            // Cleared on every load so the alert script is emitted only by the request that saved.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                tempTable.Clear();
                tempTable = TypeList.Clone();
            }
            // Controls added during Load still receive their posted values before click events
            // run, so the saved choices are the ones the user posted.
            CreateControls();
        }

        private void CreateControls()
        {
            for (int i = 0; i < TypeList.Rows.Count; i++)
            {
                TableRow tr = new TableRow();
                //建立休假类型名称
                TableCell tc = new TableCell();
                tc.Attributes.Add("valign", "bottom");
                tc.Attributes.Add("width", "160px");
                Label nameTitle = new Label();
                nameTitle.Text = TypeList.Rows[i]["Name"].ToString() + HRResource.GetResource("：", "009019028037");
                tc.Controls.Add(nameTitle);
                tr.Cells.Add(tc);
                //建立设定额度
                tc = new TableCell();

                RadioButtonList rbl = new RadioButtonList();
                // The type id becomes the control ID. Type ids must therefore be distinct, and
                // lbsave_Click looks each list up by it.
                rbl.ID = TypeList.Rows[i]["VocationTypeID"].ToString();
                rbl.Items.Add(new ListItem(HRResource.GetResource("不设定请假额度", "009019028868"), "0"));
                rbl.Items.Add(new ListItem(HRResource.GetResource("需设定请假额度", "009019028869"), "1"));
                rbl.SelectedIndexChanged += new System.EventHandler(this.RadioButtonList1_SelectedIndexChanged);
                // With AutoPostBack off, changing a choice causes no round trip; choices are only
                // read when lbsave is clicked.
                rbl.AutoPostBack = false;
                rbl.RepeatDirection = RepeatDirection.Horizontal;
                rbl.TextAlign = TextAlign.Right;

                // Only the text "false" (any case, trimmed) selects "no quota". Any other value
                // selects "quota required"; a database null, whose text is empty, also lands
                // there.
                if (TypeList.Rows[i]["IsLimited"] == null || TypeList.Rows[i]["IsLimited"].ToString().ToLower().Trim() == "false")
                {
                    rbl.Items[0].Selected = true;
                    rbl.Items[1].Selected = false;
                }
                else
                {
                    rbl.Items[0].Selected = false;
                    rbl.Items[1].Selected = true;
                }
                tc.Controls.Add(rbl);
                tr.Cells.Add(tc);
                Table.Rows.Add(tr);
                tr = null;
            }
        }
        /// <summary>
        /// For each type, the selected option is written through SetTypeQuota: option 1 writes 1,
        /// option 0 writes 0, and a list with neither selected writes nothing.
        /// </summary>
        private void lbsave_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < TypeList.Rows.Count; i++)
            {
                RadioButtonList rbl = (RadioButtonList)Table.FindControl(TypeList.Rows[i]["VocationTypeID"].ToString());
                Guid theTypeID = new Guid(TypeList.Rows[i]["VocationTypeID"].ToString());
                if (rbl.Items[1].Selected)
                {
                    VocationTypeFactory.SetTypeQuota(1, theTypeID);
                }
                else if (rbl.Items[0].Selected)
                {
                    VocationTypeFactory.SetTypeQuota(0, theTypeID);
                }
            }
            // The resource text is placed inside a single-quoted JavaScript string in the alert.
            ltscript.Text = "alert('" + HRResource.GetResource("保存成功", "009019028873") + "');";

        }

        private void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires Load and the save click before the base Init runs.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #region 代码隐藏生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
        }
        #endregion
    }
}
#endregion
