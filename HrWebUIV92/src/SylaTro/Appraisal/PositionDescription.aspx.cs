/*
 * Lists an employee's positions, identified by emid in the query string, in a drop-down, with the
 * primary position first and then each part-time position, each with a localised suffix. The
 * employee name goes into a hidden field. positionID is set to the primary position while the list
 * is built and replaced by the chosen position when the selection changes. It is a plain field
 * rather than view state, so it holds a value only during the request that set it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using HumanSystem = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;


namespace SylaTro.Appraisal
{
    public class PositionDescription : KDBasePage
    {
        protected DropDownList ddlPosition;
        protected HtmlInputHidden hdEmpName;
        protected Guid positionID;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(PositionDescription));
            if (!IsPostBack)
            {
                HumanSystem.Employee emp = null;
                // A missing or empty emid leaves the drop-down empty and the name field unset.
                if (Request.QueryString["emid"] != null &&
                    Request.QueryString["emid"] != string.Empty)
                {
                    Guid empId = new Guid(Request.QueryString["emid"]);
                    emp = new HumanSystem.Employee(empId);
                    if (emp != null)
                    {
                        Init_Position(emp);
                    }
                }
            }
        }

        private void Init_Position(HumanSystem.Employee emp)
        {
            this.hdEmpName.Value = emp.Name;
            HumanSystem.Position p = emp.PrimaryPosition;
            this.positionID = p.ID;
            // Each item's value is the position ID as a string, which the change handler parses
            // back into positionID.
            this.ddlPosition.Items.Add(new ListItem(p.Name + HRResource.GetResource("(任职)", "009036043249"), this.positionID.ToString()));
            HumanSystem.PositionCollection pc = emp.PartTimePositions;
            foreach (HumanSystem.Position position in pc)
            {
                this.ddlPosition.Items.Add(new ListItem(position.Name + HRResource.GetResource("(兼职)", "009036041566"), position.ID.ToString()));
            }
        }

        private void ddlPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against an empty list, where no item is selected.
            if (this.ddlPosition.SelectedIndex >= 0)
            {
                this.positionID = new Guid(this.ddlPosition.SelectedItem.Value);
            }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ddlPosition.SelectedIndexChanged += new System.EventHandler(this.ddlPosition_SelectedIndexChanged);
        }
        #endregion
    }
}
