/*
 * A dialog that creates a position title under a chosen category and level. First load fills the
 * category and level dropdowns; if either list is empty, it emits script that alerts, sets
 * m_dictReturn to null and closes the window. Confirm checks the name (at most 20 characters) and
 * description (at most 500), then calls Speciality.Create. After a successful save it either
 * clears the form for another entry or sets m_dictReturn true and closes. All feedback travels
 * through ltscript, which Page_Load clears on every request.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SysUserSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// CreatePositionTitle 的摘要说明。
	/// </summary>
	public class CreatePositionTitle : Kingdee.HR.Base.KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
		protected System.Web.UI.WebControls.CheckBox cbxContinueAdd;
		protected System.Web.UI.WebControls.DropDownList ddlPositionType;
		protected System.Web.UI.WebControls.TextBox txtRequire;
		protected System.Web.UI.WebControls.DropDownList ddlTypeName;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList ddl_level;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// A string flag kept in ViewState. It reads "false" until a save is made with continuous
		/// add checked.
		/// </summary>
		protected string IsRefresh
		{
			get
			{
				if(this.ViewState["IsRefresh"]!=null)
					return this.ViewState["IsRefresh"].ToString();
				return "false";
			}
			set
			{
				this.ViewState["IsRefresh"]=value;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            cbxContinueAdd.Text = base.Resources["cbxContinueAdd"];
            
            // Clearing the literal on every request means a script written by an earlier request
            // is not sent again.
            ltscript.Text = "";
            this.cbxContinueAdd.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加", "009019027590");
            this.RequiredFieldValidatorName.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称不可以为空！", "009019029618");
            if (!IsPostBack)
			{
				Init_PositionTypeDDL();
				Init_PositionLevelDDL();
			}
		}
		#region web ddl
		/// <summary>
		/// 初始化 Position Type的下拉框
		/// </summary>
		private void Init_PositionTypeDDL()
		{

			ArrayList myList = SpecialCategory.GetAllCategories();

			// Both init methods run even when this one returns. If both lists are empty, the level
			// message replaces this one in ltscript.
			if(myList.Count <= 0)
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先创建职称类别！ ", "009019029619") + "');m_dictReturn=null;window.close();";
				return;
			}
			foreach( Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory objItem in myList )
			{
				// The value is the category ID as a string; the confirm handler parses it back
				// into a Guid.
				ddlPositionType.Items.Add( new ListItem( objItem.Name, objItem.ID.ToString() ) );
			}
		}

		/// <summary>
		/// 初始化 Position Level的下拉框
		/// </summary>
		private void Init_PositionLevelDDL()
		{
			
			ArrayList myList = SpecialLevel.GetAllLevels();
			
			if(myList.Count <= 0)
			{
				ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请先创建职称级别！", "009019029620") + "');m_dictReturn=null;window.close();";
				return;
			}
			foreach( Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialLevel objItem in myList )
			{
				this.ddl_level.Items.Add( new ListItem( objItem.Name, objItem.ID.ToString() ) );
			}
		}
		#endregion
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
            PrepareResources(System.Type.GetType("HrWebUIV92.OrganizationalManage.CreatePositionTitle"));
			// Resources are prepared here, before Load, so base.Resources is already filled when
			// Page_Load reads it.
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

		#region 按钮

		/// <summary>
		/// 确认按钮事件处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			
			// Parses the IDs written into the dropdown values during first load.
			Guid PositionTypeID=new Guid( ddlPositionType.SelectedItem.Value );
			Guid PositionLevelID=new Guid( ddl_level.SelectedItem.Value );
			SpecialCategory myPositionType= new SpecialCategory(PositionTypeID);
			SpecialLevel myPositionLevel= new SpecialLevel(PositionLevelID);
			//获取文本框值
			string temp_name=this.txtName.Text;
			string temp_require=this.txtRequire.Text;//描述
			//可以判断长度
			if (temp_name.Length>20)
			{
				this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称名称字数不能超过20个！", "009019029621") + "');";
				return;
			}
			//可以判断长度
			if (temp_require.Length>500)
			{
				this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("职称描述字数不能超过500个！", "009019029622") + "');";
				return;
			}

			//由于名称为unique 所以需要处理存在的情况
			bool iscreatesucceed=Speciality.Create(temp_name,temp_require,myPositionType,myPositionLevel);
			// On failure the typed values stay in the boxes, so the user can change the name and
			// confirm again.
			if (iscreatesucceed==false)
			{
				this.ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("该职称已经存在，保存失败!！", "009019029623") + "');";
				return;
			}
			
			if(this.cbxContinueAdd.Checked)
			{
				// Only the text boxes are cleared; the category and level selections stay for the
				// next entry.
				this.txtName.Text = "";
				this.txtRequire.Text = "";
                ltscript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019028271") + "');";
				IsRefresh = "true";
			}else
				Window_Close();
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		private void Window_Close()
		{
			// Sets m_dictReturn to true before closing, which differs from the null value set when
			// there is nothing to choose from.
			this.ltscript.Text = "m_dictReturn=true;window.close();";
        }
		#endregion
	}
}
