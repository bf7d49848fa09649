/*
 * Code-behind for a dialog that records books being returned. A book is loaded either from a
 * borrow record Guid passed as ItemID on the first request, or from a book code typed into
 * txtCode. Either path fills the book fields, binds drpLender to the book's borrowers with
 * BookBorrowID as each item's value, and copies the selected record's date and amount into the
 * date and number fields. Changing the lender reloads those fields. OKBtn_Click reduces or deletes
 * the selected borrow record, then writes script into ltscript that reports success and closes the
 * window. The constructor hooks Page_Init, which calls InitializeComponent to attach the handlers.
 */
namespace HrWebUIV92.TRManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class BookBorrowReturn : KDBasePage
    {
        protected KDErpButton CancleBtn;
        protected TextBox txtName;
        protected KDErpButton OKBtn;
        protected HtmlInputHidden logid;
        protected HtmlInputText lbShowText;
        protected HtmlInputHidden PageSize;
        protected DropDownList drpCategory;
        protected CompareValidator CompareValidator1;
        protected TextBox txtCode;
        protected TextBox txtPublishRoom;
        protected TextBox txtAuthor;
        protected TextBox txtQuantity;
        protected HtmlInputHidden Path;
        protected TextBox txtNumber;
        protected HtmlInputHidden hdLendTime;
        protected HtmlInputHidden checkid;
        protected LinkButton lbSave;
        protected DropDownList drpLender;
        protected TextBox txtReNumber;
        protected HtmlInputText txtCodeErr;
        protected Literal ltscript;

        public BookBorrowReturn()
        {
            base.Page.Init += new EventHandler(this.Page_Init);
        }

        private void InitializeComponent()
        {
            this.txtCode.TextChanged += new EventHandler(this.txtCode_TextChanged);
            this.drpLender.SelectedIndexChanged += new EventHandler(this.drpLender_SelectedIndexChanged);
            this.OKBtn.Click += new EventHandler(this.OKBtn_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.CancleBtn.Text = HRResource.GetResource("取消", "009039044262");
            this.OKBtn.Text = HRResource.GetResource("确定", "009039044261");
        }

        /// <summary>
        /// The returned amount is taken from txtReNumber. A value that cannot be parsed, or a
        /// failure while loading, deleting or saving the record, is caught below.
        /// </summary>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            if (this.drpLender.Items.Count > 0)
            {
                try
                {
                    Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow borrow = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow(new Guid(this.drpLender.SelectedItem.Value));
                    int returnAmount = 0;
                    // A blank return count leaves the borrow record as it is.
                    if (this.txtReNumber.Text.Trim() != "")
                    {
                        returnAmount = int.Parse(this.txtReNumber.Text.Trim());
                        // For example, with BorrowAmount 5, a return of 5 or 7 deletes the record,
                        // while a return of 2 saves it with 3 still borrowed.
                        if (returnAmount >= borrow.BorrowAmount)
                        {
                            borrow.Delete();
                            // This reloads the book from txtCode, so the lender list is bound
                            // again after the deletion.
                            this.BookCode_TextChanged();
                        }
                        else
                        {
                            borrow.BorrowAmount -= returnAmount;
                            borrow.Save();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Both parts are URL-encoded and joined with "~" into the single ErrMsg query
                    // value. The redirect and return skip the success script.
                    string errTitle = base.Server.UrlEncode(HRResource.GetResource("还书失败！", "009039044310"));
                    string errMessage = base.Server.UrlEncode(exception.Message);
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errTitle + "~" + errMessage;
                    base.Response.Redirect(url);
                    return;
                }
                // The script shows the alert, sets m_dictReturn to true and then closes the
                // window.
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 还书成功！", "009039044311") + "');m_dictReturn=true;window.close();";
            }
        }
                        

        private void Page_Init(object sender, EventArgs e)
        {
            this.InitializeComponent();
        }

        private void Page_Load(object sender, EventArgs e)
        {

            base.PrepareResources(typeof(BookBorrowReturn));
            lbShowText.Style.Add("display", "none");
            this.txtCodeErr.Visible = false;
            // ItemID is set to empty on every load and filled only on the first request, so
            // CurrentBook only has an ID to use during that request.
            this.ViewState["ItemID"] = "";
            txtCodeErr.Value = HRResource.GetResource("无此图书编号！", "009039044307");
            lbShowText.Value = HRResource.GetResource("还书操作成功！", "009039044309");
            CompareValidator1.ErrorMessage = HRResource.GetResource("还书数量大于借书数量", "009039044312");
            if (!base.IsPostBack)
            {
                // Today's date is the default until a borrow record supplies its own date.
                this.hdLendTime.Value = DateTime.Today.ToString();
                // The ItemID value is parsed with new Guid in CurrentBook, so it must be a Guid
                // string.
                if ((base.Request["ItemID"] != null) && (base.Request["ItemID"] != ""))
                {
                    this.ViewState["ItemID"] = base.Request["ItemID"];
                    CurrentBook();
                }
            }
        }
        /// <summary>
        /// Looks the book up by its trimmed code. If no book is found, every field is cleared and
        /// each list is left with a single blank item.
        /// </summary>
        protected void BookCode_TextChanged()
        {
            Book book = Book.GetBook(this.txtCode.Text.Trim());
            if (book == null)
            {
                this.txtCodeErr.Visible = true;
                this.txtName.Text = "";
                this.drpCategory.Items.Clear();
                this.drpCategory.Items.Add(new ListItem("", ""));
                this.txtAuthor.Text = "";
                this.txtPublishRoom.Text = "";
                this.txtQuantity.Text = "";
                this.drpLender.Items.Clear();
                this.drpLender.Items.Add(new ListItem("", ""));
            }
            else
            {
                this.txtCodeErr.Visible = false;
                this.txtName.Text = book.Name;
                BookCategory category = new BookCategory(book.CategoryID);
                this.drpCategory.Items.Clear();
                this.drpCategory.Items.Add(new ListItem(category.Name, category.ID.ToString()));
                this.txtAuthor.Text = book.Author;
                this.txtPublishRoom.Text = book.PublishHourse;
                // The available count is the total minus the amount lent out. For example, 10
                // copies with 3 borrowed shows 7.
                this.txtQuantity.Text = Convert.ToString(book.TotalAmount - book.BorrowedTotal);
                this.drpLender.DataValueField = "BookBorrowID";
                this.drpLender.DataTextField = "Name";
                this.drpLender.DataSource = book.Borrower;
                this.drpLender.DataBind();
                // After DataBind the first borrower is selected. Their record fills the date and
                // borrowed count, and the return count defaults to the full borrowed amount.
                if (this.drpLender.Items.Count > 0)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow borrow = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow(new Guid(this.drpLender.SelectedItem.Value));
                    this.hdLendTime.Value = borrow.BorrowDate.Date.ToString();
                    this.txtNumber.Text = borrow.BorrowAmount.ToString();
                    this.txtReNumber.Text = borrow.BorrowAmount.ToString();
                }
            }
        }
        /// <summary>
        /// Loads the borrow record named by ItemID, then its book, and fills the same fields as a
        /// code lookup. The difference is that the lender list is set to that record instead of the
        /// first borrower.
        /// </summary>
        protected void CurrentBook()
        {
            if (this.ViewState["ItemID"].ToString() != "")
            {
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow borrow = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow(new Guid(this.ViewState["ItemID"].ToString()));
                Book book = new Book(borrow.BookID);
                if (book != null)
                {
                    this.txtCode.Text = book.Number;
                    this.txtName.Text = book.Name;
                    BookCategory category = new BookCategory(book.CategoryID);
                    this.drpCategory.Items.Add(new ListItem(category.Name, category.ID.ToString()));
                    this.txtAuthor.Text = book.Author;
                    this.txtPublishRoom.Text = book.PublishHourse;
                    this.txtQuantity.Text = Convert.ToString(book.TotalAmount - book.BorrowedTotal);
                    this.drpLender.DataValueField = "BookBorrowID";
                    this.drpLender.DataTextField = "Name";
                    this.drpLender.DataSource = book.Borrower;
                    this.drpLender.DataBind();
                    // Both sides are lower-cased, so the match does not depend on letter case, and
                    // itemIndex tracks the position of the matching item.
                    int itemIndex = 0;
                    foreach (ListItem item in this.drpLender.Items)
                    {
                        if (item.Value.ToLower() == borrow.ID.ToString().ToLower())
                        {
                            this.drpLender.SelectedIndex = itemIndex;
                        }
                        itemIndex++;
                    }
                    this.hdLendTime.Value = borrow.BorrowDate.Date.ToString();
                    this.txtNumber.Text = borrow.BorrowAmount.ToString();
                    this.txtReNumber.Text = borrow.BorrowAmount.ToString();
                }
            }
        }

        /// <summary>
        /// This is wired to the text box's TextChanged event in InitializeComponent.
        /// </summary>
        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            this.BookCode_TextChanged();
        }

        /// <summary>
        /// Reloads the date and counts for the newly chosen borrow record, which resets the return
        /// count to that record's full borrowed amount.
        /// </summary>
        private void drpLender_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpLender.Items.Count > 0)
            {
                Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow borrow = new Kingdee.ERP.HRMS.BusinessFacade.TRSystem.BookBorrow(new Guid(this.drpLender.SelectedItem.Value));
                this.hdLendTime.Value = borrow.BorrowDate.Date.ToString();
                this.txtNumber.Text = borrow.BorrowAmount.ToString();
                this.txtReNumber.Text = borrow.BorrowAmount.ToString();
            }
        }
    }
}
