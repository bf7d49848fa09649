/*
 * Dialog that inserts a new grade with an order number and a name. The confirm link's click
 * handler parses the order from txtGradeStop and takes the grade system ID and the unit ID from
 * the query string. It checks the order against the unit's existing grades and the name for
 * uniqueness, and only then creates the grade. Feedback reaches the browser as script text in
 * ltscript: an alert on rejection, or a flag-and-close script on success.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// Summary description for InsertGrade.
    /// </summary>
    public class InsertGrade : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgSure;
        protected System.Web.UI.WebControls.TextBox txtGradeStop;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.LinkButton lbSure;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(InsertGrade));
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgSure.Text = HRResource.GetResource("确定", "009019027594");
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // int.Parse throws a FormatException on empty or non-numeric text.
            int Jump = int.Parse(this.txtGradeStop.Text);
            string Description = this.txtDescription.Text;
            System.Guid OrgUnitSystemKey = System.Guid.Empty;
            if (Request.QueryString["GradeSystemID"] != null && Request.QueryString["GradeSystemID"] != string.Empty)
            {
                OrgUnitSystemKey = new System.Guid(Request.QueryString["GradeSystemID"]);
            }
            System.Guid unitid = System.Guid.Empty;
            if (Request.QueryString["unitid"] != null && Request.QueryString["unitid"] != string.Empty)
            {
                unitid = new System.Guid(Request.QueryString["unitid"]);
            }
            //进行判断，判断是否超过级数
            if (Grade.List(true, unitid).Count >= Jump)
            {
                // Reached only when the order does not exceed the count of existing grades for
                // unitid: with 5 grades, an order of 5 passes and 6 gets the alert in the else
                // branch.
                if (!Grade.ExistsName(Description, OrgUnitSystemKey))
                {
                    // The name check and the new grade both use the key from GradeSystemID, while
                    // the order limit was counted with unitid; Guid.Empty is passed as the first
                    // argument.
                    Grade.Create(System.Guid.Empty,
                    Description,
                    Jump,
                    OrgUnitSystemKey);
                }
                else
                {
                    // The localized message is placed inside a single-quoted script string, and
                    // the return keeps the dialog open for another entry.
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该职等名称已经存在，请重新录入！ ", "009019029890") + "');";
                    return;
                }
            }
            else
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 职等顺序必须小于等于现有职等顺序的最大值！ ", "009019029891") + "');";
                return;
            }
            Window_Close();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void Window_Close()
        {
            // Writes script that sets m_dictReturn to true and then closes the window; it is
            // reached only after Grade.Create has been called.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }

    }
}
