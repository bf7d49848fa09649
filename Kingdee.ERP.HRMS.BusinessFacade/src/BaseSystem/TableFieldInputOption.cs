using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
	/// <summary>
	/// 字段的一个录入选项(HRMS_Fields_InputOptions 的一行: ID, FieldValue, Text_)
	/// </summary>
	public class TableFieldInputOption
	{
		private Guid m_id;
		private string m_value;
		private string m_text;

		public TableFieldInputOption(Guid id)
		{
			m_id = id;
		}

		public Guid ID
		{
			get { return m_id; }
		}

		/// <summary>选项值</summary>
		public string Value
		{
			get { return m_value; }
		}

		/// <summary>选项显示文字</summary>
		public string Text
		{
			get { return m_text; }
		}

		internal void SetValueInternal(string value)
		{
			m_value = value;
		}

		internal void SetTextInternal(string text)
		{
			m_text = text;
		}
	}
}
