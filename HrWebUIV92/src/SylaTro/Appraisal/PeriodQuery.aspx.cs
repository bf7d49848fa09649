/*
 * Lets the user search appraisal periods and pick one from a paged grid. Every request must carry
 * a Permission value, or Page_Load throws. The first load sets the column headers, fills the
 * field, operator and status lists, sets the page size to 15 and binds the grid. The grid asks
 * GetDatasource for rows. That method builds SQL from the status choice, the field, the operator
 * and the text: unfinished periods come from the solution and period tables, and finished ones
 * from APD_SolutionPeriod. The query button and a status change rebind the grid, while a field
 * change refills the operators.
 */
using System ;
using System.Data ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.HtmlControls ;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.Search;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
namespace SylaTro.Appraisal
{
	/// <summary>
	/// PeriodQuery 的摘要说明。
	/// </summary>
	public class PeriodQuery : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.DropDownList ddlField;
		protected System.Web.UI.WebControls.DropDownList ddlCompare;
		protected System.Web.UI.WebControls.TextBox txtValue;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodStatus;
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(PeriodQuery));
			//权限验证
			if(Request ["Permission"] == null || Request ["Permission"] == string.Empty)
				throw new ArgumentNullException("Permission");

			if (!IsPostBack)
			{
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称", "009036041312");//方案名称
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("周期名称", "009036042123");//周期名称
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("开始日期", "009036039977");//开始日期
                this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("截止日期", "009036040924");//截止日期

				// Init_DDLField must run first because Init_DDLCompare picks its operators from
				// the field index it sets.
				Init_DDLField();
				Init_DDLCompare();
				Init_DDLPeriodStatus();					
				this.dgItemList.PageSize = 15;
				this.dgItemList.RegisteRequireGenerateAttribute("name","PeriodName");		
				this.dgItemList.DataBind();
			}
		}
		#region 初始化页面
		private void Init_DDLField()
		{
            ddlField.Items.Add(new ListItem(HRResource.GetResource("方案名称", "009036041312"), "SolutionName"));//方案名称
            ddlField.Items.Add(new ListItem(HRResource.GetResource("周期名称", "009036042123"), "PeriodName"));//周期名称
            ddlField.Items.Add(new ListItem(HRResource.GetResource("开始日期", "009036039977"), "PeriodFrom"));//开始日期
            ddlField.Items.Add(new ListItem(HRResource.GetResource("截止日期", "009036040924"), "PeriodTo"));//截止日期
			// Defaults to PeriodName, so the operator list starts with the text operators.
			ddlField.SelectedIndex = 1;
		}

		private void Init_DDLCompare()
		{
			// Clearing first keeps repeated calls from piling up items when the field changes.
			ddlCompare.Items.Clear();

			// Relies on the field order: indices 0 and 1 are name fields and get Like operators,
			// while 2 and 3 are dates and get greater-than and less-than.
			if(ddlField.SelectedIndex < 2)
			{
				ddlCompare.Items.Add(new ListItem("等于", "="));
				ddlCompare.Items.Add(new ListItem("不等于", "<>"));
				ddlCompare.Items.Add(new ListItem("包含", "Like"));
				ddlCompare.Items.Add(new ListItem("不包含", "Not Like"));
				ddlCompare.SelectedIndex = 0;
			}
			else
			{
				ddlCompare.Items.Add(new ListItem("等于", "="));
				ddlCompare.Items.Add(new ListItem("不等于", "<>"));
				ddlCompare.Items.Add(new ListItem("大于", ">"));
				ddlCompare.Items.Add(new ListItem("小于", "<"));
				ddlCompare.SelectedIndex = 0;
			}
		}

		private void Init_DDLPeriodStatus()
		{
            ddlPeriodStatus.Items.Add(new ListItem(HRResource.GetResource("未考核完成", "009036043169"), "1"));//未考核完成
            ddlPeriodStatus.Items.Add(new ListItem(HRResource.GetResource("考核完成", "009036043170"), "2"));//考核完成

			// With no type the list starts on unfinished periods and stays editable.
			if(Request ["type"] == null || Request ["type"] == string.Empty)
			{
				ddlPeriodStatus.SelectedIndex = 0;
				return;
			}
			string periodtype = Request ["type"];
			if(periodtype == "showhistory")
			{
				// "showhistory" fixes the list on completed periods and disables it, so only
				// history can be searched.
				ddlPeriodStatus.SelectedIndex = 1;
				ddlPeriodStatus.Enabled = false;
			}
			else
			{
				ddlPeriodStatus.SelectedIndex = 0;
			}
		}
		#endregion

		#region 绑定列表

		/// <summary>
		/// 获取列表数据源
		/// </summary>
		/// <returns>包含列表数据源记录的 <see cref="DataTable"/> 对象</returns>
		protected DataTable GetDatasource()
		{
			//防查询字段注入式攻击
			try
			{
				string filter = txtValue.Text.Trim();

				if(filter.Length >0)
				{
					// Text containing a single quote or "--" shows an alert and returns an empty
					// table, so the grid shows no rows.
					if(filter.IndexOf("'") >-1 || filter.IndexOf("--") >-1)
					{
						ltscript.Text = "alert(\"对不起，你输入的查询条件存在有非法字符，如:'或--，请改正后再查询！\");";
						return new DataTable();
					}
				}
				// Clears any alert left over from an earlier query.
				ltscript.Text = "";

				//未考核完成的周期
				if(ddlPeriodStatus.SelectedValue=="1")
				{
					// @Filter is a text placeholder that is replaced with SQL fragment text, not a
					// query parameter; rows with status 3 are left out, and the newest solution
					// and then the newest period come first.
					string sql = @"
						SELECT A.ID As SolutionID,A.Name As SolutionName,B.ID As PeriodID,B.Name As PeriodName,
						B.Valid_From As PeriodFrom,B.Valid_TO As PeriodTo,A.valid_from As SolutionCreateDate
						FROM AP_Solutions A
						Inner Join AP_Periods B ON A.ID=B.Solution_ID
						WHERE B.Status <> 3	@Filter	
						ORDER BY A.valid_from Desc,B.Valid_From Desc";

					string filterString="";
					// For example, PeriodName with Like and the text "abc" appends " And B.Name
					// Like '%abc%' ".
					if(filter!="")
					{
						if(ddlField.SelectedValue=="SolutionName")
							filterString=" And A.Name " + GetFilterValue(ddlCompare.SelectedValue, filter);
						else if(ddlField.SelectedValue=="PeriodName")
							filterString=" And B.Name " + GetFilterValue(ddlCompare.SelectedValue, filter);
						else if(ddlField.SelectedValue=="PeriodFrom")
							filterString=" And B.Valid_From " + GetFilterValue(ddlCompare.SelectedValue, filter);
						else if(ddlField.SelectedValue=="PeriodTo")
							filterString=" And B.Valid_To " + GetFilterValue(ddlCompare.SelectedValue, filter);
					}
					sql=sql.Replace("@Filter", filterString);

					DataTable dt;
					DbUtils.RunSelectCommand(sql,out dt);
					return dt;
				}

				//考核完成的周期
				DataTable dtHistory;
				string sqlHistory = @"
						SELECT SolutionID,SolutionName,PeriodID,PeriodName,PeriodFrom,PeriodTo,SolutionCreateDate
						FROM APD_SolutionPeriod
						@Filter	
						ORDER BY SolutionCreateDate Desc,PeriodFrom Desc";

				string historyFilter="";
				if(filter!="")
				{
					// The field value is used directly as the column name, which matches the
					// view's column names; for example, SolutionName with "=" and "abc" gives "
					// Where SolutionName = 'abc' ".
					historyFilter=" Where " + ddlField.SelectedValue + GetFilterValue(ddlCompare.SelectedValue, filter);
				}
				sqlHistory=sqlHistory.Replace("@Filter", historyFilter);

				DbUtils.RunSelectCommand(sqlHistory,out dtHistory);
				return dtHistory;
			}
			catch
			{
				// Any failure, including from the query, yields an empty grid instead of an error
				// page.
				return new DataTable();
			}
		}
		#endregion

		/// <summary>
		/// Like and Not Like wrap the value in % on both sides, and every other operator just
		/// quotes it; for example, "&lt;&gt;" with "abc" gives " &lt;&gt; 'abc' ".
		/// </summary>
		private string GetFilterValue(string compare, string filterValue)
		{
			string filterStr = "";
			switch(compare)
			{
				case "Like":
				case "Not Like":
					filterStr = " " + compare + " '%" + filterValue + "%' ";
					break;
				default:
					filterStr = " " + compare + " '" + filterValue + "' ";
					break;
			}
			return filterStr;
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid dgsender = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			dgsender.DataSource = this.GetDatasource();
			// Both queries alias the period key as PeriodID, so either result can be keyed the
			// same way.
			dgsender.DataKeyField="PeriodID";
		}

		#region Web 窗体设计器生成的代码
		
		override protected void OnInit(EventArgs e)
		{
			
			// Handlers are attached before the base initialisation runs.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlPeriodStatus.SelectedIndexChanged += new System.EventHandler(this.ddlPeriodStatus_SelectedIndexChanged);
			this.ddlField.SelectedIndexChanged += new System.EventHandler(this.ddlField_SelectedIndexChanged);
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");//取消
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");//确定
		}
		#endregion

		#region 查询
		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			// Rebinding runs GetDatasource again with the current inputs.
			this.dgItemList.DataBind();
		}
		#endregion

		private void ddlField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching between name and date fields swaps the operators and resets them to
			// equals.
			Init_DDLCompare();
		}

		private void ddlPeriodStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds right away so the grid switches between unfinished and completed periods.
			this.dgItemList.DataBind();
		}
	}
}
