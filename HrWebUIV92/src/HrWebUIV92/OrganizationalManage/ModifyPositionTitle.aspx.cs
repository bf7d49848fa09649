/*
 * Edits an existing Speciality record, named by the id query value: its name, requirement text,
 * category and level. Page_Load stores the id in ViewState on every request and, on first load
 * only, fills the category and level lists and the text boxes from the stored record.
 * imgBtnSure_Click loads the record again by that id, copies the form values onto it and saves it.
 * Results reach the browser only as script text in ltscript, which shows alerts or sets
 * m_dictReturn and closes the window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.OrganizationalManage
{
	using Kingdee.HR.Base;
	using Kingdee.ERP.HRMS.WebUI;
	using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

	/// <summary>
	///		ModifyPositionTitle 的摘要说明。
	/// </summary>
	public class ModifyPositionTitle : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtRequire;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorTypeName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList ddl_category;
        protected System.Web.UI.WebControls.DropDownList ddl_level;
        protected Literal ltscript;


		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(ModifyPositionTitle));
            this.RequiredFieldValidatorName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称不可以为空！", "009019029618");

			// 在此处放置用户代码以初始化页面
            if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
            {
                // The id is kept in ViewState so the save handler can read it on postback; a
                // missing or empty id throws on every request.
                this.ViewState["id"] = Request.QueryString["id"].Trim();
            }
            else
            {
                throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称的id为空！", "009019030123"));
            }
			
			if (!Page.IsPostBack)
			{
				// Both lists are filled before the record's values are matched against them; if
				// either source is empty, its Init method writes an alert-and-close script and
				// leaves that list empty.
				Init_PositionTypeDDL();
				Init_PositionLevelDDL();

				//编辑，给出原有值
				Guid titleID = new Guid(this.ViewState["id"].ToString());
				Speciality speciality = new Speciality(titleID);

				this.txtName.Text = speciality.Name;
				this.txtRequire.Text = speciality.Description;

				//设置职位类别选中值
				for (int i = 0; i < this.ddl_category.Items.Count; i++)
				{
					ListItem item = this.ddl_category.Items[i];
					if (speciality.Category.ID.ToString() == item.Value)
					{
						this.ddl_category.SelectedIndex = i;
						break;
					}
				}
				//设置职位级别选中值
				for (int i = 0; i < this.ddl_level.Items.Count; i++)
				{
					ListItem item = this.ddl_level.Items[i];
					if (speciality.Level.ID.ToString() == item.Value)
					{
						this.ddl_level.SelectedIndex = i;
						// Returning here has the same effect as breaking, since the level loop is
						// the last step of Page_Load.
						return;
					}
				}
			}
		}

		/// <summary>
		/// 初始化职位类型下拉列表
		/// </summary>
		private void Init_PositionTypeDDL()
		{
			//重置职位类型下拉列表
			this.ddl_category.Items.Clear();
            ArrayList aList = SpecialCategory.GetAllCategories();
			if (aList.Count <= 0)
			{
                // The script alerts, sets m_dictReturn to null and closes the window; the category
                // list stays empty.
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先创建职称类别！ ", "009019030124") + "');m_dictReturn=null;window.close();";

				return ;
			}
			else
			{
                foreach (SpecialCategory t in aList)
				{
					this.ddl_category.Items.Add(new ListItem(t.Name, t.ID.ToString()));
				}
			}
		}


		private void Init_PositionLevelDDL()
		{
			//重置职位级别下拉列表
			this.ddl_level.Items.Clear();
            ArrayList aList = SpecialLevel.GetAllLevels();
			if (aList.Count <= 0)
			{
                // Same handling as for categories: alert, m_dictReturn set to null and the window
                // closed, with the level list left empty.
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先创建职称级别！ ", "009019029620") + "');m_dictReturn=null;window.close();";
				return ;
			}
			else
			{
                foreach (SpecialLevel t in aList)
				{
					this.ddl_level.Items.Add(new ListItem(t.Name, t.ID.ToString()));
				}
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
            this.PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.ModifyPositionTitle"));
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
            this.imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion



        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // The record is loaded by the ViewState id and overwritten with the form values;
            // nothing is saved until Update runs.
            Guid titleID = new Guid(this.ViewState["id"].ToString());
            Speciality speciality = new Speciality(titleID);
            speciality.Name = this.txtName.Text;
            speciality.Description = this.txtRequire.Text;
            Guid categoryID = new Guid(ddl_category.SelectedItem.Value);
            speciality.Category = new SpecialCategory(categoryID);
            Guid levelID = new Guid(ddl_level.SelectedItem.Value);
            speciality.Level = new SpecialLevel(levelID);
            // The 500-character limit is checked after the fields are assigned but before Update,
            // so an over-long requirement text only produces an alert and nothing is saved.
            if (txtRequire.Text.Length > 500)
            {
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称要求字数不能超过500个！", "009019030125") + "');";
                return ;
            }
            
            // A false return from Update is reported as the title already existing; on success the
            // window closes.
            if (!speciality.Update())
            {
                //更新失败;
                this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职称已经存在修改失败！ ", "009019030126") + "');";            
            }
            else
            {
                this.Window_Close();
            }

        }

        /// <summary>
        /// Sets m_dictReturn to true before closing; the empty-list paths set it to null instead.
        /// </summary>
        private void Window_Close()
        {
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }

	}
}
