/*
 * Confirms and then deletes the gather periods chosen on the calling page. On first load,
 * Page_Load splits the comma-separated DeletePeriodsID list into referenced periods, which cannot
 * be deleted, and unreferenced ones. It shows the names of every selected period, keeps the
 * deletable IDs in ViewState "delItemsId", and sets the prompt label. On confirm, btSave_Click
 * deletes each ID in that ViewState list and writes script that closes the window. The click
 * handler therefore depends on the first load having run with the same query string.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
namespace HR_APPWeb.Appraisal
{
	public class GatherPeriodDrop : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btSave;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Label lbShowText;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            //退数据字典: HR
            PrepareResources(typeof(GatherPeriodDrop));
            
			if (!IsPostBack)
			{
				string sDeletePeriods = Request.Params["DeletePeriodsID"];
				// Without the parameter no prompt is built and ViewState "delItemsId" is never
				// set.
				if (sDeletePeriods == null)
				{
					return;
				}
				else
				{
					string sAllCannotDelPeriodsName = "";
					string sAllDeletePeriodsName = "";
					string sYesDelPeriods = "";
					//保留没有被引用的分录的代码;
					int iCountOfCheck = 0;
					// Each entry must parse as a Guid, or new Guid throws. For "a,b,c" where only
					// b is referenced, the loop gives cannot-delete names "b-name", deletable IDs
					// "a,c", iCountOfCheck 1, and all three names for the label.
					foreach (string id in sDeletePeriods.Split(','))
					{
						GatherPeriods period = new GatherPeriods(new Guid(id));
						if (GatherPeriods.GatherPeriodIsReference(id))
						{
							if (sAllCannotDelPeriodsName != "")
							{
								sAllCannotDelPeriodsName += ",";

							}
							sAllCannotDelPeriodsName += period.FName; //名字
							iCountOfCheck += 1;
						}
						else
						{
							if (sYesDelPeriods != "")
							{
								sYesDelPeriods += ",";
							}
							sYesDelPeriods += period.FID.ToString();
						}
						//label显示确认名字;
						if (sAllDeletePeriodsName != "")
						{
							sAllDeletePeriodsName += ",";
						}
						sAllDeletePeriodsName += period.FName;
					}
					this.ltDeleteItemInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选考核周期：", "009036042152") +
						sAllDeletePeriodsName;
					// Only unreferenced IDs are stored, so the confirm button deletes exactly
					// these and nothing the user could not see as deletable.
					this.ViewState["delItemsId"] = sYesDelPeriods;

				//循环分离出不能删除的名字;
				Array idArray = sDeletePeriods.Split(',');

				//全部不能删除的情况;
				if (idArray.Length == iCountOfCheck)
				{
					// Every selected period is referenced, so delItemsId is "" and confirming only
					// closes the window.
					this.lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选的考核周期[", "009036042145") + sAllCannotDelPeriodsName +
						Kingdee.ERP.HRMS.Common.HRResource.GetResource("]已被引用，不能删除！", "009036042146");
					return;
				}
				else
				{
					if (iCountOfCheck > 0)
					{
						// Some periods are referenced; their names are listed and the user is
						// asked whether to delete the rest.
						this.lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所选的考核周期中[", "009036042147") + sAllCannotDelPeriodsName +
							Kingdee.ERP.HRMS.Common.HRResource.GetResource("]已被引用，不能删除！是否要删除其他选中的考核周期？", "009036042148");
						return;
					}
					else
					{
						// No period is referenced, so the total selected count equals the number
						// that will be deleted.
						this.lbShowText.Text = string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("您真的要删除所选的{0}条考核周期吗？", "009036050321"), idArray.Length.ToString());
					}
				}
				}
			}
		}

		private void btSave_Click(object sender, System.EventArgs e)
		{
			string sDeleteItems = Request.Params["DeletePeriodsID"];
			if (sDeleteItems != null && sDeleteItems != "")
			{
				// An empty list means every selection was referenced; the window closes without
				// setting m_dictReturn.
				if (this.ViewState["delItemsId"].ToString() == "")
				{
					this.ltscript .Text = "window.close();";
					return;
				}
				else
				{
					string ids = this.ViewState["delItemsId"].ToString();

					foreach (string id in ids.Split(','))
					{
						GatherPeriods p = new GatherPeriods(new Guid(id));
						p.Delete();
					}
					// m_dictReturn is set to true only after the deletes ran.
					this.ltscript .Text = "m_dictReturn = true;window.close();";
				}
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 Web 窗体设计器所必需的。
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
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009036040625");
			this.btSave.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
		}
		#endregion
	}
}
