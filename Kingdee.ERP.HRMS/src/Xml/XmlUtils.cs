/*
 * Static helpers for reading typed values from XML child elements and attributes, and for building
 * elements and loading documents. Child lookups use an XPath relative to the parent node. The
 * IgnoreCase readers try the name as given, then in upper case, then in lower case, then with only
 * the first letter capitalised, and throw if none match. Text becomes a boolean through TransBool,
 * which accepts only 1, 0, true or false in any letter case. GetValue and GetValueIgnoreCase
 * assign the matching getter's result to their out parameter.
 */
using System;
using System.Xml;
namespace Kingdee.ERP.HRMS.Xml
{
	/// <summary> 
	/// XmlUtils 的摘要说明。 
	/// </summary> 
	/// 

	public class XmlUtils
	{
		public XmlUtils()
		{
		}
		#region Get Value and Set Value
		/// <summary> 
		/// 获取一个Tag的Guid值,若不存在，返回Guid.Empty
		/// </summary> 
		/// <param name="parentNode">父节点</param> 
		/// <param name="tagName">标签名字.</param> 
		/// <returns>读取的Guid.</returns> 
		/// 
		public static Guid GetGuid(XmlNode parentNode, string tagName)
		{
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string path = "./"+tagName;
			// A missing child yields Guid.Empty; a present child is parsed by the single-node
			// GetGuid, where empty text also gives Guid.Empty.
			XmlNode node = parentNode.SelectSingleNode(path);
			if (node == null)
			{
				return System.Guid.Empty;
			}
			return GetGuid(node);
		}
		/// <summary> 
		/// 获取一个Tag的Bool值,若不存在，返回bool类型的缺省值
		/// </summary> 
		/// <param name="parentNode">父节点</param> 
		/// <param name="tagName">标签名字.</param> 
		/// <returns>读取的Bool.</returns> 
		/// 
		public static bool GetBoolean(XmlNode parentNode, string tagName, bool defaultValue)
		{
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string path = "./"+tagName;
			// Only an absent element falls back to defaultValue; an element that exists with empty
			// or other text still goes to TransBool and throws.
			XmlNode node = parentNode.SelectSingleNode(path);
			if (node == null)
			{
				return defaultValue;
			}

			return TransBool(node.InnerText);
		}
		/// <summary> 
		/// 获取XmlNode的Guid值.
		/// </summary> 
		/// <param name="node">Xml节点.</param> 
		/// <returns>读取的Guid.</returns> 
		/// 
		public static Guid GetGuid(XmlNode node)
		{
			if(node == null)
			{
				throw new ArgumentNullException("node");
			}
			// Empty text gives Guid.Empty; any other text must be in a format the Guid constructor
			// accepts, or it throws FormatException.
			if(node.InnerText == null 
				||node.InnerText.Length == 0)
			{
				return System.Guid.Empty;
			}
			return new System.Guid(node.InnerText);
		}
		/// <summary> 
		/// 获取一个Tag的整数值
		/// </summary> 
		/// <param name="parentNode">父节点</param> 
		/// <param name="tagName">标签名字.</param> 
		/// <returns>读取的整数.</returns> 
		/// 
		public static int GetInt32(XmlNode parentNode, string tagName)
		{
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string path = "./"+tagName;
			XmlNode node = parentNode.SelectSingleNode(path);
			if (node == null)
			{
				throw new Exception("node not exist. tagName is "+tagName);
			}
			// int.Parse throws on empty, non-numeric or out-of-range text; "3000000000", for
			// example, overflows Int32.
			return int.Parse(node.InnerText);
		}

		public static int GetInt32IgnoreCase(XmlNode parentNode, string tagName)
		{
			XmlNode node;
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string parentPath = "./";
			node = parentNode.SelectSingleNode(parentPath+tagName);
			if(node != null)
			{
				return int.Parse(node.InnerText);
			}
			node = parentNode.SelectSingleNode(parentPath+tagName.ToUpper());
			if(node != null)
			{
				return int.Parse(node.InnerText);
			}
			node = parentNode.SelectSingleNode(parentPath+tagName.ToLower());
			if(node != null)
			{
				return int.Parse(node.InnerText);
			}
			// The last attempt capitalises only the first letter, so "EMPID" and "empid" both
			// become "Empid"; an element named "EmpId" is found only when tagName is exactly
			// "EmpId".
			char[] chars = tagName.ToCharArray();
			for(int i = 0; i < chars.Length; i = i+1)
			{
				if(i == 0)
				{
					chars[i] = char.ToUpper(chars[i]);
				}
				else
				{
					chars[i] = char.ToLower(chars[i]);
				}
			}
			string correctCase = new string(chars);
			node = parentNode.SelectSingleNode(parentPath+correctCase);
			if(node != null)
			{
				return int.Parse(node.InnerText);
			}
			throw new Exception("node not exist.");
		}

