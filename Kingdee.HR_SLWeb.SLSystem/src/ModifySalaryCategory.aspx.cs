/*
 * Edits one salary category whose ID arrives in the CategoryID query string. On the first request
 * Page_Load fills the text boxes with the category's code, name and remark. It also keeps the old
 * code, old name and ID in ViewState, because the protected fields are reset on every request. On
 * postback imgBtnSure_Click reads those values back, validates the new dotted code and the name,
 * and runs SalaryItem.ModifySalaryCategory inside a RunInTransaction.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR_SLBF;

namespace Kingdee.HR_SLWeb.SLSystem
{
    public class ModifySalaryCategory : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtDesc;
		protected System.Web.UI.WebControls.Literal lbscript;
		protected System.Web.UI.WebControls.Literal lberrmsg;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.TextBox txtJobname;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldvalidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

		protected string strCategoryID = "";

		protected string strOldCode = "";

		protected string strOldName = "";
		/// <summary>
		/// Page_Init is subscribed here instead of overriding OnInit; without it
		/// InitializeComponent never runs, and Page_Load and the confirm click are never wired.
		/// </summary>
		public ModifySalaryCategory()
		{
			this.Page.Init += new EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			string strCode = "";
			string strName = "";
			string strDesc = "";
            this.PrepareResources(typeof(ModifySalaryCategory));
			if (!IsPostBack)
			{
				//得到类别对象的ID
				if (Request.QueryString["CategoryID"] != null)
				{
					strCategoryID = Request.QueryString["CategoryID"].ToString().Trim();
				}
				if (strCategoryID != "")
				{
					DataTable dt = null;
					SalaryItem objSalaryItem = new SalaryItem();
					// CategoryID must be a GUID string, since new Guid throws on any other text.
					dt = objSalaryItem.GetSalaryCategoryInfoByCateID(new Guid(strCategoryID));
					// The fields are filled only when exactly one row comes back; with zero or
					// several rows the boxes stay empty and no old code or name is stored.
					if (dt.Rows.Count == 1)
					{
						strCode = dt.Rows[0]["FCode"].ToString();
						strName = dt.Rows[0]["FName"].ToString();
						strDesc = dt.Rows[0]["FRemark"].ToString();
						ViewState["OldCode"] = strCode;
						ViewState["OldName"] = strName;
						//代码
						this.txtCode.Text = strCode;
						//名称
						this.txtName.Text = strName;
						//备注
						this.txtDesc.Text = strDesc;
					}
				}
				this.RequiredFieldvalidator1.ErrorMessage = HRResource.GetResource("代码不能为空!", "009024037209");
				this.RequiredFieldValidator2.ErrorMessage = HRResource.GetResource("名称不能为空!", "009024037210");
				// Stored even when empty so the click handler can rebuild the ID on postback.
				ViewState["CategoryID"] = strCategoryID;
			}
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.imgBtnSure.Click += new EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009024037155");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009024037156");
		}
		#endregion
		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string newCode = txtCode.Text.Trim();
			string newName = txtName.Text.Trim();
			string newDesc = txtDesc.Text.Trim();
			strOldCode = ViewState["OldCode"].ToString();
			strOldName = ViewState["OldName"].ToString();
			strCategoryID = ViewState["CategoryID"].ToString();
			bool haveCode = false;
			bool haveName = false;
			bool haveParent = false;
            SalaryItem objSal = (SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem));
			try
			{
				// Only one trailing dot is dropped: "01.02." becomes "01.02", while "01.02.."
				// keeps one dot and yields an empty last segment.
				if (newCode.EndsWith("."))
				{
					newCode = newCode.Substring(0, newCode.Length - 1);
				}
				string[] treelist = newCode.Split('.');
				int len = treelist.Length;
				// A code with dots is a child code, and its parent is every segment but the last.
				// For "01.02.03" the loop builds "01.02." and the trailing dot is cut to give
				// "01.02".
				if (len > 1)
				{
					string parent = "";
					for (int i = 0; i <= len - 2; i++)
					{
						parent += treelist[i] + ".";
					}
					parent = parent.Substring(0, parent.Length - 1);
					// Rejects moving a category under itself or under its own descendant: with old
					// code "01", a parent of "01" or "01.05" both match.
					if (parent == strOldCode || parent.StartsWith(strOldCode + "."))
					{
						this.lberrmsg.Text = HRResource.GetResource("修改失败！不能直接把父类改为子类", "009024037208");
						return;
					}
					haveParent = objSal.IsExistSalaryCategory(parent);
					if (haveParent == false)
					{
						this.lberrmsg.Text = HRResource.GetResource("修改失败！该类别的父类别不存在", "009024037204");
						return;
					}
				}
				// Uniqueness is checked only when the code changed, so saving a category with its
				// own unchanged code does not collide with itself; the name check below follows
				// the same rule.
				if (strOldCode != newCode)
				{
                    haveCode = ((SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem))).IsExistSalaryCategory(newCode);
				}
				if (haveCode == true)
				{
					lberrmsg.Text = HRResource.GetResource("修改失败！该类别代码已经存在", "009024037206");
					return;
				}

				if (strOldName != newName)
				{
                    haveName = ((SalaryItem)SLBF.Instance.GetTypeObject(typeof(SalaryItem))).IsExistSalaryCategoryName(newName);
				}
				if (haveName == true)
				{
					lberrmsg.Text = HRResource.GetResource("修改失败！该类别名称已经存在", "009024037207");
					return;
				}
				// Passed positionally to ModifySalaryCategory, so this order of ID, old code, new
				// code, name and remark must match that method's parameters.
				object[] values = new object[] { new Guid(strCategoryID), strOldCode, newCode, newName, newDesc };
				Kingdee.ERP.HRMS.Common.RunInTransaction objRI = new Kingdee.ERP.HRMS.Common.RunInTransaction();
			    RunInTransactionWithParamsDelegate objRIP = objSal.ModifySalaryCategory;
				objRI.Run(objRIP, values);
			}
			catch (Exception Exp)
			{
				string strErrMsg = Server.UrlEncode(HRResource.GetResource("修改类别失败！", "009024037201"));
				string strSysErr = Exp.Message;
				// The localized message is URL-encoded and joined to the raw exception text by a
				// tilde in the ErrMsg query value.
				string page = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErrMsg + "~" + strSysErr;
				this.Response.Redirect(page);
				return;
			}
			// Reached only when every check passed and the transaction returned without throwing;
			// the script sets the dialog's return flag and closes the window.
			lbscript.Text = "m_dictReturn=true;window.close()";
		}
	}
}
