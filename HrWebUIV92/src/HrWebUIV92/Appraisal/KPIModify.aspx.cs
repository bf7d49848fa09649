/*
 * Edits one KPI. Every request reloads the user-defined field definitions into dt and builds a
 * label and text box row for each field. It then parses categoryId and kpiId from the query string
 * and loads the KPI row into dr; if either value is missing, it emits script that alerts and
 * closes the window. InitText fills the form on the first request only. lknSave_Click rechecks
 * uniqueness and field lengths, then stores the KPI with its user-field values, redirecting to an
 * error page on any exception. All feedback to the browser is script written into ltscript.
 */
using System;
using System.Collections;
using System.Data;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.Web.UI.WebControls;
namespace HrWebUIV92.Appraisal
{
	public class KPIModify : KDBasePage
	{
		protected KDErpButton btn_sure_1;
		protected KDErpButton btn_cancel_1;
		protected CheckBox cbxContinueAdd;
		protected Literal ltscript;
		protected TextBox txtStandard;
		protected TextBox txtCode;
		protected TextBox txtContent;
		protected Table table;
		protected LinkButton lknSave;
		/// <summary>
		/// 该栏目的编号ID
		/// </summary>
		private Guid _categoryId = new Guid();

		/// <summary>
		/// 当前绩效指标的编号ID
		/// </summary>
		private Guid _kpiId = new Guid();


		/// <summary>
		/// 记录刷新标志
		/// </summary>
		protected string IsRefresh
		{
			set
			{
				ViewState["IsRefresh"] = value;
			}
			// Reads return "false" until a save in continuous mode sets "true".
			get
			{
				if (ViewState["IsRefresh"] != null)
				{
					return ViewState["IsRefresh"].ToString();
				}
				else
				{
					return "false";
				}

			}
		}


		/// <summary>
		/// A shared scratch reference that each loop reuses when it creates or looks up a
		/// user-field text box.
		/// </summary>
		private TextBox txt;

		/// <summary>
		/// Reloaded in every Page_Load. FillTable, InitText, CheckUserFieldLength,
		/// ClearUserFieldText and the save loop all walk its rows in the same order.
		/// </summary>
		private System.Data.DataTable dt;
		/// <summary>
		/// Loaded only when both query values are present; otherwise it stays null.
		/// </summary>
		private System.Data.DataRow dr;
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof (KPIModify));
			cbxContinueAdd.Text = HRResource.GetResource("连续添加","009036039699");
			//获取自定义字段
			dt = KPI.GetKPIUserFieldDataTable();

			//分配自定义字段TextBox的名字
			FillTable();

			// The Literal keeps its text in view state, so clearing it here stops a script from an
			// earlier postback from running again.
			ltscript.Text =string.Empty;

			// When either id is missing, the return also skips InitText, so the form is left
			// empty.
			if((Request.QueryString["categoryId"] != null) && (Request.QueryString["kpiId"] != null))
			{
				_categoryId = new Guid(Request.QueryString["categoryId"]);
				_kpiId = new Guid(Request.QueryString["kpiId"]);

				dr = KPI.GetKPIByIDReturnRow(_kpiId);
			}
			else
			{
				ltscript.Text = "alert('"+ HRResource.GetResource("不能在根结点上创建绩效指标！","009036042313") +"');window.close();";
				return;
			}
			
		

