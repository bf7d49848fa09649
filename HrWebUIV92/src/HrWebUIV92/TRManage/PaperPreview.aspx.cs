/*
 * Shows a paper's items as a numbered table for previewing. On the first request the paper id
 * comes from the "pid" query value and is kept in a hidden field. CreateTable then reads that
 * field to load the paper's name and its item list. Each item becomes one row: a number cell, plus
 * a wide cell with the score, the item's name and content, its reference answer and an empty text
 * input for an answer.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// PaperPreview 的摘要说明。
	/// </summary>
    public class PaperPreview : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.Table tbContent;
		protected System.Web.UI.WebControls.Label lbTitle;
        /// <summary>
        /// Holds the paper id that CreateTable parses, so it must be set before CreateTable runs.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden pid;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PaperPreview));
            // 在此处放置用户代码以初始化页面
            this.MyBanner1.text = HRResource.GetResource("试卷预览", "009039044711");
            if (!IsPostBack)
            {
                // A missing or non-Guid pid makes the Guid constructor in CreateTable throw.
                pid.Value = Request["pid"];
                CreateTable();
            }
        }
        #endregion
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

        /// <summary>
        /// 创建显示表格
        /// </summary>
        private void CreateTable()
        {
            this.tbContent.CssClass = "content";
            this.tbContent.CellPadding = 1;
            this.tbContent.CellSpacing = 3;
            this.tbContent.Width = Unit.Parse("100%");
            Paper p = new Paper(new Guid(pid.Value));
            this.lbTitle.Text = p.Name.ToString();
            // Numbering starts at 1, because i is incremented before it is used in a row.
            int i = 0;
            foreach (PaperItem pi in Paper.GetItemList(new Guid(pid.Value)))
            {
                i++;
                TableRow tr = new TableRow();
                TableCell td = new TableCell();
                td.VerticalAlign = VerticalAlign.Top;
                // The number cell is top-aligned so it stays beside the first line of a multi-line
                // item, e.g. "1. ".
                td.Text = i.ToString() + ". ";
                tr.Cells.Add(td);

                td = new TableCell();
                td.Width = Unit.Parse("100%");
                td.Style.Add("wordWrap", "normal");
                // Name, content and answer are HTML-encoded before "\r\n" becomes "<br>", so the
                // only markup is the inserted breaks. A 5-point item with Number 3 starts "(5"
                // plus the localized suffix, and its input is named "Score3".
                td.Text = "(" + pi.Score.ToString() + HRResource.GetResource("分)", "009039044737") + HttpUtility.HtmlEncode(pi.Name).Replace("\r\n", "<br>") + "<br>" + HttpUtility.HtmlEncode(pi.Content).Replace("\r\n", "<br>") + "<br>" + HRResource.GetResource("参考答案：", "009039044625") + HttpUtility.HtmlEncode(pi.Answer.ToString()) + "<br>" + HRResource.GetResource("您的答案：", "009039044638") + "<input type='text' name='Score" + pi.Number.ToString() + "' class='kdtext' value=''>";
                tr.Cells.Add(td);

                
                // Rows are added in the order GetItemList returns them, which fixes the numbering.
                this.tbContent.Rows.Add(tr);
            }
        }
    }
}
