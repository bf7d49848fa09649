/*
 * Confirmation dialog for deleting the file categories whose ids arrive comma-separated in
 * ItemsID. On the first load each selected id is expanded into the rows SubCatagories returns plus
 * the category itself. If none of the expanded categories holds files, the page lists them for
 * confirmation; otherwise it lists only those that hold files. That decision is kept in view
 * state. On confirm the same expansion is rebuilt from the request and, if the stored flag allows
 * it, every category except one fixed id is dropped. The window is then closed through script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;

namespace HrWebUIV92.HumanManage
{
	///<summary>
	///功能描述：文件类别删除
	///创建时间： 2005-1-5
	///</summary>
	public class AccessoryCategoryDelete : KDBasePage
	{
		#region 控件定义
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltTitle;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		/// <summary>
		/// This is not persisted between requests, so the confirm handler rebuilds it from ItemsID.
		/// </summary>
		private Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.AccessoryCategoryCollection categories;

		/// <summary>
		/// 是否允许删除表示符
		/// </summary>
		private bool isAllowDelete
		{
			get
			{
				// A missing or empty view-state entry counts as allowed, so the flag defaults to
				// true until the first load stores a value.
				if(this.ViewState["isAllowDelete"] == null 
					|| this.ViewState["isAllowDelete"].ToString() == string.Empty)
				{
					return true;
				}
				// The bool is boxed in view state, so ToString gives "True" or "False", which
				// bool.Parse reads back.
				return (bool)(bool.Parse(this.ViewState["isAllowDelete"].ToString()));
			}
			set
			{
				this.ViewState["isAllowDelete"] = value;
			}
		}
		#endregion

		/// <summary>
		/// 页面功能:初始化
		/// 开始时间:2005-01-05
		/// 完成时间:2005-01-05
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AccessoryCategoryDelete));
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// 判断参数ItemsID是否为空
				WebUtils.AssertExist(this.Request["ItemsID"], HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
				
				// 以数组形式获取列表中选中的类别，包括其子类别
				this.categories = this.GetSelectedAccessoryCategory();
				
				// The flag is stored so that the confirm postback acts on the decision shown to
				// the user; the file counts are not checked again there.
				this.isAllowDelete = this.IsAllowedDel(categories);

				if(isAllowDelete)
				{
					this.ltDeleteItemInfo.Text = string.Empty;
					this.ltTitle.Text = HRResource.GetResource("确定要删除下列文件类别吗?", "009019030981");
					
					for(int i = 0 ; i < this.categories.Count ; i++)
					{
						// Names are HTML-encoded and numbered from 1, for example "1 :
						// Contracts<br>".
						this.ltDeleteItemInfo.Text = @ltDeleteItemInfo.Text + (i + 1) + " : " + HttpUtility.HtmlEncode(this.categories[i].Name) + "<br>";
					}
                    this.ltDeleteItemInfo.Text += HRResource.GetResource("注意：员工指南、职员附件类别、职员证件类别为默认类别，不能删除", "009019030982");

				}
				else
				{
					this.ltDeleteItemInfo.Text = string.Empty;
					this.ltTitle.Text = HRResource.GetResource("不能删除下列文件类别!因为该文件类别包含文件!", "009019030983");
					
					for(int i = 0 ; i < this.categories.Count ; i++)
					{
						AccessoryCategory category = this.categories[i];
						// The numbering keeps each category's position in the full list. If only
						// items 2 and 5 hold files, the lines read "2 : ..." and "5 : ...".
						if(category.Accessories.Count > 0)
						{
							this.ltDeleteItemInfo.Text = this.ltDeleteItemInfo.Text + (i + 1) + " : " + HttpUtility.HtmlEncode(categories[i].Name) + "<br>";
						}
					}					
				}
			}
		}

		/// <summary>
		/// 页面功能:获取选中的所有文件类别
		/// 开始时间:2005-01-16
		/// 完成时间:2005-01-16
		/// </summary>
		private AccessoryCategoryCollection GetSelectedAccessoryCategory()
		{
			// Empty entries from stray commas are skipped below, and any entry that is not a GUID
			// makes new Guid throw.
			string[] ids = this.Request["ItemsID"].Split(',');

			// 要返回的对象
			AccessoryCategoryCollection returnCategories = new AccessoryCategoryCollection();

			for(int i = 0 ; i < ids.Length ; i++)
			{	
				if(ids[i].Trim() != string.Empty)
				{
					//当前选中类别的ID
					Guid id = new Guid(ids[i]);

					// 当前类别的字类别
					System.Data.DataTable dtChilds = AccessoryCategory.SubCatagories(id);

					// 加入子类别
					for(int j = 0 ; j < dtChilds.Rows.Count ; j++)
					{
						// Sub-categories are added before their parent. A category that is reached
						// from two selected ids appears once for each time it is reached.
						AccessoryCategory sub = AccessoryCategory.GetInstance(new Guid(dtChilds.Rows[j]["id"].ToString()));
							
						returnCategories.Add(sub);
					}
					
					// 加入自己
					AccessoryCategory cat = AccessoryCategory.GetInstance(id);
					returnCategories.Add(cat);
				}
			}	
		
			return returnCategories;
		}

		/// <summary>
		/// 页面功能:判断是否允许删除(文件类别下面不应该有文件)
		/// 开始时间:2005-01-16
		/// 完成时间:2005-01-16
		/// </summary>
		private bool IsAllowedDel(AccessoryCategoryCollection cats)
		{
			// Any category with files makes the result false; the loop does not stop early.
			bool ret = true;
			
			for(int i = 0 ; i < cats.Count ; i++)
			{
				if(cats[i].Accessories.Count > 0)
				{
					ret = false;
				}
			}
			
			return ret;
		}

		/// <summary>
		/// 页面功能:删除文件类别
		/// 开始时间:2005-01-16
		/// 完成时间:2005-01-16
		/// </summary>
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			// 判断参数ItemsID是否为空
			WebUtils.AssertExist(this.Request["ItemsID"], HRResource.GetResource("参数ItemsID不应该为空!", "009019030984"));
			// 以数组形式获取列表中选中的类别，包括其子类别
			this.categories = this.GetSelectedAccessoryCategory();

			if(isAllowDelete)
			{
				//不能删默认的文件类别（员工附件类别）
				Guid defaultID = new Guid("{BD007BFC-4006-4381-B1F0-483D69AE0F5F}");
				for(int i = 0 ; i < categories.Count ; i++)
				{
					// Only the fixed default id is skipped. Its sub-categories, if they were
					// selected, are still dropped, children before parents.
					if(defaultID!= categories[i].ID)
					{
						categories[i].Drop();
					}
				}
			}

			// The window closes whether or not anything was dropped.
			WindowClose();
		}

		/// <summary>
		/// 页面功能:关闭窗口，并通知父窗口
		/// 开始时间:2005-01-03
		/// </summary>
		private void WindowClose()
		{				
			// The literal's text is emitted as page script. It sets m_dictReturn to true and then
			// closes the dialog.
			this.ltscript.Text = "m_dictReturn = true;"
							   + "window.close();";			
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
            this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgHightLevel.Text = HRResource.GetResource("高级&gt;&gt;", "009019028400");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
		#endregion
	}
}
