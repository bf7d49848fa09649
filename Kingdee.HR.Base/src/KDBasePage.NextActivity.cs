using System.Collections;
using System.Text;
using System.Web;
using Kingdee.Erp.Base.Workflow.Enactment;
using Activity = Kingdee.Erp.Base.Workflow.Model.Activity;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：发起流程后由用户选择下一环节或下一环节的处理人。可选的环节（ArrayList）或环节及其处理人
	/// （Hashtable：环节 -> WfResourceCollection）由页面放在 Session["wfNextactivityInfo"]；用户确定后页面以
	/// __EVENTTARGET = 命令名 + "commit" 回发，GetSelectedActivityInfo 取出所选，交给 AssignmentManager.CompleteAssignment。
	/// </summary>
	public partial class KDBasePage
	{
		private const string NextActivityField = "wfNextActivityIds";
		private const string NextParticipantField = "wfNextParticipantIds";

		/// <summary>
		/// 在页面上列出可选的下一环节（单选）
		/// </summary>
		/// <param name="processId">流程定义ID</param>
		/// <param name="processInstId">流程实例ID</param>
		/// <param name="commandName">回发命令名，确定时回发 commandName + "commit"</param>
		public void ShowNextActivity(string processId, string processInstId, string commandName)
		{
			StringBuilder html = new StringBuilder("<div>请选择下一环节：</div>");
			ArrayList activities = this.Session["wfNextactivityInfo"] as ArrayList;
			if (activities != null)
			{
				for (int i = 0; i < activities.Count; i++)
				{
					Activity activity = (Activity)activities[i];
					AppendChoice(html, "radio", NextActivityField, activity.Id, activity.Name, i == 0);
				}
			}
			RegisterNextActivityChoice(html, commandName);
		}

		/// <summary>
		/// 在页面上列出下一环节及其可选的处理人（多选）
		/// </summary>
		public void ShowNextActivityParticipant(string processId, string processInstId, string commandName)
		{
			StringBuilder html = new StringBuilder("<div>请选择下一环节的处理人：</div>");
			Hashtable participants = this.Session["wfNextactivityInfo"] as Hashtable;
			if (participants != null)
			{
				foreach (DictionaryEntry entry in participants)
				{
					Activity activity = (Activity)entry.Key;
					AppendChoice(html, "checkbox", NextActivityField, activity.Id, activity.Name, true);
					html.Append("<div style=\"margin-left:20px\">");
					foreach (WfResource resource in (WfResourceCollection)entry.Value)
					{
						AppendChoice(html, "checkbox", NextParticipantField, resource.Key, resource.Name, false);
					}
					html.Append("</div>");
				}
			}
			RegisterNextActivityChoice(html, commandName);
		}

		/// <summary>
		/// 取用户所选的下一环节与处理人，格式为 AssignmentManager.CompleteAssignment 所取的“ID,ID…|个数”；未选时为空串
		/// </summary>
		public void GetSelectedActivityInfo(out string nextActivityIds, out string nextParticipantIds)
		{
			nextActivityIds = JoinSelected(this.Request.Form[NextActivityField]);
			nextParticipantIds = JoinSelected(this.Request.Form[NextParticipantField]);
		}

		private static string JoinSelected(string values)
		{
			if (string.IsNullOrEmpty(values))
			{
				return string.Empty;
			}
			return values + "|" + values.Split(',').Length;
		}

		private static void AppendChoice(StringBuilder html, string type, string name, string value, string text, bool isChecked)
		{
			html.AppendFormat("<div><label><input type=\"{0}\" name=\"{1}\" value=\"{2}\"{3}/>{4}</label></div>",
				type, name, HttpUtility.HtmlAttributeEncode(value), isChecked ? " checked=\"checked\"" : "", HttpUtility.HtmlEncode(text));
		}

		/// <summary>
		/// 把选择框放进页面的表单，确定按钮以 commandName + "commit" 回发
		/// </summary>
		private void RegisterNextActivityChoice(StringBuilder html, string commandName)
		{
			this.ClientScript.GetPostBackEventReference(this, string.Empty);
			html.AppendFormat("<div><input type=\"button\" value=\"确定\" onclick=\"__doPostBack('{0}','')\"/></div>",
				HttpUtility.JavaScriptStringEncode(commandName + "commit"));
			string script = "var wfForm = document.forms[0]; var wfChoice = document.createElement('div'); wfChoice.id = 'wfNextActivityChoice';"
				+ " wfChoice.innerHTML = '" + HttpUtility.JavaScriptStringEncode(html.ToString()) + "'; wfForm.appendChild(wfChoice);";
			this.ClientScript.RegisterStartupScript(typeof(KDBasePage), "wfNextActivityChoice", script, true);
		}
	}
}
