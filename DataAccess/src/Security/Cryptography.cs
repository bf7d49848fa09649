using System;

namespace Kingdee.ERP.HRMS.SystemFrameworks.Security
{
	/// <summary>
	/// 口令摘要与可逆编码：口令存为 Unicode 文本的 MD5 摘要（HRMS_Users.PasswordHashValue），
	/// 发件人等需要还原的口令用 Encrypto / Decrypto。实际算法与客户端库共用
	/// （Kingdee.K3.HR.Common.Security.Cryptography）。
	/// </summary>
	public class Cryptography
	{
		/// <summary>
		/// 口令的摘要，与用户表中保存的摘要比较。
		/// </summary>
		public static byte[] GetHashValue(string password)
		{
			return Kingdee.K3.HR.Common.Security.Cryptography.GetMD5HashValueByByte(password);
		}

		public string Encrypto(string value)
		{
			return Kingdee.K3.HR.Common.Security.Cryptography.Encode(value);
		}

		public string Decrypto(string value)
		{
			return Kingdee.K3.HR.Common.Security.Cryptography.Decode(value);
		}
	}
}

namespace Kingdee.ERP.HRMS.Security
{
	/// <summary>
	/// 同一个口令工具在 Kingdee.ERP.HRMS.Security 下的名字（门面的用户类按此名调用）。
	/// </summary>
	public class Cryptography : Kingdee.ERP.HRMS.SystemFrameworks.Security.Cryptography
	{
	}
}
