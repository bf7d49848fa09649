/*
 * Provides a dialog for adding a skill to a position's description or editing one already there,
 * with the choice between the two given by the Mode query value. Page_Load sets the localized
 * labels on every request. On the first request only, it also stores the mode and the description
 * ID in ViewState, fills the category list and, in Edit mode, loads the chosen skill into the
 * form. imgBtnModify_Click reads those ViewState values back to create or update the skill. It
 * then writes script into ltscript that closes the window with a return flag, or shows an alert
 * and keeps the dialog open for continuous adding.
 */
#region

using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
    public class ModifyPositionDescSkill : Kingdee.HR.Base.KDBasePage {
		protected KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.TextBox lbskillname;
		protected System.Web.UI.WebControls.DropDownList txtImportance;
		protected System.Web.UI.WebControls.DropDownList txtLevel;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected KDErpButton imgBtnModify;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.CheckBox cbContinue;
		protected System.Web.UI.WebControls.DropDownList skillCategory;

		/// <summary>
		/// Kept in ViewState so the click handler on a postback still knows the mode chosen on the
		/// first request; values other than "Add" and "Edit" change no data but still reach the
		/// close script.
		/// </summary>
		private string mode {
			get { return (string)ViewState["Mode"]; }
			set { ViewState["Mode"] = value; }
		}

		/// <summary>
		/// Unboxed from ViewState, so it must be set by the first load before any postback reads
		/// it.
		/// </summary>
		private Guid PositionDescID {
			get { return (Guid)ViewState["PositionDescID"]; }
			set { ViewState["PositionDescID"] = value; }
		}
		/// <summary>
		/// Set only in Edit mode, so only the Edit branch of the click handler may read it.
		/// </summary>
		private Guid m_skillid {
			get { return (Guid)ViewState["SkillID"]; }
			set { ViewState["SkillID"] = value; }
		}
		/// <summary>
		/// Reads "false" until a save stores "true"; it is protected so the page's markup can reach
		/// it.
		/// </summary>
		protected string IsRefresh {
			get {
				if (ViewState["IsRefresh"] != null) {
					return ViewState["IsRefresh"].ToString();
				}
				else {
					return "false";
				}
			}
			set { ViewState["IsRefresh"] = value; }
		}

	    public ModifyPositionDescSkill()
	    {
	        // Init fires before Load, so Page_Init calls InitializeComponent, which attaches
	        // Page_Load and the button handler in time for this request.
	        Page.Init += Page_Init;
		}

		private void Page_Load(object sender, EventArgs e) {
		    PrepareResources(typeof (ModifyPositionDescSkill));

			// Runs on every request and assumes both level lists already hold at least five items.
			txtImportance.Items[0].Text = HRResource.GetResource("第一级", "009019030105");;
			txtImportance.Items[1].Text = HRResource.GetResource("第二级", "009019030106");
			txtImportance.Items[2].Text = HRResource.GetResource("第三级", "009019030109");
			txtImportance.Items[3].Text = HRResource.GetResource("第四级", "009019030107");
			txtImportance.Items[4].Text = HRResource.GetResource("第五级", "009019030110");

			txtLevel.Items[0].Text = HRResource.GetResource("第一级", "009019030105");
			txtLevel.Items[1].Text = HRResource.GetResource("第二级", "009019030106");
			txtLevel.Items[2].Text = HRResource.GetResource("第三级", "009019030109");
			txtLevel.Items[3].Text = HRResource.GetResource("第四级", "009019030107");
			txtLevel.Items[4].Text = HRResource.GetResource("第五级", "009019030110");
			
			cbContinue.Text = HRResource.GetResource("连续添加", "009019027590");
			
			RequiredFieldValidator1.Text = HRResource.GetResource("技能名称不能未空", "009019030111");

			if (!IsPostBack) {
				WebUtils.AssertExist(Request.QueryString["Mode"], HRResource.GetResource("参数Mode必须存在!", "009019030112"));
				WebUtils.AssertExist(Request.QueryString["PositionID"], HRResource.GetResource("参数PositionID必须存在!", "009019030113"));
				// Only the ID of the position's description is kept; later requests rebuild the
				// description from it.
				Position pos = new Position(new Guid(Request.QueryString["PositionID"]));
				PositionDescID = pos.Description.ID;
				
				mode = Request.QueryString["Mode"];

				OrganizationalUnit org = OrganizationalUnit.GetBusinessGroup();
				BusinessGroup grp = (BusinessGroup)org;

				SkillCategoryCollection cates = grp.SkillCategorys;
				skillCategory.DataTextField = "Name";
				skillCategory.DataValueField = "ID";
				skillCategory.DataSource = cates;
				skillCategory.DataBind();

				// Returning here skips the Edit setup, so the category list stays enabled for a
				// new skill.
				if (mode == "Add") {
					cbContinue.Visible = true;
					return;
				}

				if (mode == "Edit") {
					WebUtils.AssertExist(Request.QueryString["SkillID"], HRResource.GetResource("参数SkillID必须存在!", "009019030114"));
					m_skillid = new Guid(Request.QueryString["SkillID"]);
					PositionDescription pd = new PositionDescription(PositionDescID);
					// Looks up the skill in this description's collection by ID; if it is not
					// found the fields stay empty, but the category is still locked.
					Skill skill = pd.Skills[m_skillid];
					if (skill != null) {
						lbskillname.Text = skill.Name;
						WebUtils.SetListControlSelectedItem(txtImportance, skill.Importance.ToString());
						WebUtils.SetListControlSelectedItem(txtLevel, skill.Level.ToString());
						WebUtils.SetListControlSelectedItem(skillCategory, skill.Category.ID.ToString());
					}
					// A skill keeps its category when edited, because Edit only updates the name,
					// importance and level.
					skillCategory.Enabled = false;
				}
			}
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{
			imgBtnModify.Click += imgBtnModify_Click;
			Load += Page_Load;
			
			btn_cancel_1.Text = HRResource.GetResource("取消", "009019027595");
			imgBtnModify.Text = HRResource.GetResource("确定", "009019027594");

		}
		#endregion

		private void imgBtnModify_Click(object sender, EventArgs e) {
			// Parsed before the try block, so a value that is not a byte fails outside the error
			// redirect.
			var importance = byte.Parse(txtImportance.SelectedItem.Value);
			var level = byte.Parse(txtLevel.SelectedItem.Value);
			try {
				var desc = new PositionDescription(PositionDescID);

				WebUtils.AssertExist(skillCategory.SelectedItem.Value, HRResource.GetResource("参数skillCategory必须存在!", "009019030115"));
				if (mode == "Add") {
					// The skill is created in the chosen category first, and its new ID is then
					// linked to the description with the chosen ratings.
					var skillID = Skill.Create(new Guid(skillCategory.SelectedItem.Value), lbskillname.Text);
					desc.AddSkill(skillID, importance, level);
					// For continuous adding, the handler shows an alert, marks the page for
					// refresh, clears the name and returns before the close script is written.
					if (cbContinue.Checked) {
						ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功! ", "009019030116") + "');";
						IsRefresh = "true";
						lbskillname.Text = "";
						return;
					}
				}
				else if (mode == "Edit") {
					Skill.Update(m_skillid, lbskillname.Text);
					desc.UpdateSkill(m_skillid, importance, level);
				}
			}
			catch (Exception ex) {
				string errMsg = Server.UrlEncode(HRResource.GetResource("新建修改技能有误！", "009019030117"));
				string errMsgDetail = ex.Message;
				// The localized message and the exception text are joined with "~" in a single
				// ErrMsg query value.
				string errURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + errMsgDetail;
				Response.Redirect(errURL);
				return;
			}
			// Reached after an Edit, or after an Add without continuous adding; the script closes
			// the dialog with m_dictReturn set to true.
			IsRefresh = "true";
			ltscript.Text = "m_dictReturn=true;window.close();";
		}
	}
}
