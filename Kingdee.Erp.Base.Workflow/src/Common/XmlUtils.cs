/*
 * Static helpers for reading, building and converting XML nodes. Readers select a child node by
 * XPath and fall back to a default value when it is missing; the ReadElement overloads forward to
 * them. Serialize writes a Hashtable as child elements named by each key, and Deserialize reads a
 * map back from the Name or name attributes of child elements.
 */
using System;
using System.Xml;
using System.Collections;

namespace Kingdee.Erp.Base.Workflow.Common{
	public class XmlUtils{
		#region ==读取XML对象==
		public static void GetAttribute(XmlElement element, string attrName ,out string value){ 
			value= element.GetAttribute(attrName);
		}

		public static string ReadString(XmlNode element, string subElementName){
			XmlNode node =element.SelectSingleNode(subElementName);
			// An absent node and an empty one both yield an empty string.
			if(node==null){return string.Empty;}
			return node.InnerText;
		}
		public static DateTime ReadDateTime(XmlNode element, string subElementName){ 
			XmlNode node =element.SelectSingleNode(subElementName) ;
			// An absent node yields DateTime.MinValue; text that DateTime.Parse cannot read throws
			// instead.
			if(node==null){return DateTime.MinValue;}
			return DateTime.Parse(node.InnerText);
		}

		public static void ReadElement(XmlNode element, string subElementName, out string value){ 
			value=ReadString(element,subElementName);
		}

		public static void ReadElement(XmlNode element, string subElementName, out DateTime value){
			value=ReadDateTime(element,subElementName);
		}
		#endregion
		#region ==转换单据==

		public static XmlDocument Serialize(Hashtable hashtable){
			XmlDocument xmlDoc = new XmlDocument();
			XmlElement xmlElement;
			// A document allows only one root element, so entries are appended under a single root.
			XmlElement root=xmlDoc.CreateElement("Hashtable");
			xmlDoc.AppendChild(root);
			foreach(DictionaryEntry dictionaryEntry in hashtable){
				// Each key must be a string that is a valid XML name, or the cast or CreateElement
				// throws.
				xmlElement=xmlDoc.CreateElement((string)dictionaryEntry.Key);
				xmlElement.InnerText=dictionaryEntry.Value.ToString();
				root.AppendChild(xmlElement);
			}
			return xmlDoc;
		}

		public static Hashtable Deserialize(XmlElement xmlElement){
			Hashtable hashtable=new Hashtable();
			string key; string value;
			string name; string innerXml;
			// Every child node must be an element, because the foreach casts each one to
			// XmlElement.
			foreach(XmlElement element in xmlElement.ChildNodes){
				// "Name" is tried before "name"; the first element with a given key wins, later
				// duplicates and elements with neither attribute are skipped.
				if (element.HasAttribute("Name") && !hashtable.ContainsKey(element.GetAttribute("Name"))){
					key=element.GetAttribute("Name");
					// InnerXml keeps child markup and escapes, so "a &amp; b" stays escaped in the
					// value.
					value=element.InnerXml;
					hashtable.Add(key,value);
				}
				else if (element.HasAttribute("name") && !hashtable.ContainsKey(element.GetAttribute("name"))){
					name=element.GetAttribute("name");
					innerXml=element.InnerXml;
					hashtable.Add(name,innerXml);
				}
			}
			return hashtable;
		}
		#endregion

		#region ==生成XML对象==
		public static XmlElement CreateXmlElement(XmlDocument xmlDoc, string elementName, string innerText){ 
			XmlElement element= xmlDoc.CreateElement(elementName);
			// A null innerText leaves the element empty.
			if (innerText != null){ 
				element.InnerText=innerText;
			}
			return element;
		}

		public static XmlAttribute CreateXmlAttribute(XmlDocument xmlDoc, string attrName, int attrValue){ 
			XmlAttribute attr= xmlDoc.CreateAttribute(attrName);
			attr.Value=attrValue.ToString();
			return attr;
		}

		public static XmlAttribute CreateXmlAttribute(XmlDocument xmlDoc, string attrName, string attrValue){
			XmlAttribute attr= xmlDoc.CreateAttribute(attrName);
			attr.Value=attrValue;
			return attr;
		}
		#endregion
	}
}
