/*
 * Lets the user pick an existing skill from a category and attach it to a position's description
 * with an importance and a level. The position ID comes from the query string on every request.
 * The first request fills the category list and the skill list for the first category, and each
 * category change reloads the skills. The confirm button rejects an unselected skill with an
 * inline message and a skill already on the description with an error redirect. Otherwise it adds
 * the skill and closes the dialog.
 */
#region

using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;

#endregion

namespace HrWebUIV92.OrganizationalManage
{
	public class PositionDescAddSkill : Kingdee.HR.Base.KDBasePage
	{
		protected KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.ListBox lbskilllist;
		protected System.Web.UI.WebControls.DropDownList txtImportance;
		protected System.Web.UI.WebControls.DropDownList txtLevel;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.Literal lterrmsg;
		protected KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.DropDownList ddlSkillCategory;
		private Guid m_positionid;

		public PositionDescAddSkill()
		{
			Page.Init += Page_Init;
		}

		private void Page_Load(object sender, EventArgs e)
		{
			PrepareResources(typeof (PositionDescAddSkill));
			IniDrop();
			// Parsed on every request rather than kept in ViewState, so the id query value must
			// also be present on postbacks.
			m_positionid = new Guid(Request.QueryString["id"]);
			if (!IsPostBack)
			{
				Init_SkillCategory();
				Init_Skill();
			}
		}

		/// <summary>
		/// Only the level list gets localized texts; the importance list keeps the texts from its
		/// markup.
		/// </summary>
		private void IniDrop()
		{
			txtLevel.Items[0].Text = HRResource.GetResource("第一级", "009019030105");
			txtLevel.Items[1].Text = HRResource.GetResource("第二级", "009019030106");
			txtLevel.Items[2].Text = HRResource.GetResource("第三级", "009019030109");
			txtLevel.Items[3].Text = HRResource.GetResource("第四级", "009019030107");
			txtLevel.Items[4].Text = HRResource.GetResource("第五级", "009019030110");
		}

		private void Init_SkillCategory()
		{
			var org = OrganizationalUnit.GetBusinessGroup();
			var grp = (BusinessGroup) org;
			SkillCategoryCollection cates = grp.SkillCategorys;
			foreach (SkillCategory cate in cates)
			{
				ddlSkillCategory.Items.Add(new System.Web.UI.WebControls.ListItem(cate.Name, cate.ID.ToString()));
			}
			// Selects the first category so Init_Skill has a selection to load on the first
			// request.
			if (cates.Count > 0)
			{
				ddlSkillCategory.Items[0].Selected = true;
			}
		}

		private void Init_Skill()
		{
			// With no categories nothing is selected, so the skill list stays empty.
			if (ddlSkillCategory.SelectedIndex < 0)
			{
				return;
			}
			// Clearing the list first stops a category change from appending to the previous
			// category's skills.
			lbskilllist.Items.Clear();
			var cateid = new Guid(ddlSkillCategory.SelectedItem.Value);
			var selcate = new SkillCategory(cateid);
			SkillCollection skills = selcate.Skills;
			foreach (Skill skill in skills)
			{
				lbskilllist.Items.Add(new System.Web.UI.WebControls.ListItem(skill.Name, skill.ID.ToString()));
			}
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			ddlSkillCategory.SelectedIndexChanged += ddlSkillCategory_SelectedIndexChanged;
			imgBtnSure.Click += imgBtnSure_Click;
			Load += Page_Load;

			imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
			imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
		}

		private void imgBtnSure_Click(object sender, EventArgs e)
		{
			// Without a selected skill the handler shows an inline message and returns, leaving
			// the dialog open.
			if (lbskilllist.SelectedItem == null || lbskilllist.SelectedItem.Value == null)
			{
				lterrmsg.Text = HRResource.GetResource("请选择技能!", "009019030395");
				return;
			}
			var gid = new Guid(lbskilllist.SelectedItem.Value);
			var importance = byte.Parse(txtImportance.SelectedItem.Value);
			var level = byte.Parse(txtLevel.SelectedItem.Value);
			var pos = new Position(m_positionid);
			SkillCollection skills = pos.Description.Skills;
			bool isrepeat = false;
			// A linear scan of the description's current skills; one matching ID is enough to stop
			// the add.
			foreach (Skill skill in skills)
			{
				if (skill.ID == gid)
				{
					isrepeat = true;
					break;
				}
			}
			if (isrepeat)
			{
				string errMsg = Server.UrlEncode(HRResource.GetResource("技能重复引用！", "009019030396"));
				// The detail part reuses the same localized message as the main part.
				string errMsgDetail = Server.UrlEncode(HRResource.GetResource("技能重复引用！", "009019030396"));
				string errURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + errMsgDetail;
				Response.Redirect(errURL);
				return;
			}
			try
			{
				// Any exception from adding the skill redirects with its message; on success the
				// script closes the dialog with m_dictReturn set to true.
				pos.Description.AddSkill(gid, importance, level);
				ltscript.Text = "m_dictReturn=true;window.close();";
			}
			catch (Exception ex)
			{
				string errMsg = Server.UrlEncode(HRResource.GetResource("引用技能有误！", "009019030397"));
				string errMsgDetail = ex.Message;
				string errURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + errMsgDetail;
				Response.Redirect(errURL);
			}
		}

		private void ddlSkillCategory_SelectedIndexChanged(object sender, EventArgs e)
		{
			Init_Skill();
		}
	}
}