			// Filling only on the first request keeps text the user typed from being overwritten
			// by the stored values on postback.
			if(!IsPostBack)
			{
				InitText();
				
			}
		}
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 初始化自定义字段的text
		/// </summary>
		private void FillTable()
		{
			
			//自定义字段
			TableRow row;
			TableCell cells;
			// Dynamically created text boxes must be recreated on every request. Otherwise posted
			// values would not reach them and FindControl would not find them.
			for (int i = 0; i < dt.Rows.Count; i ++)
			{
				row = new TableRow();
				
				//自定义字段栏目名称
				cells = new TableCell();
				cells.Text = dt.Rows[i]["Name"].ToString();
				cells.Width = Unit.Pixel(50);
			    // A field with DataLength above 42 gets a 50-pixel-tall label cell and a 50-pixel
			    // multi-line text box. All other fields stay single-line.
			    if (Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) > 42)
			    {
			        cells.Height = Unit.Pixel(50);
			    }
				cells.HorizontalAlign = HorizontalAlign.Left;
				row.Cells.Add(cells);
				   
				//栏目值
				cells = new TableCell();
				txt = new TextBox();
				// The id is "txt" plus sys_field_name_. The fill, clear, length-check and save
				// loops all look up the box by this same id.
				txt.ID = "txt" + this.dt.Rows[i]["sys_field_name_"].ToString();
				txt.CssClass = "kdtext";
				
				//设置TextBox的size
				txt.Width = Unit.Pixel(300);
			    if (Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) > 42)
			    {
			        txt.Height = Unit.Pixel(50);
			        txt.TextMode=TextBoxMode.MultiLine;
			    }

				cells.Controls.Add(txt);
				row.Cells.Add(cells);
				
				
				
				
				this.table.Rows.Add(row);

				
			}

		
		
		
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);


			btn_sure_1.Text = HRResource.GetResource("确定","009036039732");
			btn_cancel_1.Text = HRResource.GetResource("取消","009036039579");

		}
		#endregion

		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lknSave_Click(object sender, System.EventArgs e)
		{
			// Code and content are checked only when they differ from the stored KPI, so re-saving
			// unchanged values passes. Code is checked with IsExistKPI(code) alone, while content
			// is checked within the KPI's CategoryID.
			try
			{
				////确保编码的唯一性
				string code = this.txtCode.Text.Trim();
				//得到当前绩效指标实体
				Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI _kpi = KPI.GetKPIById(_kpiId);

				//只有修改了绩效指标编码的控制
				if((code!=_kpi.Code)&&(KPI.IsExistKPI(code)))
				{
					ltscript.Text = "alert('"+ HRResource.GetResource("该编码已经存在！","009036042194") +"');";
					return;
				}

				//确保绩效指标描述的唯一性
				string content = this.txtContent.Text.Trim();
				if((content!=_kpi.Content)&&(KPI.IsExistKPIContent(_kpi.CategoryID,content)))
				{
					ltscript.Text = "alert('"+ HRResource.GetResource("该指标内容已经存在，请重新修改指标内容！","009036042315") +"');";
					return;
				}


				//校验自定义字段的长度
				if (!CheckUserFieldLength())
				{
					// CheckUserFieldLength has already written its alert script.
					return;
				}

				//自定义字段
				Hashtable hash = new Hashtable();
				for (int i = 0; i < this.dt.Rows.Count; i ++)
				{
					txt = (TextBox)this.FindControl("txt" + this.dt.Rows[i]["sys_field_name_"].ToString());
					// Hashtable.Add throws on a duplicate key, so two field definitions sharing a
					// sys_field_name_ end on the error page.
					hash.Add(dt.Rows[i]["sys_field_name_"].ToString(), txt.Text.Trim());
				}

				//保存绩效指标

				Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI item = new Kingdee.ERP.HRMS.BusinessFacade.Appraisal.KPI();
				// A fresh KPI object is built with the same ID, and its category comes from the
				// loaded row dr rather than from the query string.
				item.ID = _kpiId;
				item.Code = this.txtCode.Text.Trim();
				item.Content = this.txtContent.Text.Trim();
				item.Standard = this.txtStandard.Text.Trim();
				item.CategoryID = new Guid(dr["CategoryID"].ToString());
				item.Store(hash);
			}
			catch (Exception ex)
			{
				// The fixed message and the exception text are each URL-encoded and joined with
				// "~" in ErrMsg.
				string errStr = Server.UrlEncode(HRResource.GetResource("修改绩效指标失败！","009036042363"));
				string unErrStr = Server.UrlEncode(ex.Message);
				//记录导航页面
				string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg="+errStr+"~"+unErrStr;
				Response.Redirect(url);
				return;
			}

			// In continuous mode the window stays open: the code and user-field boxes are cleared,
			// the content and standard keep their text, and IsRefresh records that a save
			// happened.
			if(this.cbxContinueAdd.Checked)
			{
				this.txtCode.Text = "";
				ClearUserFieldText();
				ltscript.Text = "alert('"+ HRResource.GetResource("保存成功！","009036040995") +"');";

				IsRefresh = "true";
			}
			else
			{
				Window_Close();
			}
		}

		/// <summary>
		/// 初始化编辑页面的数据
		/// </summary>
		private void InitText()
		{
			// Reads columns of dr by name. Page_Load returns before calling this when dr was never
			// loaded.
			this.txtCode.Text = dr["Code"].ToString();
			this.txtContent.Text = dr["Content"].ToString();
			this.txtStandard.Text = dr["Standard"].ToString();

			for (int i = 0; i < dt.Rows.Count; i ++)
			{
				txt = (TextBox)this.FindControl("txt" + this.dt.Rows[i]["sys_field_name_"].ToString());
				// Each user-field box gets the column of dr that has the same sys_field_name_.
				txt.Text = dr[dt.Rows[i]["sys_field_name_"].ToString()].ToString();
			}

			


		}

		/// <summary>
		/// 清空自定义字段的内容
		/// </summary>
		private void ClearUserFieldText()
		{
			for (int i = 0; i < this.dt.Rows.Count; i ++)
			{
				txt = (TextBox)this.FindControl("txt" + this.dt.Rows[i]["sys_field_name_"].ToString());
				txt.Text = string.Empty;
			}

		}

		/// <summary>
		/// 检查自定义字段的长度
		/// </summary>
		/// <returns></returns>
		private bool CheckUserFieldLength()
		{
			//自定义字段
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				txt = (TextBox)this.FindControl("txt" +dt.Rows[i]["sys_field_name_"].ToString());
				// Compares the trimmed text length with DataLength, and an equal length passes.
				// For example, DataLength 10 accepts 10 characters and rejects 11. The first field
				// that is too long ends the loop with its alert.
				if (Convert.ToInt32(dt.Rows[i]["DataLength"].ToString()) < txt.Text.Trim().Length)
				{
					ltscript.Text = "alert('"+string.Format(HRResource.GetResource("自定义字段[{0}]的长度不能大于{1}","009036053939"),dt.Rows[i]["Name"].ToString(),dt.Rows[i]["DataLength"].ToString())+"');";
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 关闭当前窗口
		/// </summary>
		private void Window_Close()
		{
			//返回修改结果
			ltscript.Text = "m_dictReturn=true;window.close();";
		}
	}
}