		public static string GetStringIgnoreCase(XmlNode parentNode, string tagName)
		{
			XmlNode node;
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string parentPath = "./";
			node = parentNode.SelectSingleNode(parentPath+tagName);
			if(node != null)
			{
				return node.InnerText;
			}
			node = parentNode.SelectSingleNode(parentPath+tagName.ToUpper());
			if(node != null)
			{
				return node.InnerText;
			}
			node = parentNode.SelectSingleNode(parentPath+tagName.ToLower());
			if(node != null)
			{
				return node.InnerText;
			}
			// Uses the same four-step lookup as GetInt32IgnoreCase, but returns the element text
			// as is, empty text included.
			char[] chars = tagName.ToCharArray();
			for(int i = 0; i < chars.Length; i = i+1)
			{
				if(i == 0)
				{
					chars[i] = char.ToUpper(chars[i]);
				}
				else
				{
					chars[i] = char.ToLower(chars[i]);
				}
			}
			string correctCase = new string(chars);
			node = parentNode.SelectSingleNode(parentPath+correctCase);
			if(node != null)
			{
				return node.InnerText;
			}
			throw new Exception("node not exist.");
		}

		/// <summary>
		/// Unlike the three-argument overload, a missing element throws instead of returning a
		/// default.
		/// </summary>
		public static bool GetBoolean(XmlNode parentNode, string tagName)
		{
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string path = "./"+tagName;
			XmlNode node = parentNode.SelectSingleNode(path);
			if (node == null)
			{
				throw new Exception("node not exist.");
			}
			return TransBool(node.InnerText);
		}

		public static bool GetBooleanIgnoreCase(XmlNode parentNode, string tagName)
		{
			XmlNode node;
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string parentPath = "./";
			node = parentNode.SelectSingleNode(parentPath+tagName);
			if(node != null)
			{
				return TransBool(node.InnerText);
			}
			node = parentNode.SelectSingleNode(parentPath+tagName.ToUpper());
			if(node != null)
			{
				return TransBool(node.InnerText);
			}
			node = parentNode.SelectSingleNode(parentPath+tagName.ToLower());
			if(node != null)
			{
				return TransBool(node.InnerText);
			}
			char[] chars = tagName.ToCharArray();
			for(int i = 0; i < chars.Length; i = i+1)
			{
				if(i == 0)
				{
					chars[i] = char.ToUpper(chars[i]);
				}
				else
				{
					chars[i] = char.ToLower(chars[i]);
				}
			}
			string correctCase = new string(chars);
			node = parentNode.SelectSingleNode(parentPath+correctCase);
			if(node != null)
			{
				return TransBool(node.InnerText);
			}
			throw new Exception("node not exist.");
		}

		public static bool TransBool(string name)
		{
			// Comparison is case-insensitive through ToLower, so "TRUE" and "False" convert but "
			// true" with a space does not, and a null name throws NullReferenceException from
			// ToLower.
			if(name=="1" || name.ToLower()=="true")
			{
				return true;
			}
			else if(name=="0" || name.ToLower()=="false")
			{
				return  false;
			}
			throw new Exception("can not convert '"+name+"' to boolean.");
		}

		public static string GetString(XmlNode parentNode, string tagName)
		{
			//一定要加"./"来保证node为空时返回的是null,否则返回的是对象本身
			string path = "./"+tagName;
			XmlNode node = parentNode.SelectSingleNode(path);
			if (node == null)
			{
				// Returns null for a missing element but an empty string for an element with no
				// text, so callers can tell the two apart.
				return null;
			}
			return node.InnerText;
		}

		public static string GetAttributeIgnoreCase(XmlNode node, string name)
		{
			XmlAttributeCollection attrs = node.Attributes;
			string lowerName = name.ToLower();
			// Both sides are lowered, so the first attribute whose name matches in any case wins.
			// The node must be an element, since Attributes is null for other node types.
			for(int i = 0; i < attrs.Count; i = i+1)
			{
				if(attrs.Item(i).Name.ToLower() == lowerName)
				{
					return attrs.Item(i).Value;
				}
			}
			return null;
		}

