/*
 * Adds or edits one question of an exam paper and keeps the paper's item count and total score in
 * step with it. The hidden field piid decides the mode. When the page opens with a piid, the item
 * is loaded for editing; otherwise a new item is created for the paper in pid. ImageOK_Click
 * checks that the question number is unused and saves the item, then the paper. It then either
 * clears the form for the next question or writes script that closes the window.
 */
using System;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDRawDataProvider;
using Kingdee.ERP.HRMS.CommonServices;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem; 

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// EditPaperItem 的摘要说明。
	/// </summary>
	public class PaperItemEdit : Kingdee.HR.Base.KDBasePage
	{
		#region Web 窗体设计器生成的代码


        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		/// <summary>
		/// Id of the item being edited, empty in add mode; kept in a hidden field so the mode
		/// survives the postback.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden piid;
        /// <summary>
        /// Id of the paper the item belongs to.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden pid;
        /// <summary>
        /// When checked, a successful save keeps the window open for the next question; it is
        /// hidden in edit mode.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cbContinue;

		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtNumber;
		protected System.Web.UI.WebControls.TextBox txtPoint;
		protected System.Web.UI.WebControls.TextBox txtAnswer;
        protected System.Web.UI.WebControls.Label Status;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageOK;
        /// <summary>
        /// Receives the client script written by closewindow.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(PaperItemEdit));

			MyBanner1.text = HRResource.GetResource("试卷题目管理","009039044701");
            cbContinue.Text = HRResource.GetResource("连续添加","009039044254");
			if (!IsPostBack)
			{
                pid.Value = Request["pid"];
				// A non-empty piid switches to edit mode and fills the form from the stored item.
				if (Request["piid"] != null && Request["piid"] != string.Empty)
				{
					piid.Value = Request["piid"];
                    if (Request["view"] == "true")
                    {
                        this.ImageOK.Visible = false;
                        this.txtNumber.ReadOnly = true;
                    }
					PaperItem paperitem = new PaperItem(new Guid(Request["piid"].ToString()));
					txtNumber.Text = paperitem.Number.ToString();
                    txtNumber.ReadOnly = false;
					txtTitle.Text = paperitem.Name;
					txtPoint.Text = paperitem.Score.ToString();
					txtAnswer.Text = paperitem.Answer.ToString();
					txtContent.Text = paperitem.Content.ToString();
					cbContinue.Visible = false;
				}
			}
		} 


		/// <summary>
		/// Both branches reject a question number already used in the paper and show a red status
		/// without saving. Any parse or save failure, such as a non-numeric number or score, lands
		/// in the catch and shows the save-failed message.
		/// </summary>
		private void ImageOK_Click(object sender, System.EventArgs e)
		{			
			try
			{
				if (piid.Value != null && piid.Value != string.Empty)
				{
                    if (!Paper.IsExistNumber2(new Guid(pid.Value.ToString()), new Guid(piid.Value), int.Parse(this.txtNumber.Text.ToString().Trim())))
                    {
                        Paper paper = new Paper(new Guid(pid.Value.ToString()));
                        PaperItem paperitem = new PaperItem(new Guid(piid.Value.ToString()));
                        paperitem.Content = txtContent.Text.ToString();
                        paperitem.Number = int.Parse(txtNumber.Text.ToString().Trim());
                        paperitem.Name = txtTitle.Text.ToString();
                        // The old score leaves the total before the item's score is overwritten,
                        // and the new score is added after saving. With a total of 100, an old
                        // score of 5 and a new score of 8, the total goes to 95 and then 103.
                        paper.TotalScore = paper.TotalScore - paperitem.Score;
                        paperitem.Answer = txtAnswer.Text.ToString();
                        // Formatting with "0.00" and parsing again rounds the score to two
                        // decimals, so "7.456" is stored as 7.46.
                        paperitem.Score = decimal.Parse(decimal.Parse(txtPoint.Text.Trim()).ToString("0.00"));
                        paperitem.Save();
                        paper.TotalScore = paper.TotalScore + paperitem.Score;
                        paper.Save();
                    }
                    else
                    {
                        Status.ForeColor = System.Drawing.Color.Red;
                        Status.Text = HRResource.GetResource("该题目序号已经存在!","009039044707");
                        return;
                    }
				}
                else if (!Paper.IsExistNumber(new Guid(pid.Value.ToString()), int.Parse(this.txtNumber.Text.ToString().Trim())))
                {
                        PaperItem paperitem = new PaperItem();
                        paperitem.ID = Guid.NewGuid();
                        paperitem.PaperID = new Guid(pid.Value.ToString());
                        paperitem.Content = txtContent.Text.ToString();
                        paperitem.Number = int.Parse(txtNumber.Text.Trim());
                        paperitem.Name = txtTitle.Text.ToString();
                        paperitem.Score = decimal.Parse(decimal.Parse(txtPoint.Text.Trim()).ToString("0.00"));
                        paperitem.Answer = txtAnswer.Text.ToString();
                        paperitem.Save();

                        //修改试卷题目数量与总分
                        Paper paper = new Paper(new Guid(pid.Value.ToString()));
                        // A new item raises the count by one and adds its score to the total.
                        paper.ItemAmount = paper.ItemAmount + 1;
                        paper.TotalScore = paper.TotalScore + paperitem.Score;
                        paper.Save();
                }
                else
                {
                    Status.ForeColor = System.Drawing.Color.Red;
                    Status.Text = HRResource.GetResource("该题目序号已经存在!", "009039044707");
                    return;
                }
				// In continue mode the number advances by one, e.g. 4 becomes 5, and the other
				// fields are cleared for the next entry.
				if (cbContinue.Checked)
				{
					Status.ForeColor = System.Drawing.Color.Green;
					Status.Text = HRResource.GetResource("保存成功!","009039044708");
					int index = int.Parse(txtNumber.Text.Trim());
					index = index + 1;
					txtNumber.Text = index.ToString();
					txtContent.Text = "";
					txtTitle.Text = "";
					txtPoint.Text = "";
					txtAnswer.Text = "";
				}
				else
				{
					closewindow();
				}
			}
			catch
			{
				Status.ForeColor = System.Drawing.Color.Red;
				Status.Text = HRResource.GetResource("保存失败!","009039044709");
			}
		}
		private void closewindow()
		{
			// The literal renders into the page script, which sets pagereturnvalue to true and
			// closes the window.
			ltscript.Text = "pagereturnvalue=true;window.close();";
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            this.ImageOK.Click += new System.EventHandler(this.ImageOK_Click);

            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009039044262");
            this.ImageOK.Text= HRResource.GetResource("确定", "009039044710");
        
        }
		#endregion
	}
}
