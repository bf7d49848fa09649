/*
 * Adds, edits or views one book record in a pop-up page; an empty "logid" request value means add,
 * anything else is the book's Guid. The constructor hooks Page_Init, which wires the OK click and
 * Page_Load. On first load, Page_Load loads the user's permission ranges into RangsCode, binds the
 * category list, and in edit mode copies the Book into the controls, disabling them when
 * flag=view. OKBtn_Click reads logid.Value to choose between insert and update. Both paths check
 * the code is unique with HasBookCode, build the Book from the controls and save it. They report
 * the outcome through lbShowText, ltscript script or a redirect to the error page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 图书信息编辑
    /// </summary>
    public partial class BookEdit : KDBasePage
    {
        protected KDErpButton btn_cancel_1;
        /// <summary>
        /// 图书名称
        /// </summary>
        protected TextBox txtName;
        /// <summary>
        /// 管理部门
        /// </summary>
        protected TextBox txtUnit;
        protected KDErpButton OKBtn;
        protected HtmlInputHidden logid;
        /// <summary>
        /// 连续添加图书
        /// </summary>
        protected CheckBox cbContinue;
        /// <summary>
        /// 用来由js脚本控制显示成功保存的消息
        /// </summary>
        protected HtmlInputText lbShowText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden PageSize;
        protected DropDownList drpCategory;
        /// <summary>
        /// 图书说明
        /// </summary>
        protected TextBox txtContent;
        protected System.Web.UI.HtmlControls.HtmlInputButton CancleBtn;
        /// <summary>
        /// 图书编码
        /// </summary>
        protected TextBox txtCode;
        /// <summary>
        /// 出版社
        /// </summary>
        protected TextBox txtPublishRoom;
        /// <summary>
        /// 作者
        /// </summary>
        protected TextBox txtAuthor;
        /// <summary>
        /// 价格
        /// </summary>
        protected TextBox txtPrice;
        /// <summary>
        /// 图书数量
        /// </summary>
        protected TextBox txtQuantity;
        /// <summary>
        /// 出版日期
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPublishTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        /// <summary>
        /// Filled only on the first load, from WebUtils.GetUserPermissionRanges;
        /// GetRangeCodesString reads it at that time.
        /// </summary>
        private string[] _rangs;
        /// <summary>
        /// Stored in ViewState so the joined range codes survive postbacks; Page_Load sets it on
        /// first load, and the getter expects that entry to be present.
        /// </summary>
        protected string RangsCode
        {
            get { return ViewState["RangsCode"].ToString(); }
            set { ViewState["RangsCode"] = value; }
        }
        protected System.Web.UI.HtmlControls.HtmlInputHidden CompanyCode;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected RegularExpressionValidator quantity_REV;
        protected RegularExpressionValidator price_REV;

        /// <summary>
        /// A Page's Page property refers to the page itself, so this subscribes Page_Init to the
        /// page's own Init event; that event wires the remaining handlers.
        /// </summary>
        public BookEdit()
        {
            this.Page.Init += new System.EventHandler(this.Page_Init);
        }

        /// <summary>
        /// Validator messages and the hidden success text are set on every request, so they are
        /// ready on postbacks as well.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            #region 修改文字用
            PrepareResources(typeof(BookEdit));
            quantity_REV.ErrorMessage = HRResource.GetResource("您输入的图书数量不能超过9位！", "009039056943");
            price_REV.ErrorMessage = HRResource.GetResource("必须为小于等于9位的非负整数或保留两位小数！", "009039056861");
            #endregion
            // The status text is hidden by default on every request; only the "continue" redirect,
            // a continued save or a duplicate-code failure show it.
            lbShowText.Style.Add("display", "none");
            lbShowText.Value = HRResource.GetResource("您输入的内容已成功保存！", "009039044330");
            if (!Page.IsPostBack)
            {
                cbContinue.Text = HRResource.GetResource("连续添加", "009039044254");
                // The permission ranges are looked up for this fixed function Guid.
                Guid func = new Guid("8a2c18f2-13a6-4c05-a39f-fc672a6c5a73");
                this._rangs = WebUtils.GetUserPermissionRanges(func);

                this.RangsCode = GetRangeCodesString();

                string logId = Request["logid"];
                // Defaults the publish date to today; edit mode overwrites it with the stored date
                // or empties it.
                this.hdPublishTime.Value = DateTime.Today.ToString();

                #region 填充图书类别下拉列表
                // The categories must be bound before the edit branch, because that branch finds
                // the book's category by searching these items.
                DataTable dt = BookCategory.GetList();
                this.drpCategory.DataValueField = "ID";
                this.drpCategory.DataTextField = "Name";
                this.drpCategory.DataSource = dt;
                this.drpCategory.DataBind();
                #endregion
                // An empty logid means add mode; the hidden field then holds "", and OKBtn_Click
                // tests for that value on postback.
                if (logId == null || logId == "")
                {
                    this.logid.Value = "";
                    cbContinue.Visible = true;
                    // "continue=yes" asks the page to show the success message and keep the
                    // continue box ticked.
                    if (Request["continue"] == "yes")
                    {
                        lbShowText.Style.Remove("display");//显示
                        lbShowText.Style.Add("display", "stock");//成功保存的消息
                        cbContinue.Checked = true;
                    }
                }
                else
                {
                    // The Guid is also kept in the hidden logid field, so OKBtn_Click knows on
                    // postback which book to update.
                    this.logid.Value = logId;
                    Guid bookId = new Guid(logid.Value);
                    Book book = new Book(bookId);
                    //填充控件
                    this.txtName.Text = book.Name;
                    this.txtCode.Text = book.Number;
                    //定位图书类别所在的位置
                    for (int i = 0; i < drpCategory.Items.Count; i++)
                    {
                        // Matches by the Guid's string form against each item's value; if nothing
                        // matches, the list keeps its default first item.
                        if (this.drpCategory.Items[i].Value == book.CategoryID.ToString())
                        {
                            this.drpCategory.SelectedIndex = i;
                            break;
                        }
                    }
                    this.txtContent.Text = book.Content;
                    this.txtPublishRoom.Text = book.PublishHourse;
                    // A stored DateTime.MinValue means the book has no publish date, so the hidden
                    // field is left empty; OKBtn_Click writes it back the same way.
                    if (book.PublishDate.Date != DateTime.MinValue)
                    {
                        this.hdPublishTime.Value = book.PublishDate.Date.ToString();
                    }
                    else
                    {
                        this.hdPublishTime.Value = "";
                    }
                    this.txtAuthor.Text = book.Author;
                    this.txtPrice.Text = book.Price.ToString();
                    this.txtQuantity.Text = book.TotalAmount.ToString();
                    // The managing unit shows by name, while its ID goes into hdUnitId; saving
                    // reads hdUnitId, not the text box.
                    OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(book.UnitID);
                    this.txtUnit.Text = org.Name;

                    this.hdUnitId.Value = org.ID.ToString();
                    // View mode disables the inputs and hides OK, so the page cannot submit
                    // changes.
                    if (Request.QueryString["flag"] == "view")
                    {
                        this.txtName.Enabled = false;
                        this.txtCode.Enabled = false;
                        this.drpCategory.Enabled = false;
                        this.txtContent.Enabled = false;
                        this.txtPublishRoom.Enabled = false;
                        this.txtAuthor.Enabled = false;
                        this.txtPrice.Enabled = false;
                        this.txtQuantity.Enabled = false;
                        this.hdPublishTime.EnableViewState = false;
                        this.txtUnit.Enabled = false;
                        this.OKBtn.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Wires OKBtn_Click and Page_Load and sets the button captions; it runs from Init, so Load
        /// is already subscribed when it fires.
        /// </summary>
        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009039044262");
            this.OKBtn.Text = HRResource.GetResource("确定", "009039044261");
        }
        #endregion

        /// <summary>
        /// 保存图书信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            // An empty hidden logid selects insert; any other value is parsed as the Guid of the
            // book to update.
            if (this.logid.Value == "")
            {
                #region 新增时
                // Returns before saving if the code is already used; HasBookCode has already shown
                // the red message.
                if (HasBookCode())
                {
                    return;
                }
                try
                {
                    Book book = new Book();
                    #region 保存
                    book.ID = Guid.NewGuid();
                    book.Number = this.txtCode.Text.Trim();
                    book.Name = this.txtName.Text.Trim();
                    book.CategoryID = new Guid(drpCategory.SelectedItem.Value);
                    book.Content = this.txtContent.Text.Trim();
                    book.PublishHourse = this.txtPublishRoom.Text.Trim();
                    // An empty publish date is saved as DateTime.MinValue, the same marker
                    // Page_Load reads as "no date".
                    if (this.hdPublishTime.Value != "")
                    {
                        book.PublishDate = DateTime.Parse(this.hdPublishTime.Value);
                    }
                    else
                    {
                        book.PublishDate = DateTime.MinValue;
                    }
                    book.Author = this.txtAuthor.Text.Trim();
                    // A blank price or quantity leaves the new Book's own default value for that
                    // field.
                    if (this.txtPrice.Text.Trim() != "")
                    {
                        book.Price = decimal.Parse(this.txtPrice.Text.Trim());
                    }
                    if (this.txtQuantity.Text.Trim() != "")
                    {
                        // A new book starts with its current amount equal to its total amount,
                        // since none are lent out yet.
                        book.TotalAmount = int.Parse(this.txtQuantity.Text.Trim());
                        book.CurrentAmount = int.Parse(this.txtQuantity.Text.Trim());
                    }
                    book.UnitID = new Guid(this.hdUnitId.Value);
                    book.Save();
                    #endregion
                }
                catch (Exception ex)
                {
                    string arg1 = Server.UrlEncode(HRResource.GetResource("新增图书失败！", "009039044361"));
                    string arg2 = Server.UrlEncode(ex.Message);
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + arg1 + "~" + arg2;
                    Response.Redirect(url);
                    return;
                }
                // With continue ticked, the text fields are cleared and a green message is shown.
                // Category, publish date and unit are kept, and logid stays "" so the next save
                // adds another book.
                if ((this.cbContinue.Checked))
                {
                    this.txtAuthor.Text = "";
                    this.txtCode.Text = "";
                    this.txtContent.Text = "";
                    this.txtName.Text = "";
                    this.txtPrice.Text = "";
                    this.txtPublishRoom.Text = "";
                    this.txtQuantity.Text = "";
                    lbShowText.Style.Remove("display");//显示
                    lbShowText.Style.Add("display", "stock");//成功保存的消息
                    lbShowText.Style.Add("color", "green");//成功保存的消息
                    lbShowText.Attributes["class"] = "EditStatusTitleNo";//成功保存的消息
                    this.lbShowText.Value = HRResource.GetResource("保存成功！", "009039044259");
                }
                else
                {
                    // Without continue, the script written here tells the opener window the page
                    // returned and then closes it.
                    Window_Close();
                }
                #endregion
            }
            else
            {
                #region 修改时
                //获得编辑的图书对象
                Book book;
                book = new Book(new Guid(logid.Value));
                // Uniqueness is checked only when the code changed, so keeping the book's own code
                // does not match itself.
                if (book.Number != this.txtCode.Text.Trim() && HasBookCode())
                {
                    return;
                }
                // A blank quantity counts as 0 and is then held to the same rule against the
                // borrowed count.
                int boNum = 0;
                if (this.txtQuantity.Text.Trim() != "")
                {
                    boNum = int.Parse(this.txtQuantity.Text.Trim());
                }
                // The total may not drop below the copies already lent; for example, with 3 lent,
                // entering 2 alerts with the count 3 and does not save.
                if (boNum < book.BorrowedTotal)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 修改图书数量必须大于等于图书已借出数量", "009039044362") + book.BorrowedTotal.ToString() + HRResource.GetResource("！ ", "009039044363") + "');";
                    return;
                }
                try
                {
                    #region 保存
                    book.Number = this.txtCode.Text.Trim();
                    book.Name = this.txtName.Text.Trim();
                    book.CategoryID = new Guid(drpCategory.SelectedItem.Value);
                    book.Content = this.txtContent.Text.Trim();
                    book.PublishHourse = this.txtPublishRoom.Text.Trim();
                    if (this.hdPublishTime.Value != "")
                    {
                        book.PublishDate = DateTime.Parse(this.hdPublishTime.Value);
                    }
                    else
                    {
                        book.PublishDate = DateTime.MinValue;
                    }
                    book.Author = this.txtAuthor.Text.Trim();
                    if (this.txtPrice.Text.Trim() != "")
                    {
                        book.Price = decimal.Parse(this.txtPrice.Text.Trim());
                    }
                    // Only TotalAmount is set from the input here; CurrentAmount keeps the value
                    // loaded with the book.
                    book.TotalAmount = boNum;
                    book.UnitID = new Guid(this.hdUnitId.Value);
                    book.Save();
                    #endregion
                }
                catch (Exception ex)
                {
                    string arg1 = Server.UrlEncode(HRResource.GetResource("修改图书失败！", "009039044364"));
                    string arg2 = Server.UrlEncode(ex.Message);
                    string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + arg1 + "~" + arg2;
                    Response.Redirect(url);
                    return;
                }
                ltscript.Text = "alert('" + HRResource.GetResource(" 修改成功! ", "009039044365") + "');";
                Window_Close();
                #endregion
            }
        }

        /// <summary>
        /// 获得用户拥有权限的公司编码，组装成一个string
        /// </summary>
        /// <returns>拥有权限的公司编码</returns>
        protected string GetRangeCodesString()
        {
            // Joins the ranges with commas, for example {"01","02"} gives "01,02", and an empty
            // array gives "". It needs _rangs set first, which Page_Load does just before calling
            // it.
            string result = string.Empty;
            for (int i = 0; i < this._rangs.Length; i++)
            {
                if (i != 0)
                {
                    result = result + "," + "";
                }
                result = result + this._rangs[i];
            }
            return result;
        }

        /// <summary>
        /// 判断是否已经存在此图书编码
        /// </summary>
        /// <returns>已经存在返回TRUE,否则返回FALSE</returns>
        private bool HasBookCode()
        {
            // Looks up the trimmed code in the text box; if it exists, the red failure message is
            // shown, so callers only need to return.
            if (Book.IsExistBook(this.txtCode.Text.Trim()))
            {
                lbShowText.Style.Remove("display");//显示
                lbShowText.Style.Add("display", "stock");
                lbShowText.Style.Add("color", "red");
                lbShowText.Attributes["class"] = "EditStatusTitleNo";
                this.lbShowText.Value = HRResource.GetResource("此图书编码已经存在，保存失败！", "009039044366");
                return true;
            }
            return false;
        }

        /// <summary>
        /// 修改在一个打开新窗口的标志变量m_dictReturn
        /// </summary>
        private void Window_Close()
        {
            // Sets m_dictReturn for the opening window to read as the result, then closes this
            // window.
            ltscript.Text = "m_dictReturn=true;window.close();";
        }
    }
}
