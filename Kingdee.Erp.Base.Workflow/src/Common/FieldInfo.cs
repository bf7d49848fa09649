/*
 * Serializable holder for one field's name, id, alias, description and type, all kept as public
 * strings.
 */
using System;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// Field information
	/// </summary>
    [Serializable]
	public class FieldInfo
	{
		public string Name;
		public string Id;
		public string Alias;
		public string Description;
		public string FieldType;

		public FieldInfo()
		{
		}

		/// <summary>
		/// Argument order is name, alias, id, so alias comes before id here although the fields
		/// declare id first.
		/// </summary>
		public FieldInfo(string name, string alias, string id, string desc, string type)
		{
			Name = name;
			Alias = alias;
			Id = id;
			Description = desc;
			FieldType = type;
		}
	}
}
