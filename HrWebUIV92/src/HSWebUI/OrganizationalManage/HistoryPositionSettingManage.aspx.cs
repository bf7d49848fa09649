/*
 * Edits one year's monthly staffing numbers for a position in a history record, opened with
 * PositionId, RowID and mode in the query string. The first request stores those values in view
 * state and fills a year list running from the position's creation year to the current year. It
 * then draws a month header table and a row of twelve text boxes; in edit mode it fills the boxes
 * and locks the year from the stored record. The text boxes are built only on the first request,
 * so the OK handler takes the year and a pipe-separated list of month values from hidden fields.
 * Saving runs in a transaction, and a change to the current year also updates the position's
 * number from this month's value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemManager;
using Kingdee.ERP.Web.UI.WebControls;

namespace HSWebUI.OrganizationalManage
{
	/// <summary>
	/// 岗位历史分编修改.
	/// </summary>
	public class HistoryPositionSettingManage : KDBasePage
	{
		protected System.Web.UI.WebControls.TextBox txtPosName;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.Table tableHeader;
		protected System.Web.UI.WebControls.Table myTable;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		protected System.Web.UI.WebControls.CheckBox rbnContinue;
		/// <summary>
		/// hdMonthValue and hdYearValue carry the values read when OK is clicked; hdStartYear and
		/// hdStartMonth receive the position's creation year and month in Init_DropDownList.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdMonthValue;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdYearValue;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartYear;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartMonth;
		protected System.Web.UI.WebControls.Literal ltscript;

		#region 属性

		/// <summary>
		/// 岗位ID
		/// </summary>
		protected Guid PositionId
		{
			// Returns Guid.Empty when nothing is stored or the stored text is empty; a non-empty
			// value that is not a valid GUID makes the Guid constructor throw.
			get
			{
				if (ViewState["PositionId"] != null && ViewState["PositionId"].ToString() != String.Empty)
				{
					return new Guid(ViewState["PositionId"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["PositionId"] = value;
			}
		}


		/// <summary>
		/// 是否是修改
		/// </summary>
		protected bool IsEdit
		{
			// Defaults to false when unset; a stored value is read back through its string form,
			// so only text that bool.Parse accepts, True or False, works here.
			get
			{
				if (ViewState["IsEdit"] != null && ViewState["IsEdit"].ToString() != String.Empty)
				{
					return bool.Parse(ViewState["IsEdit"].ToString());
				}
				else
				{
					return false;
				}
			}
			set
			{
				ViewState["IsEdit"] = value;
			}
		}


		/// <summary>
		/// 修改纪录的行ID
		/// </summary>
		protected Guid RowID
		{
			// Identifies the history record to edit, Guid.Empty when unset;
			// Init_ChildControlsValue loads the record by it and btnOk_Click passes it to the
			// save.
			get
			{
				if (ViewState["RowID"] != null && ViewState["RowID"].ToString() != String.Empty)
				{
					return new Guid(ViewState["RowID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				ViewState["RowID"] = value;
			}
		}

		#endregion

		#region 页面初始化

		/// <summary>
		/// 页面初始化.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HistoryPositionSettingManage));
            if (!IsPostBack)
            {
                // Only the exact text Edit, after trimming, turns on edit mode; the comparison is
                // case-sensitive, so edit leaves the page in add mode.
                if (Page.Request["mode"] != null && Page.Request["mode"].ToString() != string.Empty && 
                    Page.Request["mode"].ToString().Trim() == "Edit")
                {
                    
                    IsEdit = true;
                }

                //取得父类中传递过来的参数值
                if (Page.Request["PositionId"] != null && Page.Request["PositionId"].ToString() != string.Empty)
                {
                    // PositionId is kept in view state so that postbacks, including the save in
                    // do_save, still know the position after this first request.
                    PositionId = new Guid(Page.Request["PositionId"].ToString());
                    Position pst=new Position(PositionId);
                    txtPosName.Text = pst.Name;
                    //设置编辑状态下的修改行的Id
                    if (Page.Request["RowID"] != null && Page.Request["RowID"].ToString() != string.Empty)
                    {
                        // RowID is read only inside the PositionId branch, so a RowID sent without
                        // a PositionId is ignored.
                        RowID = new Guid(Page.Request["RowID"].ToString());
                    }
                }
                // Everything Init_Page builds happens only on the first request; the dynamic cells
                // are not recreated on postback.
                Init_Page();
            }
            // Button captions are set on every request, postbacks included.
            btnOk.Text = HRResource.GetResource("确定", "009019027594");
            btnCancel.Text = HRResource.GetResource("取消", "009019027595");

		}

		#endregion

		#region 初始化界面

		/// <summary>
		/// 初始化界面.
		/// </summary>
		private void Init_Page()
		{
			// The year list must be filled before Init_ChildControlsValue, which selects an item
			// by index.
			Init_DropDownList();

			#region Init Table
			tableHeader.CssClass = "content";
			tableHeader.Style.Add("WIDTH", "100%");
			tableHeader.Style.Add("BORDER-COLLAPSE", "collapse");
			tableHeader.Style.Add("collapse", "400px");
			tableHeader.BorderColor = Color.FromName("#b0afab");
			tableHeader.CellSpacing = 0;
			tableHeader.CellPadding = 0;
			tableHeader.BorderWidth = 1;

			myTable.CssClass = "content";
			myTable.Style.Add("WIDTH", "100%");
			myTable.Style.Add("BORDER-COLLAPSE", "collapse");
			myTable.Style.Add("collapse", "400px");
			myTable.BorderColor = Color.FromName("#b0afab");
			myTable.CellSpacing = 0;
			myTable.CellPadding = 0;
			myTable.BorderWidth = 1;
			#endregion

			//初始化setting的表头
			AddTitleControl();

			// Edit mode hides and unchecks the continue-adding box and fills the cells from the
			// stored record; add mode builds empty cells and gives that box its caption.
			if (IsEdit == true)
			{
				rbnContinue.Visible = false;
				rbnContinue.Checked = false;
				//初始化控件的数值
				Init_ChildControlsValue();
			}
			else
			{
				//放置控件
				BuildChildControls();
				rbnContinue.Text = HRResource.GetResource("连续添加", "009019027590");
			}

		}

		#endregion

		#region 填充下拉列表

		/// <summary>
		/// 初始化控件内容.
		/// </summary>
		private void Init_DropDownList()
		{
            //填充年度下拉列表,从创建时间至今年分

            //当前年份
            int MaxYear = DateTime.Now.Year;
            int i = 0;      
		
			Position pst = new Position(PositionId); 
			//岗位创建的年份
            int CreateYear = pst.Description.CreateTime.Year;
            // The creation year and month are written into hidden fields for the page.
            hdStartYear.Value = CreateYear.ToString();
            hdStartMonth.Value = pst.Description.CreateTime.Month.ToString();
            //年份排列
            for (int j = MaxYear; j >= CreateYear; j--)
            {
                ddlYear.Items.Add(new ListItem(j.ToString(), i.ToString()));
                i = i + 1;
            }
		}

		#endregion

		#region Add Control

		/// <summary>
		/// 添加表头.
		/// </summary>
		private void AddTitleControl()
		{
			TableRow tr = new TableRow();
			tr.CssClass = "DataListTitle";

            // Twelve localized month names in calendar order; their positions match the text box
            // indexes 0 to 11 used for the input cells.
            string[] MonTitle = new string[] { HRResource.GetResource("一月", "009019029853"),HRResource.GetResource("二月", "009019029854"),HRResource.GetResource("三月", "009019029855"),
            HRResource.GetResource("四月", "009019029856"),HRResource.GetResource("五月", "009019029857"),HRResource.GetResource("六月", "009019029858"),
            HRResource.GetResource("七月", "009019029859"),HRResource.GetResource("八月", "009019029860"),HRResource.GetResource("九月", "009019029861"),
            HRResource.GetResource("十月", "009019029862"),HRResource.GetResource("十一月", "009019029863"),HRResource.GetResource("十二月", "009019029864")};

            TableCell tc;

            //加入
            for (int i = 0; i < MonTitle.Length; i++)
            {
                tc = CreateTableControlTitle(MonTitle[i]);
                tr.Cells.Add(tc);
            }
			// The header row goes into tableHeader, a table separate from myTable, which holds the
			// input cells.
			tableHeader.Rows.Add(tr);
		}

		/// <summary>
		/// 创建每个用于显示月份的表格的TD.
		/// </summary>
		/// <returns></returns>
		private TableCell CreateTableControlTitle(string title)
		{
			TableCell tc = new TableCell();
			tc.BorderWidth = new Unit("1px");
			// The 40px width is the same one given to each input cell.
			tc.Style.Add("WIDTH", "40px");
			tc.Text = title;
			tc.Wrap = false;
			tc.HorizontalAlign = HorizontalAlign.Center;
			return tc;
		}


        /// <summary>
        /// 构建存储编制数的界面
        /// </summary>
        private void BuildChildControls()
        {
            TableRow tr =new TableRow();
            
            TableCell tc = new TableCell();

            //加入
            for (int i = 0; i < 12; i++)
            {
                tc =  CreateTableChildControl(i);
                tr.Cells.Add(tc);
            }
            myTable.Controls.Add(tr);
        }

		/// <summary>
		/// 创建每个用于存储编制数的表格的TD.
		/// </summary>
		/// <returns></returns>
        private TableCell CreateTableChildControl(int index)
        {
            TableCell tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Style.Add("WIDTH", "40px");
            tc.HorizontalAlign = HorizontalAlign.Left;
            tc.BackColor = Color.FromName("#dfe3e6");

            TextBox tbModValue = new TextBox();
            // IDs run from 0_TextBox to 11_TextBox; both CreateTableChildControl overloads use
            // this scheme, so add and edit mode produce the same IDs.
            tbModValue.ID = index.ToString() + "_TextBox";
            tbModValue.Style.Add("WIDTH", "38px");
            tbModValue.Enabled = true;
            tc.Controls.Add(tbModValue);
            return tc;
        }

		#endregion

		#region Init Data

		/// <summary>
		/// 初始化控件的内容.
		/// </summary>
		private void Init_ChildControlsValue()
		{
            TableRow tr =new TableRow();
            TableCell tc = new TableCell();

			// Only the first row of the returned table is read; an empty result makes Rows[0]
			// throw.
			DataTable dtState=PositionSettingHistory.GetPosSetttingListByRowId(RowID);

            // Because item indexes count down from the current year, the index is the current year
            // minus the record's year: a record from one year back selects index 1. The list is
            // then disabled so only the month values can change.
            ddlYear.SelectedIndex = DateTime.Now.Year - int.Parse(dtState.Rows[0]["Year"].ToString());
            ddlYear.Enabled = false;

            // Columns Jan to Dec fill indexes 0 to 11 in order; a database null becomes an empty
            // string through ToString.
            tc = CreateTableChildControl(0, dtState.Rows[0]["Jan"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(1, dtState.Rows[0]["Feb"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(2, dtState.Rows[0]["Mar"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(3, dtState.Rows[0]["Apr"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(4, dtState.Rows[0]["May"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(5, dtState.Rows[0]["Jun"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(6, dtState.Rows[0]["Jul"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(7, dtState.Rows[0]["Aug"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(8, dtState.Rows[0]["Sep"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(9, dtState.Rows[0]["Oct"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(10, dtState.Rows[0]["Nov"].ToString());
            tr.Cells.Add(tc);

            tc = CreateTableChildControl(11, dtState.Rows[0]["Dec"].ToString());
            tr.Cells.Add(tc);

            myTable.Controls.Add(tr);
		}

		/// <summary>
		/// 创建历史记录子表格TD.
		/// </summary>
		/// <param name="monthValue">月份编制数.</param>
		/// <returns></returns>
        private TableCell CreateTableChildControl(int index,string monthValue)
        {
            TableCell tc = new TableCell();
            tc.BorderWidth = new Unit("1px");
            tc.Style.Add("WIDTH", "40px");
            tc.HorizontalAlign = HorizontalAlign.Left;
            tc.BackColor = Color.FromName("#dfe3e6");

            TextBox tbModValue = new TextBox();
            tbModValue.ID = index.ToString() + "_TextBox";
            // Same cell as the one-argument overload, except the box starts with the stored month
            // value.
            tbModValue.Text = monthValue;
            tbModValue.Style.Add("WIDTH", "38px");
            tbModValue.Enabled = true;
            tc.Controls.Add(tbModValue);
            return tc;
        }
		#endregion

		#region OK Button

		/// <summary>
		/// 保存用户点击的操作.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The values come from hidden fields because the dynamic text boxes are not rebuilt on
			// postback.
			string Year = hdYearValue.Value;
            string MonthValues = hdMonthValue.Value;
            // The split must give at least twelve parts; fewer makes the indexing below throw
            // inside the try, which is reported as a save failure.
            string[] MonValue = MonthValues.Split('|');
			try
			{
				RunInTransaction fr = new RunInTransaction();
				RunInTransactionWithParamsDelegate cb = new RunInTransactionWithParamsDelegate(do_save);
				// The arguments reach do_save as objlist in this order: RowID, Year, then January
				// to December at positions 2 to 13.
				fr.Run(cb, RowID, Year, MonValue[0], MonValue[1], MonValue[2], MonValue[3], MonValue[4],MonValue[5],
                MonValue[6],MonValue[7],MonValue[8],MonValue[9],MonValue[10],MonValue[11]);
				fr.Dispose();
			}

			catch (Exception ex)
			{
				// Any failure, including a parse error from do_save, shows a warning with the
				// exception message and returns before the window-closing script is set.
				Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn",HRResource.GetResource("保存失败！","009019027670") , ex.Message));
				return;
			}
			// Reached only on success: sets pageReturnValue for the opener and closes the dialog.
			ltscript.Text="pageReturnValue=true;window.close();";
		}

        private void do_save(params object[] objlist)
        {
			PositionSettingHistory pos=new PositionSettingHistory();
			// This local RowID hides the property; it holds the value btnOk_Click passed from that
			// property.
			Guid RowID = new Guid(objlist[0].ToString());
			string Year = objlist[1].ToString();
			// Month values are passed as the posted strings, empty ones included.
			pos.UpdatePosSetting(RowID, Year, objlist[2].ToString(),objlist[3].ToString(),objlist[4].ToString(), objlist[5].ToString(), objlist[6].ToString(),objlist[7].ToString(),objlist[8].ToString(), objlist[9].ToString(), objlist[10].ToString(), objlist[11].ToString(), objlist[12].ToString(), objlist[13].ToString());

            //如果当前修改的是当年的编制数，则更新岗位表中的数值
            if (DateTime.Now.Year.ToString() == Year)
            {
                //当前月份
                int CurrentMonth = DateTime.Now.Month;
                
				

                //如果状态表中当前月份有编制值则更新岗位中的编制值
                if (objlist[CurrentMonth+1].ToString() != String.Empty)
                {
                    // Month m sits at objlist[m + 1]: in March CurrentMonth is 3 and objlist[4]
                    // holds the March value. A non-numeric value makes int.Parse throw, and
                    // btnOk_Click turns that into the save-failure warning.
                    Position.UpdateNumber(PositionId, int.Parse(objlist[CurrentMonth+1].ToString()), DateTime.Now.Date);
                }
            }
        }

		#endregion

		/// <summary>
		/// OnInit.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
		}		
	}
}
