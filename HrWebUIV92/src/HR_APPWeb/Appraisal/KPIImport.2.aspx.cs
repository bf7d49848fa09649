/*
 * Lets a user download an empty KPI import template and upload a filled Excel workbook for the
 * next import step. The export handler builds a one-row DataTable with six fixed indicator columns
 * plus one column per user-defined KPI field. It describes that table to the myLedger print
 * control through parallel pipe-separated header, field and width strings, then emits a client
 * script that starts the export. The upload handler, which is also wired to lbRefresh, checks the
 * posted file, copies it to the server through ExcelLoader and redirects to KPIImport2.aspx with
 * the saved path. Every error is reported by writing an alert script into ltscript.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using System.Data.OleDb;
using Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// 绩效指标导入
	/// </summary>
	public class KPIImport : KDBasePage
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadFile;

		#region 属性
		/// <summary>
		/// Kept in ViewState so the value survives postbacks; returns an empty string when it was
		/// never set.
		/// </summary>
		protected string FileName
		{
			set
			{
				ViewState["FileName"] = value;
			}
			get
			{
				if (ViewState["FileName"] != null)
				{
					return ViewState["FileName"].ToString();
				}
				return "";
			}
		}
		#endregion

		/// <summary>
		/// Runs on every request, postbacks included, so myLedger is reset to an empty table with
		/// empty header and field strings each time; a later click handler in the same request
		/// overwrites them for the export.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			PrepareResources(typeof(KPIImport));
			imgBtnOk.Text = (string)HRResource.GetResource("确定", "009036039732");
			imgBtn2.Text = (string)HRResource.GetResource("取消", "009036039579");
			imgBtnNext.Text = (string)HRResource.GetResource("下一步", "009036039622");
			//初始化数据
			myLedger.DataSource = new DataTable();
			myLedger.HeaderText = "";
			myLedger.FieldText = "";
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
			this.lbnExport.Click += new System.EventHandler(this.lbnExport_Click);
			this.lbRefresh.Click += new System.EventHandler(this.imgBtnOk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lbnExport_Click(object sender, System.EventArgs e)
		{//导出数据模版 
			try
			{
				//获取绩效评价表自定义字段
				DataTable userFieldDt = KPI.GetKPIUserFieldDataTable();
				DataTable dt = new DataTable();
				dt.Columns.Add("CategoryCode", typeof(string));
				dt.Columns.Add("CategoryName", typeof(string));
				dt.Columns.Add("CategoryNote", typeof(string));
				dt.Columns.Add("Code", typeof(string));
				dt.Columns.Add("Content", typeof(string));
				dt.Columns.Add("Standard", typeof(string));
				
				// The header, field and width strings are parallel pipe-separated lists in the
				// same order as the dt columns. The header default already ends with a pipe, so
				// the loop appends the name and then a pipe. The field and width strings have no
				// trailing pipe, so the loop prepends one. For example, one user field named F1
				// with DataLength 60 gives FieldText "...|Standard|F1" and ItemWidthText
				// "...|150|60".
				myLedger.HeaderText = (string)HRResource.GetResource("类型编码|类型名称|类型说明|指标编码|指标内容|评价标准|", "009036053955");
				myLedger.FieldText = "CategoryCode|CategoryName|CategoryNote|Code|Content|Standard";
				myLedger.ItemWidthText = "80|100|100|150|150|150";
				for (int i = 0; i < userFieldDt.Rows.Count; i++)
				{
					myLedger.HeaderText += userFieldDt.Rows[i]["Name"].ToString();
					myLedger.HeaderText += "|";
					myLedger.FieldText += "|";
					myLedger.FieldText += userFieldDt.Rows[i]["sys_field_name_"].ToString();
					dt.Columns.Add(userFieldDt.Rows[i]["sys_field_name_"].ToString(), typeof(string));
					myLedger.ItemWidthText += "|";
					myLedger.ItemWidthText += userFieldDt.Rows[i]["DataLength"].ToString();
				}
				// A single blank row, with every fixed and user-defined column set to an empty
				// string, so the template carries one data row.
				DataRow dr = dt.NewRow();
				dr["CategoryCode"]= "";
				dr["CategoryName"] = "";
				dr["CategoryNote"] = "";
				dr["Code"] = "";
				dr["Content"] = "";
				dr["Standard"] = "";
				for (int i = 0; i < userFieldDt.Rows.Count; i++)
				{
					dr[userFieldDt.Rows[i]["sys_field_name_"].ToString()] = "";
				}
				dt.Rows.Add(dr);
				myLedger.DataSource = dt;
				myLedger.ShowOrder = false;
				myLedger.Tag = (string)HRResource.GetResource("绩效指标导入模版", "009036053992");
				// The emitted script calls the client-side iLdgExportData function, which exports
				// the data just bound to myLedger.
				ltscript.Text = "iLdgExportData();";
			}
			catch(Exception ex)
			{
				ltscript.Text = "alert('" + ex.Message + "');";
			}
		}
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnOk;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilePath;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnNext;
		protected Kingdee.ERP.HRMS.KDHRWebControls.HRPrint myLedger;
		protected System.Web.UI.WebControls.LinkButton lbnExport;

		#region 上传文件
		private void imgBtnOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: a missing or zero-length file, a name not ending in .xls
			// (case-insensitive, so .xlsx is rejected), then a size over 4 * 1024 * 1024 = 4194304
			// bytes. Each failure writes an alert and stops.
			if (uploadFile.PostedFile == null || uploadFile.PostedFile.ContentLength <= 0)
			{
				this.ltscript.Text = "alert('" + (string)HRResource.GetResource("上传文件不能空！", "009036042352") + "');";
				return;
			}
			if (!uploadFile.PostedFile.FileName.ToLower().EndsWith(".xls"))
			{
				this.ltscript.Text = "alert('" + (string)HRResource.GetResource("导入的文件格式必须是Excel！", "009036040887") + "');";
				return;
			}
			if (uploadFile.PostedFile.ContentLength > (4 * 1024 * 1024))
			{
				this.ltscript.Text = "alert('" + (string)HRResource.GetResource("导入的文件大小不能超过4M！", "009036041570") + "');";
				return;
			}
			try
			{
			    ExcelLoader excelLoader = new ExcelLoader(uploadFile.PostedFile.InputStream);
                //将Excel文件拷贝至Server上  保存之后链接到KPIImport2.aspx页面
				this.hdFilePath.Value = excelLoader.UpLoadFileToServer();
				// The saved server path reaches the next page only through this query string.
				Response.Redirect("KPIImport2.aspx?hdFilePath=" + hdFilePath.Value);
			}
			catch (Exception eex)
			{
				string strTemp = "";
				// When the OS version string contains NT 5.2, the exception text is replaced with
				// a write-permission hint naming a folder under the page directory. Its
				// backslashes are doubled so the path survives inside the JavaScript string
				// literal. In every other case the message is escaped by EscapeString.
				string s_str = System.Environment.OSVersion.ToString().ToUpper();
				if (s_str.IndexOf("NT 5.2") != -1)
				{
					strTemp = System.Web.HttpContext.Current.Server.MapPath("") + @"\CydaLix";
					strTemp = string.Format((string)HRResource.GetResource("请先设置WEB服务器[{0}]的目录安全性，给予[Users]用户组[写入]权限！", "009036042354"), strTemp);
					// 转义'\'号
					strTemp = strTemp.Replace("\\", "\\\\");
				}
				else
				{
					strTemp = EscapeString(eex.Message);
				}
				this.ltscript.Text = "alert('" + strTemp + "');";
			}

		}

		#endregion
	}
}
