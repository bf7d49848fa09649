/*
 * Typed list of Property objects, looked up by position or by case-insensitive name, and filled
 * only from within the assembly.
 */
using System;
namespace Kingdee.ERP.HRMS.SystemFrameworks.SystemManager 
{
	public class PropertyCollection : InternalCollectionBase	
	{
		public PropertyCollection() : base()
		{
		}
		
		public int IndexOf(string name)
		{
			int i = List.Count;
			Property prop;
			for (int j = 0; j < i; j++) 
			{
				prop = (Property)List[j];
				// Linear scan that returns the first match, and a null name throws here.
				if (name.ToLower() == prop.Name.ToLower())
				{
					return j;
				}
			}
			return -1;
		}

		public bool Exist(string name)
		{
			return IndexOf(name) >= 0;
		}
        
		public Property this[int index]
		{
			get {return (Property)List[index];}
		}
		
		public Property this[string name]
		{
			// An unknown name gives -1, which makes ArrayList throw ArgumentOutOfRangeException,
			// so check Exist first.
			get {int index = IndexOf(name); return (Property)List[index];}
		}
		
		internal void Add(Property property) 
		{
			List.Add(property);
		}        
	}
}
