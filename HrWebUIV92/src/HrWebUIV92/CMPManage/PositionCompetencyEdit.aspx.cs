/*
 * Edits the required level and the import type of one position-competency record, named by the id
 * query string. Page_Load shows the competency's category, code and content and fills two
 * drop-downs, preselecting the stored values. The Sure click reloads the record, applies the
 * selections and saves it. Results reach the browser only as script written into ltscript: either
 * an error message, or pageReturnValue set to true followed by closing the window.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Organization.BusinessFacade;

using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// Summary description for PositionCompetencyEdit.
	/// </summary>

	public class PositionCompetencyEdit : Kingdee.HR.Base.KDBasePage
	{

		protected System.Web.UI.WebControls.TextBox txtCategory;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.DropDownList ddlLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.DropDownList ddlImport;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, EventArgs e)
		{
            PrepareResources(typeof(PositionCompetencyEdit));
			ltscript.Text = "";
			if(!IsPostBack)
			{
				// The id is checked only on first load; on postback imgBtnSure_Click parses
				// Request["id"] again without this check.
				if(Request["id"]==null || Request["id"] == string.Empty)
					throw new Exception("id is null");
				Guid ID = new Guid(Request["id"]);
				PositionCompetency posCmp = new PositionCompetency(ID);
				Competency cmp = new Competency(posCmp.CompetencyID);
				CompetencyCategory category = new CompetencyCategory(cmp.CategoryID);
				txtCategory.Text = category.Name;
				txtCode.Text = cmp.Code;
				txtContent.Text = cmp.Content;
				
				Init_DDLLevel(posCmp);
				Init_DDLImport(posCmp);
			}
		}

		/// <summary>
		/// 设置素质要求级别
		/// </summary>
		/// <param name="posCmp"></param>
		private void Init_DDLLevel(PositionCompetency posCmp)
		{
			// Offers only levels that have a standard for this competency; if the stored LevelID
			// matches none of them, no item is preselected.
			ArrayList stanList = CompetencyStandard.List(posCmp.CompetencyID);
			foreach(CompetencyStandard stan in stanList)
			{
				ListItem li = new ListItem(stan.LevelName,stan.LevelID.ToString());
				if(stan.LevelID == posCmp.LevelID)
					li.Selected = true;
				ddlLevel.Items.Add(li);
			}
		}
		/// <summary>
		/// 设置素质模型类型
		/// </summary>
		/// <param name="posCmp"></param>
		private void Init_DDLImport(PositionCompetency posCmp)
		{
			// Lists every import type, each with its own ID as the value.
			ArrayList importList = PositionCompetencyImport.List();
			foreach(PositionCompetencyImport pci in importList)
			{
				ListItem li = new ListItem(pci.Name,pci.ID.ToString());
				if(pci.ID == posCmp.ImportID)
					li.Selected = true;
				ddlImport.Items.Add(li);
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);

                btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
                imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");

		}
		#endregion

		private void imgBtnSure_Click(object sender, EventArgs e)
		{
			// An empty level list leaves SelectedIndex at -1, so the click stops here with an
			// error instead of saving without a level.
			if(ddlLevel.SelectedIndex<0)
			{
				ltscript.Text = "showErrorMsg('请选择职位核心素质要求级别！');";
				return;
			}
			Guid ID = new Guid(Request["id"]);
			// The record is read again from the id rather than kept between requests, so every
			// field except the two set below is saved with its stored value.
			PositionCompetency posCmp = new PositionCompetency(ID);
			// The import type changes only when the list has a selection; otherwise the stored
			// ImportID stays.
			if(ddlImport.SelectedIndex >= 0)
				posCmp.ImportID = new Guid(ddlImport.SelectedItem.Value);
			posCmp.LevelID = new Guid(ddlLevel.SelectedItem.Value);

			try
			{
				posCmp.Save();
			}
			catch(Exception ex)
			{
				// The exception message passes through JsString before it goes inside the quoted
				// script argument.
				ltscript.Text = "showErrorMsg('" + JsString(ex.Message) + "');";
				return;
			}
			ltscript.Text = "pageReturnValue=true;window.close();";
		}

		private static string JsString(string value)
		{
			if(value == null)
				return string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if((c < 128 && (char.IsLetterOrDigit(c) || c == ' ')) || (c >= 128 && c != '\u2028' && c != '\u2029'))
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
	}
}
