/*
 * Fills a drop-down with names returned by a report lookup, only on the first request; OnInit
 * attaches Page_Load to the Load event through InitializeComponent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;


using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
    public class INoteSetting : KDBasePage
    {
        protected System.Web.UI.WebControls.DropDownList ddlNoteName;

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(INoteSetting));
            if (!IsPostBack)
            {
                // The argument passed to the lookup is the resource text for the current culture,
                // not a fixed literal.
                DataTable ldt = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Report.GetNoteInfo(HRResource.GetResource("职员简历表（人力资源）", "009019032465"));
                for (int i = 0; i < ldt.Rows.Count; i++)
                {
                    // Only the first column of each row is used, and the text-only ListItem
                    // constructor makes each item's value equal to its text.
                    this.ddlNoteName.Items.Add(new ListItem(ldt.Rows[i][0].ToString()));
                }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
