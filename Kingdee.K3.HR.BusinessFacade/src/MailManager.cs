using System.IO;
using System.Net;
using System.Net.Mail;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 发邮件（SMTP 服务器、验证账号和口令取通知设置）
    /// </summary>
    public static class MailManager
    {
        public static void SendEMail(string smtpAddress, string account, string password, string from, string to, string subject, string body)
        {
            SmtpClient client = new SmtpClient(smtpAddress);
            if (!string.IsNullOrEmpty(account))
            {
                client.Credentials = new NetworkCredential(account, password);
            }
            client.Send(new MailMessage(from, to, subject, body));
        }
    }

    /// <summary>
    /// 文件读写
    /// </summary>
    public static class FileUtils
    {
        public static byte[] ReadFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }
    }
}
