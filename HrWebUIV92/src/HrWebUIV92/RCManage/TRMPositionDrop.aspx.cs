/*
 * Asks the user to confirm deleting applicant position records and then deletes them. The records
 * arrive as `~`-separated ids in the `selectedIds` query value. On first load the ids are checked
 * and turned into a SQL `IN` list. The matching applicant and position names are shown,
 * HTML-encoded, next to a warning text. The OK button reads the same query value again, drops each
 * record through `PositionPhase.Drop`, and writes a script into `ltscript` that returns to the
 * opener and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Security;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// TRMPositionDrop 的摘要说明。
	/// </summary>
    public class TRMPositionDrop : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		/// <summary>
		/// Receives client script that runs when the page renders; this is how results reach the
		/// opening window.
		/// </summary>
		protected System.Web.UI.WebControls.Literal ltscript;
		public System.Web.UI.WebControls.Literal ltQuestionInfo;
		public System.Web.UI.WebControls.Literal ltDeleteItemInfo;

		#region web 窗体设计器生成的代码
		

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级>>", "009039044325");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009039044261"); 
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(TRMPositionDrop), true);
			if(!IsPostBack)
			{
				this.ltQuestionInfo.Text = HRResource.GetResource("您确认是否要删除应聘职位？","009039047785")+"<br>"+
                   HRResource.GetResource("警告：删除应聘职位后有关此人应聘该职位的招聘记录/评价将被一起删除！", "009039047786");
				string strId=Request["selectedIds"];
				// Throws if `selectedIds` is absent, since `Split` is called on null.
				string[] cIds=strId.Split('~');
				String strQuery=String.Empty;
				String strIdIn=String.Empty;
				for(int i=0;i<cIds.Length;i++)
				{
					Guid gid;
					// Parts that are not GUIDs, including empty parts from "a~~b", are skipped
					// rather than failing the page.
					if(!Guid.TryParse(cIds[i],out gid))
						continue;
					String l=gid.ToString();
					// For the ids a and b this builds "'a','b'", a quoted comma list for the `IN`
					// clause.
					if(strIdIn==String.Empty)
						strIdIn="'"+l+"'";
					else
						strIdIn+=",'"+l+"'";
				}
				strQuery="Select A.ApplicantID,B.ApplicantName,C.Name As PName\r\n\t\t\t\t\t\tFrom REC_TRM_PositionPhase A INNER JOIN REC_BaseInfo B ON A.ApplicantID = B.ApplicantID\r\n\t\t\t\t\t\tLEFT JOIN ORG_Position C ON A.PositionID = C.ID AND C.IsDelete = 0\r\n\t\t\t\t\t\tWhere ";
				// If no part parsed, `1=2` gives an empty result, so the list of names stays
				// blank.
				if(strIdIn!=String.Empty)
					strQuery+=" A.ID in("+strIdIn+")";
				else 
					strQuery+=" 1=2 ";
				DataTable dtApplier;
				DbUtils.RunSelectCommand(strQuery,out dtApplier);
				string strApplierList="";
				for(int i=0;i<dtApplier.Rows.Count;i++)
				{
					if(i!=0)
						strApplierList+=",";
					// Entries read like "name--position". A position that is missing or deleted
					// comes back null from the left join and prints as an empty string.
					strApplierList+=HttpUtility.HtmlEncode(dtApplier.Rows[i]["ApplicantName"].ToString())+"--"+HttpUtility.HtmlEncode(dtApplier.Rows[i]["PName"].ToString());
				}
				this.ltDeleteItemInfo.Text=strApplierList;
			}
		}


		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			DeleteData();
		}

		#region output
		private void WindowClose()
		{
			ltscript.Text = "pageReturnValue=true;window.close();";
		}
		//删除数据
		private void DeleteData()
		{
			// The ids are parsed again here without `TryParse`, so an invalid part throws inside
			// the try block and counts as a failure.
			String strId=Request["selectedIds"];
			string[] cIds=strId.Split('~');
			bool hasError=false;
			for(int i=0;i<cIds.Length;i++)
			{
				String l=cIds[i];
				try
				{
					PositionPhase.Drop(new Guid(l));
				}
				catch(Exception)
				{
					hasError=true;
					// Deletion stops at the first failure; records dropped before it stay dropped.
					break;
				}
			}
				
			if(!hasError)
			{
				WindowClose();
			}
			else
				this.ltscript.Text = "pageReturnValue=true;alert('"+HRResource.GetResource("删除失败！","009039044959")+"');window.close();";
		}
		#endregion
	}
}
