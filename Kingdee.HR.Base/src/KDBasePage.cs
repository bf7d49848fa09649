using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.BOS.SystemFramework;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：会话中的当前用户与连接、页面词条资源、错误页面和提示信息
	/// </summary>
	public partial class KDBasePage : System.Web.UI.Page
	{
		/// <summary>
		/// 错误页面（相对站点根目录）
		/// </summary>
		public const string ErrorPageUrl = "~/ErrHandle/HumanSystemError.aspx";

		/// <summary>
		/// 无权限提示页面（相对站点根目录）
		/// </summary>
		public const string ErrorInfoPageUrl = "~/ErrHandle/ErrorInfo.aspx";

		private PageResource resources;

		#region 资源
		/// <summary>
		/// 准备页面的词条资源，语言取当前连接的语言
		/// </summary>
		/// <param name="typeinfo">页面类型</param>
		public void PrepareResources(Type typeinfo)
		{
			PrepareResources(typeinfo, false);
		}

		/// <summary>
		/// 准备页面的词条资源，语言取指定的语言
		/// </summary>
		/// <param name="typeinfo">页面类型</param>
		/// <param name="languageName">语言标识，例如 zh-chs</param>
		public void PrepareResources(Type typeinfo, string languageName)
		{
			this.resources = new PageResource(typeinfo);
			this.resources.Culture = new CultureInfo(languageName);
		}

		/// <summary>
		/// 准备页面的词条资源，语言取当前连接的语言
		/// </summary>
		/// <param name="typeinfo">页面类型</param>
		/// <param name="bAutoScan">是否按字段名把词条填入页面的标签、复选框、下拉列表和页签</param>
		public void PrepareResources(Type typeinfo, bool bAutoScan)
		{
			this.resources = new PageResource(typeinfo);
			this.resources.Culture = this.ConnectionInfo.CurrentCultureInfo;
			FieldInfo[] fields = typeinfo.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
			for (int i = 0; i < fields.Length; i++)
			{
				if (bAutoScan)
				{
					if (fields[i].FieldType.Equals(typeof(Label)))
					{
						Label label = (Label)FindDeclaredControl(fields[i]);
						string labelResValue = this.resources[fields[i].Name];
						if (labelResValue != null)
						{
							label.Text = labelResValue;
						}
					}
					else if (fields[i].FieldType.Equals(typeof(CheckBox)))
					{
						CheckBox chk = (CheckBox)FindDeclaredControl(fields[i]);
						string chkResValue = this.resources[fields[i].Name];
						if (chkResValue != null)
						{
							chk.Text = chkResValue;
						}
					}
				}
				PrepareKDControl(fields[i], bAutoScan);
			}
		}

		/// <summary>
		/// 按资源填入 KDErpButton，自动扫描时还有 KDDropDownList、KDTabStrip（KDBasePage.Controls.cs）
		/// </summary>
		partial void PrepareKDControl(FieldInfo field, bool bAutoScan);

		/// <summary>
		/// 页面上与字段同名的控件；标记中已删除时出错
		/// </summary>
		private Control FindDeclaredControl(FieldInfo field)
		{
			Control control = this.FindControl(field.Name);
			if (control == null)
			{
				throw new KDException(field.Name + "在客户端已经删除，但是服务器端仍保留了定义", (Exception)null);
			}
			return control;
		}

		/// <summary>
		/// 页面的词条资源；未调用 PrepareResources 时按页面本身的类型和当前连接的语言
		/// </summary>
		public PageResource Resources
		{
			get
			{
				if (this.resources == null)
				{
					this.resources = new PageResource(this.GetType());
					this.resources.Culture = this.ConnectionInfo.CurrentCultureInfo;
				}
				return this.resources;
			}
		}

		/// <summary>
		/// 当前语言的标识（小写），例如 zh-chs、zh-cht、en
		/// </summary>
		public string CultureName
		{
			get { return this.Resources.CultureName; }
		}

		/// <summary>
		/// 图片包所在目录（相对模块目录的上一级）
		/// </summary>
		public string ImagePackURL
		{
			get { return "images"; }
		}
		#endregion

		#region 会话
		/// <summary>
		/// 当前连接信息：登录时放入会话的 Session["ConnectionInfo"]；没有时按会话中的连接串和语言建立并放入会话
		/// </summary>
		public KDConnectionInfo ConnectionInfo
		{
			get
			{
				if (this.Session["ConnectionInfo"] != null)
				{
					return (KDConnectionInfo)this.Session["ConnectionInfo"];
				}
				KDConnectionInfo connectionInfo = new KDConnectionInfo();
				KDConnectionInfo repositoryConn = new KDConnectionInfo();
				if (this.Session["CurrentLanguage"] != null)
				{
					connectionInfo.CurrentCultureInfo = new CultureInfo(this.Session["CurrentLanguage"].ToString());
				}
				else
				{
					connectionInfo.CurrentCultureInfo = new CultureInfo("zh-CHS");
				}
				repositoryConn.CurrentCultureInfo = connectionInfo.CurrentCultureInfo;
				object connectionString = this.Session["ConnectionString"];
				connectionInfo.ConnectionString = connectionString == null ? null : connectionString.ToString();
				repositoryConn.ConnectionString = connectionInfo.ConnectionString;
				repositoryConn.DataBaseType = default(DB);
				connectionInfo.RepositoryConnInfo = repositoryConn;
				connectionInfo.DataBaseType = default(DB);
				connectionInfo.UserID = this.UserID;
				FillEmployeeInfo(connectionInfo);

				this.Session["ConnectionInfo"] = connectionInfo;
				return connectionInfo;
			}
		}

		/// <summary>
		/// 填入连接信息中的职员部分（KDBasePage.User.cs）
		/// </summary>
		partial void FillEmployeeInfo(KDConnectionInfo connectionInfo);

		/// <summary>
		/// 当前登录用户的 ID（登录时放入 Session["UserID"]）；未登录时为空串
		/// </summary>
		public string UserID
		{
			get
			{
				object id = this.Session["UserID"];
				return id == null ? string.Empty : id.ToString();
			}
		}

		/// <summary>
		/// 是否从门户登录（登录时放入 Session["LoginInSource"]）
		/// </summary>
		public bool IsLoginFromPortal
		{
			get
			{
				object source = this.Session["LoginInSource"];
				return source != null && source.ToString().ToLower() == "portal";
			}
		}

		/// <summary>
		/// 工作流任务 ID（跨回发保存在 ViewState）
		/// </summary>
		public string AssignmentID
		{
			get { return (string)this.ViewState["AssignmentID"]; }
			set { this.ViewState["AssignmentID"] = value; }
		}

		/// <summary>
		/// 当前操作（跨回发保存在 ViewState）
		/// </summary>
		public string Operation
		{
			get { return (string)this.ViewState["Operation"]; }
			set { this.ViewState["Operation"] = value; }
		}

		/// <summary>
		/// 页面是否保存列表的排序与查询状态（职员列表在 OnInit 中设为 true）
		/// </summary>
		public bool SaveSortSearchState { get; set; }
		#endregion

		#region 错误与提示
		/// <summary>
		/// 转到错误页面；异常放入 Session["Error"]，错误页面显示其信息
		/// </summary>
		/// <param name="page">出错的页面</param>
		/// <param name="ex">异常</param>
		public static void RedirectErrorPage(Page page, Exception ex)
		{
			page.Session["Error"] = ex;
			string message = ex == null ? string.Empty : ex.Message;
			string detail = ex == null ? string.Empty : ex.GetType().FullName;
			string url = page.ResolveUrl(ErrorPageUrl) + "?ErrMsg=" + HttpUtility.UrlEncode(message + "~" + detail);
			page.Response.Redirect(url, true);
		}

		/// <summary>
		/// 在页面上提示异常信息
		/// </summary>
		public void ShowException(Exception ex)
		{
			this.ShowException(ex, false);
		}

		/// <summary>
		/// 在页面上提示异常信息
		/// </summary>
		/// <param name="ex">异常</param>
		/// <param name="showDetail">是否同时显示异常的详细信息</param>
		public void ShowException(Exception ex, bool showDetail)
		{
			string detail = showDetail ? ex.ToString() : string.Empty;
			this.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
				ShowMessage.ShowMsg("error", HRResource.GetResource("错误信息", "009019032771"), ex.Message, detail));
		}

		/// <summary>
		/// 在页面上显示提示信息
		/// </summary>
		/// <param name="path">提示页面所在目录（相对当前页面）</param>
		/// <param name="type">提示类型：warn、notice、error、info</param>
		/// <param name="title">标题</param>
		/// <param name="message">信息</param>
		public void ShowMsg(string path, string type, string title, string message)
		{
			this.ShowMsg(path, type, title, message, string.Empty);
		}

		/// <summary>
		/// 在页面上显示提示信息
		/// </summary>
		/// <param name="path">提示页面所在目录（相对当前页面）</param>
		/// <param name="type">提示类型：warn、notice、error、info</param>
		/// <param name="title">标题</param>
		/// <param name="message">信息</param>
		/// <param name="advanced">详细信息</param>
		public void ShowMsg(string path, string type, string title, string message, string advanced)
		{
			this.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg(path, type, title, message, advanced));
		}
		#endregion

		#region 字符串
		/// <summary>
		/// 转义字符串，使其可放入脚本的字符串常量（'…' 或 "…"）
		/// </summary>
		public string EscapeString(string text)
		{
			return ShowMessage.EscapeScript(text);
		}

		/// <summary>
		/// 把字符串中 U+00FF 以上的字符按 UTF-8 写成 %XX（下载文件名放入 Content-Disposition 时用）
		/// </summary>
		public string ConverToUTF8(string s)
		{
			return Kingdee.ERP.HRMS.Data.DbUtils.ConverToUTF8(s);
		}

		/// <summary>
		/// 转义字符串，使其可放入 XML 的属性值或文本
		/// </summary>
		public string CovertToXmlTag(string text)
		{
			if (text == null)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder(text.Length);
			foreach (char c in text)
			{
				switch (c)
				{
					case '&': sb.Append("&amp;"); break;
					case '<': sb.Append("&lt;"); break;
					case '>': sb.Append("&gt;"); break;
					case '\'': sb.Append("&apos;"); break;
					case '"': sb.Append("&quot;"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
		#endregion
	}
}
