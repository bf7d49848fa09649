using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace Kingdee.Erp.Base.Workflow.Model
{
	/// <summary>
	/// 读取流程定义文档（XPDL，无命名空间：/Package/WorkflowProcesses/WorkflowProcess）的辅助方法。
	/// Reads the elements of a process definition document (XPDL without a namespace, as the
	/// designer pages write it: /Package/WorkflowProcesses/WorkflowProcess, extended attributes
	/// as ExtendedAttribute[@Name] with the value as text or in @Value).
	/// </summary>
	internal static class XpdlReader
	{
		internal static string Attr(XmlNode node, string name)
		{
			if (node == null || node.Attributes == null) return null;
			XmlAttribute a = node.Attributes[name];
			return a == null ? null : a.Value;
		}

		internal static string Text(XmlNode node, string path)
		{
			if (node == null) return null;
			XmlNode child = node.SelectSingleNode(path);
			return child == null ? null : child.InnerText;
		}

		internal static DateTime Date(XmlNode node, string path)
		{
			string s = Text(node, path);
			DateTime d;
			if (s != null && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
			if (s != null && DateTime.TryParse(s, out d)) return d;
			return DateTime.MinValue;
		}

		internal static int Int(string s, int defaultValue)
		{
			int i;
			return s != null && int.TryParse(s.Trim(), out i) ? i : defaultValue;
		}

		internal static bool Bool(string s, bool defaultValue)
		{
			if (s == null || s.Trim().Length == 0) return defaultValue;
			s = s.Trim().ToLowerInvariant();
			return s == "true" || s == "1" || s == "yes";
		}

		/// <summary>ExtendedAttributes/ExtendedAttribute 按名称取值（文本或 Value 属性）</summary>
		internal static Hashtable ExtendedAttributes(XmlNode node)
		{
			Hashtable ht = new Hashtable();
			if (node == null) return ht;
			foreach (XmlNode ea in node.SelectNodes("ExtendedAttributes/ExtendedAttribute"))
			{
				string name = Attr(ea, "Name");
				if (name == null || ht.ContainsKey(name)) continue;
				string value = Attr(ea, "Value");
				ht.Add(name, value ?? ea.InnerText);
			}
			return ht;
		}

		internal static object ParseEnum(Type type, string value, object defaultValue)
		{
			if (value == null || value.Trim().Length == 0) return defaultValue;
			try
			{
				return Enum.Parse(type, value.Trim(), true);
			}
			catch (ArgumentException)
			{
				return defaultValue;
			}
		}
	}
}
