/*
 * Reads, saves and sends the password mail used when an account is created or its password is
 * changed. Four HugeParam records hold the new-account subject and body and the update subject and
 * body. Each record has separate Value, Value_CHT and Value_EN texts, and the CurrentLanguage
 * argument picks which one is read or written. SendPWDMail combines a template subject and body
 * with the user's name, login name and password into an HTML body and passes it to
 * SynSendToEmailTask.
 */
using System;
using System.Text;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// MailPWDTemplate 的摘要说明。
	/// </summary>
	public class MailPWDTemplate
	{
		// 创建新帐号时使用的无标题邮件所对应的HugeParam ID
		private static readonly Guid createPWDMailSubjectID = new Guid("082d5460-3373-42be-9cff-893c4d13ec7e");
		// 创建新帐号时使用的邮件主体对应的HugeParam ID
		private static readonly Guid createPWDMailBodyID = new Guid("fcbe47e8-dcae-44fa-ad75-fa3189ec7c0c");
		// 修改密码时使用的邮件标题所对应的HugeParam ID
		private static readonly Guid updatePWDMailSubjectID = new Guid("3dbae045-6afe-4eff-8ae3-f4ed5f9deafd");
		// 修改密码时使用的邮件主体对应的HugeParam ID
		private static readonly Guid updatePWDMailBodyID = new Guid("006fbb25-7bc4-4d64-810a-822c0bb84139");

		public enum PWDMailType
		{
			NewPWD = 0,
			UpdatePWD = 1,
			// 审核加入的用户：管理员为“加入停用中”等用户设定密码后发出的密码邮件，即新帐号邮件（推断：修改密码页面以它发送，SendPWDMail 只写了两种邮件）
			AuditAdd = NewPWD
		};
		/// <summary>
		/// chs, cht and en are 0, 1 and 2. The long names are aliases of the same values, so either
		/// spelling selects the same template column.
		/// </summary>
		public enum CurrentLanguage
		{
			chs,
			cht,
			en,
			Chinese_Simple = chs,
			Chinese_Traditional = cht,
			English = en
		}
		/// <summary>
		/// 获取创建新帐号时使用的无标题邮件
		/// </summary>
		/// <returns></returns>
		public static string GetNewSubject(CurrentLanguage cl)
		{
			return GetMailTemplate( createPWDMailSubjectID, cl );
		}


		/// <summary>
		/// 获取创建新帐号时使用的邮件主体
		/// </summary>
		/// <returns></returns>
		public static string GetNewBody(CurrentLanguage cl)
		{
			// Bodies are converted to HTML when read, while subjects are returned as stored.
			return ConvertTextContentToHtml(GetMailTemplate( createPWDMailBodyID, cl ));
		}

		/// <summary>
		/// 获取修改密码时使用的标题
		/// </summary>
		/// <returns></returns>
		public static string GetUpdateSubject(CurrentLanguage cl)
		{
			return GetMailTemplate( updatePWDMailSubjectID, cl );
		}

		/// <summary>
		/// 获取修改密码时使用的邮件主体
		/// </summary>
		/// <returns></returns>
		public static string GetUpdateBody(CurrentLanguage cl)
		{
			return ConvertTextContentToHtml(GetMailTemplate( updatePWDMailBodyID, cl ));
		}


		private static string HtmlEncodeText(string s)
		{
			// The ampersand is replaced first so that the entities added by the later replacements
			// are not escaped again. For example, <a&b> becomes &lt;a&amp;b&gt;.
			if (s == null)
				return null;
			return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
		}

		public static string ConvertTextContentToHtml( string s)
		{
			// Only CRLF pairs become <br>. A lone \n or \r stays as it is, and the text is not
			// HTML-encoded.
			if (s != null)
				return s.Replace("\r\n","<br>");
			return null;
		}

		private static string GetMailTemplate(Guid id ,CurrentLanguage cl)
		{
			HugeParam param = new HugeParam(id);
			String Value = String.Empty;
			// A CurrentLanguage value other than chs, cht or en matches no case, so an empty
			// string is returned.
			switch (cl)
			{
				case CurrentLanguage.chs :
					Value = param.Value;
					break;
				case CurrentLanguage.cht :
					Value = param.Value_CHT;
					break;
				case CurrentLanguage.en :
					Value = param.Value_EN;
					break;
			}
			return Value;
		}

		/// <summary>
		/// 保存新密码模板
		/// </summary>
		/// <param name="subject" type="string">
		///     <para>
		///         邮件标题模板
		///     </para>
		/// </param>
		/// <param name="body" type="string">
		///     <para>
		///         邮件主体模板
		///     </para>
		/// </param>
		public static void SaveNewTemplate( string subject ,string body,CurrentLanguage cl)
		{
			// Only the chosen language column is changed, and the other two keep whatever the
			// HugeParam loaded. Both records are saved even when cl matches no case.
			HugeParam subjectParam = new HugeParam(createPWDMailSubjectID);
			HugeParam bodyParam = new HugeParam(createPWDMailBodyID);
			switch (cl)
			{
				case CurrentLanguage.chs :
					subjectParam.Value = subject;
					bodyParam.Value = body;
					break;
				case CurrentLanguage.cht :
					subjectParam.Value_CHT = subject;
					bodyParam.Value_CHT = body;
					break;
				case CurrentLanguage.en:
					subjectParam.Value_EN = subject;
					bodyParam.Value_EN = body;
					break;
			}
			subjectParam.Save();
			bodyParam.Save();
		}

		/// <summary>
		/// 保存修改密码模板
		/// </summary>
		/// <param name="subject" type="string">
		///     <para>
		///         修改密码邮件标题模板
		///     </para>
		/// </param>
		/// <param name="body" type="string">
		///     <para>
		///         修改密码邮件主体模板
		///     </para>
		/// </param>
		public static void SaveUpdateTemplate( string subject ,string body,CurrentLanguage cl)
		{
			HugeParam subjectParam = new HugeParam(updatePWDMailSubjectID);
			HugeParam bodyParam = new HugeParam(updatePWDMailBodyID);
			switch (cl)
			{
				case CurrentLanguage.chs :
					subjectParam.Value = subject;
					bodyParam.Value = body;
					break;
				case CurrentLanguage.cht :
					subjectParam.Value_CHT = subject;
					bodyParam.Value_CHT = body;
					break;
				case CurrentLanguage.en :
					subjectParam.Value_EN = subject;
					bodyParam.Value_EN = body;
					break;
			}
			subjectParam.Save();
			bodyParam.Save();
		}


		/// <summary>
		/// 获取当前的语言
		/// </summary>
		/// <returns></returns>
		public static CurrentLanguage GetCurrentLanguage(string temp)
		{	
			// The match is exact and case-sensitive, so callers must pass a lowercased culture
			// name. Anything else, such as en-us or zh-CHS, falls back to chs.
			switch(temp)
			{
				case "zh-chs":
					return CurrentLanguage.chs ;
					
				case "zh-cht":
					return CurrentLanguage.cht ;
				case "en":
					return CurrentLanguage.en ;
				default:	
					return CurrentLanguage.chs;
			}
		}

		public static bool SendPWDMail( Guid recieverID ,string userName ,string password, string email,PWDMailType mailType ,CurrentLanguage cl)
		{
			// The receiver's user record supplies the greeting name through user.Owner.Name.
			User user = User.GetUser(recieverID);
			bool retVal = false;
            string mailSubject = string.Empty;
            StringBuilder bodyString = new StringBuilder();
			// AuditAdd has the same value as NewPWD, so it takes this branch. A value that matches
			// neither branch leaves the subject empty and the body blank, and the mail is still
			// sent.
			if( mailType == PWDMailType.NewPWD )
			{
				mailSubject = GetNewSubject(cl);
                // The user's name, login name and password are HTML-encoded, but the template
                // subject and body are inserted as stored.
                bodyString.AppendFormat("{0}，{1}<br>", HtmlEncodeText(user.Owner.Name), mailSubject);
                bodyString.AppendFormat("{0}：{1}<br>", HRResource.GetResource("用户名", "009004027501"), HtmlEncodeText(userName));
                bodyString.AppendFormat("{0}：{1}<br>", HRResource.GetResource("登录密码", "009004027502"), HtmlEncodeText(password));
				bodyString.AppendFormat("{0}<br>",GetNewBody(cl));
			}
			else if( mailType == PWDMailType.UpdatePWD )
			{
				mailSubject = GetUpdateSubject(cl);
				bodyString.AppendFormat("{0}，{1}<br>",HtmlEncodeText(user.Owner.Name),mailSubject);
				bodyString.AppendFormat("{0}：{1}<br>",HRResource.GetResource("用户名", "009004027501"),HtmlEncodeText(userName));
				bodyString.AppendFormat("{0}：{1}<br>",HRResource.GetResource("登录密码", "009004027502"),HtmlEncodeText(password));
				bodyString.AppendFormat("{0}<br>",GetUpdateBody(cl));
			}
            // Both message settings are set before the task is created. The send runs inside this
            // call and retVal becomes true once SendEmail returns, so the method reports failure
            // only by throwing.
            MessageSystem.Message.InitMessage();
            MessageSystem.Message.m_sendemai = true;
            MessageSystem.SynSendToEmailTask synSendToEmailTask = new MessageSystem.SynSendToEmailTask(Guid.Empty, recieverID, mailSubject, bodyString.ToString());
            synSendToEmailTask.SendEmail();
			retVal = true;
			return retVal;
		}
	}
}
