using System;
using System.Reflection;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：按“控件.成员”列出的控件文本取页面词条
	/// </summary>
	public partial class KDBasePage
	{
		private string resourceFields;

		/// <summary>
		/// 以逗号分隔的“控件字段.成员”（例如 MyBanner1.text）；设置时，页面词条中以该串为名的词条填入该控件的字段或属性
		/// </summary>
		public string ResourceFields
		{
			get { return this.resourceFields; }
			set
			{
				this.resourceFields = value;
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				foreach (string item in value.Split(','))
				{
					string name = item.Trim();
					int dot = name.IndexOf('.');
					string resourceText = dot > 0 ? this.Resources[name] : null;
					if (resourceText == null)
					{
						continue;
					}
					FieldInfo controlField = this.GetType().GetField(name.Substring(0, dot), flags);
					object control = controlField == null ? null : controlField.GetValue(this);
					if (control == null)
					{
						continue;
					}
					string memberName = name.Substring(dot + 1);
					FieldInfo member = control.GetType().GetField(memberName, flags);
					if (member != null)
					{
						member.SetValue(control, resourceText);
						continue;
					}
					PropertyInfo property = control.GetType().GetProperty(memberName, flags);
					if (property != null && property.CanWrite)
					{
						property.SetValue(control, resourceText, null);
					}
				}
			}
		}
	}
}
