/*
 * Holds read-only metadata for one account set: the id, number, name and connection string fixed
 * at construction, plus a parent number derived from the dotted number.
 */
using System;

namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager {
	/// <summary>
	/// 账套的元数据
	/// </summary>
	public class Account {
		private string m_number;
		private int m_id;
		private string m_name;
		private string m_companyNumber;
		private string m_connectString;
		/// <summary>
		/// Never assigned elsewhere in this class, so Version reads as an empty string.
		/// </summary>
		private string m_version = string.Empty;
		private AccountType _accountType = AccountType.Others;

		public Account(int id, string number, string name, string connectString) {
			m_id = id;
			m_number = number;
			m_name = name;
			m_connectString = connectString;
			// Derived once here, and a null number makes Split throw inside the constructor.
			m_companyNumber = _GetCompanyNumber(m_number);
		}

		internal AccountType AccountType {
			get { return _accountType; }
			set { _accountType = value; }
		}

		/// <summary>
		/// 获取父编码
		/// </summary>
		/// <param name="accountNumber"></param>
		/// <returns></returns>
		private string _GetCompanyNumber(string accountNumber) {
			string[] array;
			string result = "";
			array = accountNumber.Split('.');
			// Joins every segment but the last with dots, so "01.02.03" gives "01.02", while a
			// number with no dot, or an empty one, gives an empty string.
			for (int i = 0, j = array.Length-1; i < j; i++) {
				result += array[i];
				if (i < j-1) {
					result += ".";
				}
			}
			return result;
		}

		/// <summary>
		/// 编码
		/// </summary>
		public string Number {
			get { return m_number; }
		}

		/// <summary>
		/// 名称
		/// </summary>
		public string Name {
			get { return m_name; }
		}

		/// <summary>
		/// ID
		/// </summary>
		public int ID {
			get { return m_id; }
		}

		/// <summary>
		/// 父编码
		/// </summary>
		public string CompanyNumber {
			get { return m_companyNumber; }
		}

		/// <summary>
		/// 账套版本号
		/// </summary>
		public string Version {
			get { return m_version; }
		}

		/// <summary>
		/// 连接串
		/// </summary>
		public string ConnectString {
			get { return m_connectString; }
		}
	}
}
