/*
 * Adds or edits one questionnaire item and keeps the parent questionnaire's ItemAmount and
 * TotalScore in step with it. Hidden fields carry the parent id (qid) and the item id (qiid)
 * across postbacks. An empty qiid means add mode and a filled one means edit mode. Page_Load fills
 * the score-category dropdown and, in edit mode, loads the item into the form. ImageOK_Click
 * checks that the item number is unique, then updates or inserts the item and adjusts the parent
 * totals. Afterwards it either resets the form for the next entry or emits script that closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.TRManage
{
	public class QuestionnaireItemEdit : Kingdee.HR.Base.KDBasePage
	{
		protected KDErpButton btn_cancel_1;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden qiid;
		protected System.Web.UI.HtmlControls.HtmlInputHidden qid;
		protected System.Web.UI.WebControls.CheckBox cbContinue;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtNumber;
		protected System.Web.UI.WebControls.TextBox txtPoint;
		protected System.Web.UI.WebControls.Label Status;
		protected KDErpButton ImageOK;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.DropDownList ddlQuestionPoint;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
            this.PrepareResources(typeof(QuestionnaireItemEdit));
            MyBanner1.text = HRResource.GetResource("问卷题目管理", "009039044838");
            cbContinue.Text = HRResource.GetResource("连续添加", "009039044254");

			if(!IsPostBack)
			{
                // The dropdown is bound before an item is loaded, so SelectedValue below can find
                // its entry.
                this.SetQuestPointDropList();

				// The parent questionnaire id is needed by both save paths and by the
				// duplicate-number checks.
				qid.Value = Request["qid"];
				//如果从子项目列表点编辑进来
				if(Request["qiid"]!=null && Request["qiid"] != String.Empty)
				{
					qiid.Value = Request["qiid"];
                    #region
                        if (Request["view"] == "true")
                        {
                            // With view=true the OK button is hidden, so the form cannot be saved.
                            ImageOK.Visible = false;
                            txtNumber.ReadOnly = true;
                        }
                        // A qiid that is not a GUID string makes the Guid constructor throw. This
                        // happens here, outside any try block.
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.QuestionnaireItem questionnaireitem = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.QuestionnaireItem(new Guid(Request["qiid"].ToString()));
                        txtNumber.Text = questionnaireitem.Number.ToString();
                        txtNumber.ReadOnly = false;
                        txtTitle.Text = questionnaireitem.Name;
                        txtPoint.Text = questionnaireitem.Score.ToString();
                        txtContent.Text = questionnaireitem.Content.ToString();
                        // Continuous adding is offered only in add mode, so the continue branch
                        // after saving is reached only for new items.
                        cbContinue.Visible = false;
                        #region 选择分值类别
                        // An item with no score category falls back to the first dropdown entry.
                        if (questionnaireitem.QuestionPoint == Guid.Empty)
                        {
                            this.ddlQuestionPoint.SelectedIndex = 0;
                        }
                        else
                        {
                            this.ddlQuestionPoint.SelectedValue = questionnaireitem.QuestionPoint.ToString();
                        }
                        #endregion 选择分值类别

                    #endregion

				}
			}
		}
        /// <summary>
        /// 绑定分值类别列表
        /// </summary>
        private void SetQuestPointDropList()
        {
            DataTable pointList = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BasePublicCode.GetBasePublicCodeList("QUESTIONPOINT");
            this.ddlQuestionPoint.DataSource = pointList;
            this.ddlQuestionPoint.DataTextField = "CodeName";
            this.ddlQuestionPoint.DataValueField = "CodeId";
            this.ddlQuestionPoint.DataBind();
        }
		private void ImageOK_Click(object sender, System.EventArgs e)
		{
            try
            {
                if ((qiid.Value!=null)&&(qiid.Value != String.Empty))
                {
					#region 修改
					//如果序号有更改,检查新序号是否存在
					if(!Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Questionnaire.IsExistNumber2( new Guid( qid.Value),new Guid((qiid.Value)),int.Parse(txtNumber.Text.ToString().Trim())))
					{
						Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Questionnaire quiestionnaire = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Questionnaire( new Guid( qid.Value.ToString( )));
						Kingdee.ERP.HRMS.BusinessFacade.TRSystem.QuestionnaireItem questionnaireitem = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.QuestionnaireItem(new Guid((qiid.Value.ToString())));
                        questionnaireitem.Content = txtContent.Text.ToString();
                        questionnaireitem.Number = int.Parse(txtNumber.Text.ToString().Trim());
                        questionnaireitem.Name = txtTitle.Text.ToString();
                        // The old score is removed before Score is overwritten on the next line,
                        // and the new one is added back after saving. Example: total 100, old 10,
                        // new 15 gives 90, then 105. Swapping these steps would subtract the new
                        // score instead of the old one.
                        quiestionnaire.TotalScore = quiestionnaire.TotalScore - questionnaireitem.Score;
                        questionnaireitem.Score = decimal.Parse(txtPoint.Text.Trim());
                        // The selected value must be a GUID string, as the dropdown's CodeId
                        // values are bound for this purpose.
                        questionnaireitem.QuestionPoint = new Guid(this.ddlQuestionPoint.SelectedValue);
                        questionnaireitem.Save();

						quiestionnaire.TotalScore = quiestionnaire.TotalScore+questionnaireitem.Score;
						quiestionnaire.Save();

					}
					else
					{
						Status.ForeColor = System.Drawing.Color.Red;
						Status.Text =HRResource.GetResource("该题目序号已经存在!","009039044707");
						return;
					}
					#endregion
				}
				else
				{
                   //首先检查序号是否已经存在
					if(!Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Questionnaire.IsExistNumber( new Guid( qid.Value),int.Parse(txtNumber.Text.ToString().Trim() )))
					{
						#region 添加
                        Kingdee.ERP.HRMS.BusinessFacade.TRSystem.QuestionnaireItem questionnaireitem = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.QuestionnaireItem();

						// The new item's key is generated here, before it is saved.
						questionnaireitem.ID = System.Guid.NewGuid();
						questionnaireitem.QnID = new Guid(qid.Value.ToString());
						questionnaireitem.Content = txtContent.Text.ToString();
						questionnaireitem.Number = int.Parse(txtNumber.Text.Trim());
                        questionnaireitem.Name = txtTitle.Text.ToString();
                        questionnaireitem.Score = decimal.Parse(txtPoint.Text.Trim());
                        questionnaireitem.QuestionPoint = new Guid(this.ddlQuestionPoint.SelectedValue);
						questionnaireitem.Save();

						Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Questionnaire quiestionnaire = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.Questionnaire( new Guid( qid.Value.ToString( )));
						// One more item, and the total grows by the entered score. Example: 4
						// items totalling 80 with a score of 5 become 5 items totalling 85.
						quiestionnaire.ItemAmount = quiestionnaire.ItemAmount +1; 
						quiestionnaire.TotalScore = quiestionnaire.TotalScore+decimal.Parse(txtPoint.Text.Trim());
						quiestionnaire.Save();
						#endregion
					}
					else
					{
						Status.ForeColor = System.Drawing.Color.Red;
						Status.Text =HRResource.GetResource("该题目序号已经存在!","009039044707");
						return;
					}
				}
				// Continue mode keeps the form open: the number is bumped, for example 3 becomes
				// 4, and the text fields are cleared. The dropdown selection is kept.
				if(cbContinue.Checked)
				{

					Status.ForeColor = System.Drawing.Color.Green;			
					Status.Text =HRResource.GetResource("保存成功!","009039044708");
					int nextNumber = int.Parse(txtNumber.Text.Trim()) + 1;//保存后序号自动加1
					txtNumber.Text = nextNumber.ToString();
					txtContent.Text ="";
					txtTitle.Text ="";
					txtPoint.Text ="";
				}
				else
				{
					// The window closes only when Continue is unchecked.
					closewindow();
				}
			}
            catch
            {
                // Catches any failure in the save path, such as number or score parse errors, GUID
                // errors or facade exceptions, and shows a generic message.
                Status.ForeColor = System.Drawing.Color.Red;
                Status.Text = HRResource.GetResource("保存失败!", "009039044709");
            }
		}
       
		private void closewindow()
		{
			// The script goes into a Literal and runs on the rendered response: it sets
			// pagereturnvalue and then closes the window.
			ltscript.Text="pagereturnvalue=true;window.close();";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired before base.OnInit, so Page_Load and the OK click are attached in
			// time.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			ImageOK.Click +=new System.EventHandler(ImageOK_Click);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009039044262");
            ImageOK.Text = HRResource.GetResource("确定", "009039044710");
		}
		#endregion
	}
}
