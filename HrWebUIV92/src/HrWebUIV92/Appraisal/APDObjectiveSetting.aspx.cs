/*
 * Fills the performer drop-down on the "my objectives" page with the current employee, followed by
 * the employees in the positions directly below that employee's primary position. The list is
 * built only on the first load. Each item shows a name with its position in brackets and carries
 * the employee id as its value.
 */
using Kingdee.HR.Base;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.Utils;
using Kingdee.Web.UI.WebControls;


namespace HrWebUIV92.Appraisal
{
    public class ObjectiveSetting : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.DropDownList ddlPerformers;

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
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveSetting));
            MyBanner1.text = HRResource.GetResource("我的目标", "009036042722");

            if (!IsPostBack)
            {
                Init_DDLPerformers();

            }
        }

        /// <summary>
        /// 初始化参与者列表
        /// </summary>
        private void Init_DDLPerformers()
        {
            //增加当事人（表头）
            Employee employeeHead = WebUtils.CurrentEmployee;
            // Without a primary position, the list holds only the employee's bare name and no
            // subordinates are added.
            Position positionHead = employeeHead.PrimaryPosition;
            if (positionHead == null)
            {
                ddlPerformers.Items.Add(new System.Web.UI.WebControls.ListItem(
                    employeeHead.Name
                    , employeeHead.ID.ToString()));
                return;
            }
            ddlPerformers.Items.Add(new System.Web.UI.WebControls.ListItem(
                employeeHead.Name + '(' + positionHead.Name + ')'
                , employeeHead.ID.ToString()));

            //增加下属
            PositionCollection manyPosition = positionHead.NextPositions;
            // Goes down only one level of NextPositions; an employee who owns several of these
            // positions is listed once for each.
            foreach (Position positionChild in manyPosition)
            {
                EmployeeCollection manyEmployee = positionChild.Owners;
                foreach (Employee employee in manyEmployee)
                {
                    ddlPerformers.Items.Add(new System.Web.UI.WebControls.ListItem(
                        employee.Name + '(' + positionChild.Name + ')'
                        , employee.ID.ToString()));
                }
            }
        }

    }
}
