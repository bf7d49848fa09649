/*
 * Records a book loan for an employee. The user enters a book code, the page looks the book up
 * within the user's permission ranges, shows its details and available quantity, and the OK button
 * saves a borrow record. Handlers are wired in Page_Init, which the constructor attaches. Every
 * handler fetches the ranges again for the fixed competence GUID, because _rangs is an instance
 * field and the page object lasts only one request. After a save the form either clears itself for
 * the next loan, when continuous entry is checked, or emits script that closes the window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// BookBorrowLend 的摘要说明。
	/// </summary>
	public class BookBorrowLend : Kingdee.HR.Base.KDBasePage
	{   
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.CheckBox cbContinue;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton OKBtn;
		protected System.Web.UI.HtmlControls.HtmlInputHidden logid;
		protected System.Web.UI.HtmlControls.HtmlInputText lbShowText;
		protected System.Web.UI.HtmlControls.HtmlInputHidden PageSize;
		protected System.Web.UI.WebControls.DropDownList drpCategory;
		protected System.Web.UI.HtmlControls.HtmlInputButton CancleBtn;
		protected System.Web.UI.WebControls.TextBox txtPublishRoom;
		protected System.Web.UI.WebControls.TextBox txtAuthor;
		protected System.Web.UI.WebControls.TextBox txtQuantity;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Path;
		protected System.Web.UI.WebControls.TextBox txtNumber;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdLendTime;
		protected System.Web.UI.HtmlControls.HtmlImage Img1;
		protected System.Web.UI.WebControls.TextBox txtLender;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtLenderID;
		protected System.Web.UI.WebControls.Label txtCodeErr;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;
		protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// Runs on every request and first hides the status text box and the code error label, so
		/// they only show when a handler turns them on again later in the same request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(BookBorrowLend));
			this.lbShowText.Style.Add("display","none");
			txtCodeErr.Visible = false;
			txtCodeErr.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("无此图书编号！","009039044274");//无此图书编号！
			this.lbShowText.Value = Kingdee.ERP.HRMS.Common.HRResource.GetResource("借书操作成功！","009039044284");
			if(!IsPostBack)
			{
				cbContinue.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("连续添加","009039044254");//连续添加
				// The lend date is stored as DateTime.ToString text, and OKBtn_Click reads it back
				// with DateTime.Parse. The permission range string is computed only on this first
				// load.
				this.hdLendTime.Value = System.DateTime.Today.ToString();
				//get rang codes string
				this.RangsCode = this.GetRangeCodesString();	
			}
		}		

		/// <summary>
		/// Attaches Page_Init in the constructor; that is where InitializeComponent wires the
		/// control events and sets the button texts.
		/// </summary>
		public BookBorrowLend()
		{
			Page.Init += new System.EventHandler(this.Page_Init);
		}

		/// <summary>
		/// 范围code
		/// </summary>
		protected string RangsCode
		{
			// Kept in ViewState so the value survives postbacks; it is only assigned on the first
			// load.
			get{return this.ViewState["RangsCode"].ToString();}
			set{this.ViewState["RangsCode"] = value;}
		}
		/// <summary>
		/// 获得权限范围的字符型数组
		/// </summary>
		/// <returns></returns>
		protected string GetRangeCodesString()
		{
			// Fetches the ranges for this competence GUID, stores them in _rangs and joins them
			// with commas, e.g. ["A","B","C"] gives "A,B,C"; an empty array gives "".
			Guid competenceID = new Guid("0edccb9e-6c0e-49ba-80d6-da8a660c617f");
			_rangs = WebUtils.GetUserPermissionRanges(competenceID);
			string rangeCodes = string.Empty;
			for(int i=0;i<_rangs.Length;i++)
			{
				if(i!= 0)
					rangeCodes += ",";
				rangeCodes += _rangs[i];
			}
			return rangeCodes;
		}
		private string[] _rangs;
				
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}

		#region Web Form Designer generated code
		
		private void InitializeComponent()
		{    
			this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.btn_cancel_1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消","009039044262");
			this.OKBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009039044261");
		}
		#endregion

		private void txtCode_TextChanged(object sender, System.EventArgs e)
		{
			//Get Ranges String 		
			Guid competenceID = new Guid("0edccb9e-6c0e-49ba-80d6-da8a660c617f");
			_rangs = WebUtils.GetUserPermissionRanges(competenceID);

			// The filter matches the trimmed code exactly, with quotes doubled; when several books
			// match, only the first is used.
			string filter = "hr_tr_book.number ='" + txtCode.Text.Trim().Replace("'", "''") + "'";
			System.Collections.ArrayList arList = Book.GetBookArrayList(_rangs,filter,"");		
			if (arList.Count <1)
			{
				txtCodeErr.Visible = true;
				return ;
			}

			Book book = (Book)arList[0];
			txtName.Text  = book.Name;
			BookCategory bc = new BookCategory(book.CategoryID);
			// Items.Add appends the book's category as a name/ID entry; the list is only emptied
			// after a successful continuous-entry save.
			drpCategory.Items.Add( new ListItem( bc.Name , bc.ID.ToString() ) );
			txtAuthor.Text= book.Author;
			txtPublishRoom.Text = book.PublishHourse ;
			// Available copies are total minus borrowed, e.g. 10 and 4 give 6. At 10 and 10 the
			// result is 0, so the page shows an alert script and closes, and the quantity box
			// stays unfilled.
			int current = book.TotalAmount - book.BorrowedTotal;       
			if(current<=0)
			{
				ltscript.Text = "alert('"+ Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 该书已经全部借出","009039044285")+"');window.close();";
				return;
			}
			txtQuantity.Text = current.ToString();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			//Get Ranges String 	
			Guid competenceID = new Guid("0edccb9e-6c0e-49ba-80d6-da8a660c617f");
			// The lookup is repeated here so the borrow uses the book that matches the current
			// code text, not whatever details were left on screen.
			_rangs = WebUtils.GetUserPermissionRanges(competenceID);
			string filter = "hr_tr_book.number ='" + txtCode.Text.Trim().Replace("'", "''") + "'";
			System.Collections.ArrayList arList = Book.GetBookArrayList(_rangs,filter,"");		
			if (arList.Count <1)
			{
				txtCodeErr.Visible = true;
				return ;
			}
			// Parse failures of the amount, the date or the lender ID, and errors from Save, all
			// reach the catch, which redirects with the resource text and the message joined by
			// '~'.
			try
			{
				Book book = (Book)arList[0];
				BookBorrow borrow = new BookBorrow();
				borrow.ID = new Guid(Guid.NewGuid().ToString());
                borrow.BookID = book.ID;
                borrow.BorrowAmount = System.Int32.Parse(txtNumber.Text.Trim());
				borrow.BorrowDate = System.DateTime.Parse(hdLendTime.Value);
				borrow.EmpID = new System.Guid(this.txtLenderID.Value) ;
				borrow.Save();
				//Edit borrowbook
				int current = System.Int32.Parse(txtQuantity.Text.Trim()) - System.Int32.Parse(txtNumber.Text.Trim());
				// The shown quantity drops by the borrowed amount using the text box values, e.g.
				// 6 and 2 give 4; the book is not read again.
				txtQuantity.Text = current.ToString();
			}
			catch(Exception ec)
			{
				Response.Redirect("../ErrHandle/HumanSystemError.aspx?ErrMsg="+ Kingdee.ERP.HRMS.Common.HRResource.GetResource("借书失败！","009039044287")+"~"+ec.Message);
				return;
			}
			// With continuous entry checked, a green success note appears and the book fields are
			// cleared for the next code. Otherwise the script sets m_dictReturn to true and closes
			// the window.
			if(this.cbContinue.Checked)
			{
				this.lbShowText.Style.Remove("display");
				this.lbShowText.Style.Add("color","green");
				this.lbShowText.Style.Add("display","block");
				this.lbShowText.Attributes["class"] = "EditStatusTitleNo"; 
				this.lbShowText.Value = Kingdee.ERP.HRMS.Common.HRResource.GetResource("借书成功!","009039044288");
				txtAuthor.Text = "";
				txtCode.Text="";
				txtName.Text = "";
				txtPublishRoom.Text = "";
				txtQuantity.Text = "";
				drpCategory.Items.Clear();
			}
			else
			{
				this.ltscript.Text="m_dictReturn=true;window.close();";
			}
		}
	}
	
}
