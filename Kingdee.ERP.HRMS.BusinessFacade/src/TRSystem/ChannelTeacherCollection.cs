/*
 * List of ChannelTeacher objects over an ArrayList, implementing ICollection. The reader and
 * DataTable constructors take link IDs from column 0. Each ID is loaded through the
 * ChannelTeacher(Guid) constructor, which is a separate ChannelTeacherDB lookup.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
using System;
using System;
using System.Data;
using System.Collections;



public class ChannelTeacherCollection : ICollection
{
	private ArrayList _arrayList;

	
public ChannelTeacherCollection(IDataReader datareader)
{
	if (datareader == null)
		throw new ArgumentNullException("datareader");
			
	_arrayList = new ArrayList();

	while (datareader.Read())
	{
		Guid _id = datareader.GetGuid(0);
		this.Add(new ChannelTeacher(_id));
	}
	datareader.Close(); 
}
	
public ChannelTeacherCollection()
{
	_arrayList = new ArrayList();
}
	
public ChannelTeacherCollection(DataTable dataTable)
{
	if (dataTable == null)
		throw new ArgumentNullException("dataTable");
				
	// Presizes the list to the row count; an empty table gives an empty collection.
	_arrayList = new ArrayList(dataTable.Rows.Count);
	for (int i = 0; i < dataTable.Rows.Count; i ++)
	{
		Guid _id = (Guid)dataTable.Rows[i][0]; 
		this.Add(new ChannelTeacher(_id));
	}
}
	
public  int Count 
{
	get { return _arrayList.Count ; }
}
	
public  bool IsSynchronized 
{
	get { return _arrayList.IsSynchronized; }
}
	
public  object SyncRoot 
{
	get { return _arrayList.SyncRoot; }
}
	
public   void CopyTo(  System.Array array, int index   )
{
	_arrayList.CopyTo(array, index);
}
	
public   System.Collections.IEnumerator GetEnumerator()
{
	return _arrayList.GetEnumerator();
}
	
public  ChannelTeacher this[int index] 
{
	get { return (ChannelTeacher)_arrayList[index]; }
}

	
	
public   int  Add(   ChannelTeacher item   )
{
	// Returns the zero-based position the item was stored at; the same item can be added more than
	// once.
	return _arrayList.Add(item);
}
	
public   void  RemoveAt(   int index   )
{
	_arrayList.RemoveAt(index);
}
	
public   void  Remove(   ChannelTeacher item   )
{
	_arrayList.Remove(item);
}

}
}