		public static void GetAttributeIgnoreCase(XmlNode node, string name, out string values)
		{
			// Performs the same search as the string-returning overload, delivering the value
			// through the out parameter, or null when no attribute matches.
			XmlAttributeCollection attrs = node.Attributes;
			string lowerName = name.ToLower();
			for(int i = 0; i < attrs.Count; i = i+1)
			{
				if(attrs.Item(i).Name.ToLower() == lowerName)
				{
					values = attrs.Item(i).Value;
					return;
				}
			}
			values = null;
		}

		public static void GetAttributeIgnoreCase(XmlNode node, string name, out int values, int defaults)
		{
			string strValues = GetAttributeIgnoreCase(node, name);
			// Only a missing attribute gives the default; a present but empty or non-numeric value
			// makes int.Parse throw.
			if(strValues == null) 
			{
				values = defaults;
			}
			else
			{
				values = int.Parse(strValues);
			}
		}

		public static void GetAttributeIgnoreCase(XmlNode node, string name, out bool values, bool defaults)
		{
			string strValues = GetAttributeIgnoreCase(node, name);
			// A present attribute must hold 1, 0, true or false in any case, or TransBool throws;
			// an absent one gives the default.
			if(strValues == null) 
			{
				values = defaults;
			}
			else
			{
				values = XmlUtils.TransBool(strValues);
			}
		}

		public static void GetValue(XmlNode parentNode, string tagName, out Guid outValue)
		{
			outValue = GetGuid(parentNode, tagName);
		}

		public static void GetValue(XmlNode parentNode, string tagName, out int outValue)
		{
			outValue = GetInt32(parentNode, tagName);
		}

		public static void GetValue(XmlNode parentNode, string tagName, out bool outValue)
		{
			outValue = GetBoolean(parentNode, tagName);
		}

		public static void GetValue(XmlNode parentNode, string tagName, out string outValue)
		{
			outValue = GetString(parentNode, tagName);
		}

		public static void GetValueIgnoreCase(XmlNode parentNode, string tagName, out int outValue)
		{
			outValue = GetInt32IgnoreCase(parentNode, tagName);
		}

		public static void GetValueIgnoreCase(XmlNode parentNode, string tagName, out string outValue)
		{
			outValue = GetStringIgnoreCase(parentNode, tagName);
		}

		public static void GetValueIgnoreCase(XmlNode parentNode, string tagName, out bool outValue)
		{
			outValue = GetBooleanIgnoreCase(parentNode, tagName);
		}

		public static XmlElement CreateXmlElement(XmlDocument xmlDoc, string name, object value)
		{
			XmlElement element = xmlDoc.CreateElement(name);
			// value.ToString() formats numbers and dates with the current culture, and a null
			// value throws.
			element.InnerText = value.ToString();
			return element;
		}

		public static XmlElement CreateXmlElement(XmlDocument xmlDoc, string name)
		{
			XmlElement element = xmlDoc.CreateElement(name);
			return element;
		}

		public static XmlElement CreateXmlElement(XmlDocument xmlDoc, string name, bool value)
		{
			XmlElement element = xmlDoc.CreateElement(name);
			// Writes lowercase text that TransBool reads back. A bool passed as object to the
			// other overload writes "True" or "False" instead, which TransBool also accepts.
			element.InnerText = value?"true":"false";
			return element;
		}

		public static string ConvertXmlTag(string originalXml)
		{
			// Ampersands are escaped first so the & inside entities added by later replacements is
			// not escaped again; "a<b" becomes "a&lt;b", not "a&amp;lt;b".
			originalXml = originalXml.Replace("&","&amp;");
			originalXml = originalXml.Replace("'","&apos;");
			originalXml = originalXml.Replace(">","&gt;");
			originalXml = originalXml.Replace("<","&lt;");
			originalXml = originalXml.Replace("\"","&quot;");
			return originalXml;
		}

		public static XmlDocument GetXmlDoc(string xmlPath)
		{
			XmlDocument config = new XmlDocument();
			// With XmlResolver null, external resources such as DTDs and entities are not fetched
			// during Load.
			config.XmlResolver = null;
			try
			{
				config.Load(xmlPath);
			}
			catch
			{
				// Any load failure, whether a missing file or malformed XML, returns null instead
				// of throwing, so callers must check for null.
				config = null;
			}
			return config;
		}

		public static XmlNode GetXmlNode(XmlNode xmlDoc, string xmlNodePath)
		{
			XmlNode node;
			try
			{
				// An invalid XPath expression returns null here, the same result as a valid path
				// that matches nothing.
				node = xmlDoc.SelectSingleNode(xmlNodePath);					
			}
			catch
			{
				return null;
			}
			return node;
		}
		#endregion
	}
}
