/*
 * Confirms and cancels position agent assignments whose IDs and names arrive as comma-separated
 * request parameters. On the first request it lists the selected names. The confirm button splits
 * the IDs again, cancels each agent in turn and closes the window, and any failure redirects to
 * the error page.
 */
#region

using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    public class PositionDeputyDrop : Kingdee.HR.Base.KDBasePage
	{
		protected KDErpButton imgHightLevel;
		protected KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, EventArgs e)
		{
		    PrepareResources(typeof (PositionDeputyDrop));
			if (!IsPostBack)
			{
				var DeleteItems = Request.Params["DeleteItemsID"];
				var DeleteItemsName = Request.Params["DeleteItemsName"];

				string[] AryDeletItems = DeleteItems.Split(',');
				string[] AryDeletItemsName = DeleteItemsName.Split(',');

				for (var i = 0; i < AryDeletItems.Length; i++)
				{
					//将选中的行的名称用逗号分开，再在页面显示出来。
					var itemid = AryDeletItems[i];
					// Names are paired with IDs by index, so the name list needs at least as many
					// entries as the ID list.
					var itemName = AryDeletItemsName[i];

					if (!(itemid == null || itemid == "" || itemid == string.Empty))
					{
						// A comma is added only before the second and later names, so the text has
						// no leading separator.
						if (ltDeleteItemInfo.Text != "")
						{
							ltDeleteItemInfo.Text += ",";
						}
						ltDeleteItemInfo.Text += Server.HtmlEncode(itemName);
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			imgBtnSure.Click += imgBtnSure_Click;
			Load += Page_Load;
			imgHightLevel.Text = HRResource.GetResource("高级>>", "009019028938");
			imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}

		#endregion

		private void imgBtnSure_Click(object sender, EventArgs e)
		{
			var DeleteItems = Request.Params["DeleteItemsID"];
			var AryDeletItems = DeleteItems.Split(',');

			try
			{
				foreach (string strId in AryDeletItems)
				{
					if (!(strId == null || strId == "" || strId == string.Empty))
					{
						// Agents are cancelled one at a time, so an exception partway leaves the
						// earlier ones already cancelled before the redirect.
						var pa = new PositionAgent(new Guid(strId));
						pa.CancleAgent();
					}
				}

				WindowClose();
			}
			catch
			{
			    Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Server.HtmlEncode(HRResource.GetResource("删除出错！", "009019030377")) + "~" + Server.HtmlDecode(HRResource.GetResource("请确认操作是否有误！", "009019030378")));
			}
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		private void WindowClose()
		{
			// The script sets m_dictReturn to true and closes the dialog window.
			ltscript.Text = "m_dictReturn = true;window.close();";
		}
	}
}
