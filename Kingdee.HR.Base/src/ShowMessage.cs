using System.Text;

namespace Kingdee.ERP.HRMS.SystemFrameworks
{
	/// <summary>
	/// 页面提示信息：生成在浏览器中提示信息的脚本块
	/// </summary>
	/// <remarks>
	/// The pages put the returned block on the page (RegisterClientScriptBlock) or write it to the
	/// response. type is one of warn, notice, error, info; the title, the message and the detail
	/// are shown one per line, empty ones left out.
	/// </remarks>
	public sealed class ShowMessage
	{
		private ShowMessage()
		{
		}

		/// <summary>
		/// 提示信息
		/// </summary>
		public static string ShowMsg(string type, string title, string message)
		{
			return ShowMsg(type, title, message, string.Empty);
		}

		/// <summary>
		/// 提示信息，带详细信息
		/// </summary>
		public static string ShowMsg(string type, string title, string message, string detail)
		{
			return "<script language='javascript'>" + Alert(title, message, detail) + "</script>";
		}

		/// <summary>
		/// 提示信息，带详细信息；path 为提示页面所在目录（相对当前页面），信息在浏览器的提示框中显示
		/// </summary>
		public static string ShowMsg(string path, string type, string title, string message, string detail)
		{
			return ShowMsg(type, title, message, detail);
		}

		/// <summary>
		/// 提示信息后关闭窗口
		/// </summary>
		public static string ShowMsgCloseWindow(string type, string title, string message)
		{
			return "<script language='javascript'>" + Alert(title, message, string.Empty) + "window.close();</script>";
		}

		/// <summary>
		/// 转义字符串，使其可放入脚本的字符串常量
		/// </summary>
		public static string EscapeScript(string text)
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
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3C"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		internal static string Alert(string title, string message, string detail)
		{
			StringBuilder alertText = new StringBuilder();
			foreach (string part in new string[] { title, message, detail })
			{
				if (part != null && part.Length > 0)
				{
					if (alertText.Length > 0)
					{
						alertText.Append("\n");
					}
					alertText.Append(part);
				}
			}
			return "alert('" + EscapeScript(alertText.ToString()) + "');";
		}
	}
}
