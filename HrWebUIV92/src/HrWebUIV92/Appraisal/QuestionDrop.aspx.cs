/*
 * Confirms and deletes the selected questionnaire questions. On first load it reads
 * comma-separated IDs from DeleteItemsID, shows how many there are and each question's sequence
 * number, and keeps the ID string in ViewState for the postback. The save button deletes each
 * question whose questionnaire is not referenced, first updating that questionnaire's question
 * numbering, and counts questions in referenced questionnaires as failures. If any fail, a summary
 * is shown and a "Done" flag makes the next click just close the window; otherwise the window
 * closes at once.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// QuestionDrop 的摘要说明。
	/// </summary>
	public class QuestionDrop : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btSave;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Label lbShowText;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// For a page, this.Page is the page itself, so Page_Init runs during Init and calls
		/// InitializeComponent, which wires the Load and Click handlers.
		/// </summary>
		public QuestionDrop()
		{
			this.Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			PrepareResources(typeof(QuestionDrop));

			#region 页面初始化
			if (!(IsPostBack))
			{
				string strDeleteItems = Request.Params["DeleteItemsID"];
				// One entry per comma-separated ID, so "a,b,c" puts 3 into the confirmation
				// prompt.
				string[] sDeleteItems = strDeleteItems.Split(',');
				lbShowText.Text = string.Format(HRResource.GetResource("您真的要删除所选的{0}条内容吗？", "009036050322"), sDeleteItems.Length);
				// The postback handler reads the IDs from here rather than from the request, so
				// this must be set on first load.
				this.ViewState["SelectedIDs"] = strDeleteItems;
				for (int iItemIndex = 0; iItemIndex < sDeleteItems.Length; iItemIndex++)
				{
					Question drop = Question.GetQuestion(new Guid(sDeleteItems[iItemIndex]));
					// Appends one sequence label per question, in the order the IDs were passed.
					ltDeleteItemInfo.Text += HRResource.GetResource("第", "009036043455") + drop.Sequence.ToString() + HRResource.GetResource("题、", "009036043456");
				}
			}
			#endregion

		}

		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		#region HIVERSION
		#endregion



		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			
			
			
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			imgHightLevel.Text = HRResource.GetResource("高级>>","009036040625");
			btSave.Text = HRResource.GetResource("确定", "009036039732");

		}
		#endregion

		/// <summary>
		/// On the click after a partial failure, the Done flag takes the early path and closes the
		/// window with m_dictReturn set to null instead of true.
		/// </summary>
		private void btSave_Click(object sender, System.EventArgs e)
		{
			//info:保存按钮的事件
			if ((this.ViewState["Done"]) != null)
			{
				ltscript.Text = "m_dictReturn = null;window.close();";
				return;
			}

			string sSelectedIDs = this.ViewState["SelectedIDs"].ToString();
			string[] sSelectedID = sSelectedIDs.Split(',');
			int iCnnSectionQuestionaryNum = 0;
			//info:使用系统任意移动列的功能时，赶上发生一次错误，Sequence字段被写入了ID值，误删除了大量记录
			//	   为防止此情况再次发生，故增加对ID值判空的处理
			Guid idTemp = Guid.Empty;
			foreach (string idString in sSelectedID)
			{
				// A string that is not a Guid throws here; an all-zero Guid is not deleted but
				// noted in the item info.
				idTemp = new Guid(idString);
				if (idTemp != Guid.Empty)
				{
					Question drop = Question.GetQuestion(idTemp);
					Questionary questionary = drop.ForQuestionary;
					// For deletable questions, the questionnaire's numbering is updated with the
					// question's sequence before the question itself is deleted.
					if (!(questionary.IsReference))
					{
						//info:整个问卷的题目数量减1
						questionary.UpdateQuestionNum(drop.Sequence, false);

						//info:删除当前选中的问卷题目
						drop.Delete();
					}
					else
					{
						//info:被引用为问卷模板的题目，不能被删除
						iCnnSectionQuestionaryNum++;
					}
				}
				else
				{
					ltDeleteItemInfo.Text += "<br>" + HRResource.GetResource("所选中的条目ID之一为空！", "009036043406");
				}
			}

			if (iCnnSectionQuestionaryNum > 0)
			{
				// For example, 5 selected with 2 blocked by a referenced questionnaire reports 3
				// deleted and 2 failed.
				int iDelSuccessNum = sSelectedID.Length - iCnnSectionQuestionaryNum;

				lbShowText.Text = HRResource.GetResource("被引用问卷的题目不能删除！", "009036043457");
				ltDeleteItemInfo.Text += "<br><br>" + HRResource.GetResource("共选中", "009036043408") + sSelectedID.Length + HRResource.GetResource("条记录；", "009036043409") + "<br>" +
					HRResource.GetResource("其中", "009036043410") + iDelSuccessNum + HRResource.GetResource("条记录成功删除；", "009036043411") + iCnnSectionQuestionaryNum + HRResource.GetResource("条记录删除失败。", "009036043412");

				// Marks the page so the next click closes the window instead of running the
				// deletes again.
				this.ViewState["Done"] = "yes";
				return;
			}

			// Reached only when no question was blocked by a referenced questionnaire.
			ltscript.Text = "m_dictReturn = true;window.close();";

		}

	}
}
