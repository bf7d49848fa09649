/*
 * Holds one parameter record (category, key, id, description and three value columns) and moves it
 * between a database row and plain properties. An instance is either blank, to be inserted, or
 * built from an id or a DataRow. Initialize reads that row's columns into fields and keeps the row
 * for later updates. Save and SaveWithTrans choose insert or update from _isNullInstance, and both
 * write the fields back through CopyTo, which uses the same column names Initialize reads. Delete
 * and the static Exist checks go straight to HugeParamDB.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem {
#region Using directives

using System;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.BaseSystem;

using Kingdee.ERP.HRMS.Data;

#endregion

public class HugeParam
{
	#region Private Fields
/// <summary>
/// The row the fields were loaded from or last inserted into; DoUpdate writes into it, so it must
/// be set before any update.
/// </summary>
private System.Data.DataRow _valueCache = null;
private bool _isNullInstance = false;
private string _category;
private string _key;
private System.Guid _id;
private string _description;
private string _value;
private string _value_CHT;
private string _value_EN;
	#endregion

	#region Constructor
public HugeParam()
{
	// A blank instance has no cached row, so its first save inserts.
	this._isNullInstance = true;
}
public HugeParam(System.Guid id)
{
	_isNullInstance = false;
	this.Initialize(id);
}
public HugeParam(System.Data.DataRow row)
{
	_isNullInstance = false;
	_valueCache = row;
	this.Initialize(_valueCache);
}
	#endregion

	#region Private Methods
private void Initialize(System.Guid id)
{
	System.Data.DataTable table = HugeParamDB.Instance.GetEntityData(id.ToString());
	// An id with no matching row ends in ArgumentNullException here rather than an empty instance.
	if (table.Rows.Count == 0)
	{
		throw new System.ArgumentNullException();
	}
	this._valueCache = table.Rows[0];
	this.Initialize(_valueCache);		
}
private void Initialize(System.Data.DataRow row)
{
		_category = DbUtils.GetStringValue(row["FCategory"]);
		_key = DbUtils.GetStringValue(row["FKey"]);
		_id = DbUtils.GetGuidValue(row["FID"]);
		_description = DbUtils.GetStringValue(row["FDescription"]);
		_value = DbUtils.GetStringValue(row["FValue"]);
		_value_CHT = DbUtils.GetStringValue(row["FValue_CHT"]);
		_value_EN = DbUtils.GetStringValue(row["FValue_EN"]);
}
	#endregion

	#region Public Properties
public string Category
{
	get
	{
		return _category;
	}
	set
	{
			_category = value;
	}
}
public string Key
{
	get
	{
		return _key;
	}
	set
	{
			_key = value;
	}
}
public System.Guid ID
{
	get
	{
		return _id;
	}
	set
	{
			_id = value;
	}
}
public string Description
{
	get
	{
		return _description;
	}
	set
	{
			_description = value;
	}
}
public string Value
{
	get
	{
		return _value;
	}
	set
	{
			_value = value;
	}
}
public string Value_CHT
{
	get
	{
		return _value_CHT;
	}
	set
	{
			_value_CHT = value;
	}
}
public string Value_EN
{
	get
	{
		return _value_EN;
	}
	set
	{
			_value_EN = value;
	}
}
	#endregion
	
	#region Public Methods
public void Save()
{
	// The choice rests on which constructor ran and on whether this instance was saved since.
	if(this._isNullInstance)
	{
		this.DoInsert();
	}
	else
	{
		this.DoUpdate();
	}
}

public void SaveWithTrans()
{
	// The same insert-or-update choice as Save, run as a delegate inside a RunInTransaction.
	RunInTransaction t = new RunInTransaction();
	if(this._isNullInstance)
	{
		t.Run(new RunInTransactionDelegate(DoInsert));
	}
	else
	{
		t.Run(new RunInTransactionDelegate(DoUpdate));
	}
	t.Dispose();
}
public void Delete()
{
	RunInTransaction t = new RunInTransaction();
	t.Run(new RunInTransactionDelegate(DoDelete));
	t.Dispose();
}
public static bool Exist(string fieldName, string fieldValue)
{
	return HugeParamDB.Instance.Exist(fieldName, fieldValue);
}
public static bool Exist(string[] fieldNames, string[] fieldValues)
{
	return HugeParamDB.Instance.Exist(fieldNames, fieldValues);
}
#endregion 


#region Private Methods

private void DoInsert()
{
	System.Data.DataTable table = HugeParamDB.Instance.EmptyTable;
	System.Data.DataRow newRow = table.NewRow();
	this.CopyTo(newRow);
	table.Rows.Add(newRow);
	HugeParamDB.Instance.Save(table);
	// Keeping the new row and clearing the flag turns later saves of this instance into updates of
	// that same row, not second inserts.
	this._valueCache = newRow;
	this._isNullInstance = false;
}
/// <summary>
/// Needs _valueCache, so only instances built from an id or a row, or saved once, take this path. The whole
/// table that owns the cached row is saved.
/// </summary>
private void DoUpdate()
{
	this.CopyTo(_valueCache);
	HugeParamDB.Instance.Save(_valueCache.Table);
}
private void DoDelete()
{
	// Removes by the ID string alone; the fields and cached row stay as they were.
	HugeParamDB.Instance.Delete(this.ID.ToString());
}
private void CopyTo(System.Data.DataRow row)
{
	// Reached with null when DoUpdate runs on an instance that has no cached row.
	if(row == null)
	{
		throw new System.ArgumentNullException();
	}
	row["FCategory"] = DbUtils.GetNullValue(this.Category);
	row["FKey"] = DbUtils.GetNullValue(this.Key);
	row["FID"] = DbUtils.GetNullValue(this.ID);
	row["FDescription"] = DbUtils.GetNullValue(this.Description);
	row["FValue"] = DbUtils.GetNullValue(this.Value);
	row["FValue_CHT"] = DbUtils.GetNullValue(this.Value_CHT);
	row["FValue_EN"] = DbUtils.GetNullValue(this.Value_EN);	
}
#endregion

}
}
