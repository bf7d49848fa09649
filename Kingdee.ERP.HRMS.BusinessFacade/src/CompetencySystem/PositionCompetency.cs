/*
 * Wraps one position-competency record as five Guid properties backed by a cached DataRow, saved
 * through PositionCompetencyDB. A record is loaded either by ID, which queries its row, or from a
 * row the caller already holds. Save inserts when the instance was created empty and updates
 * otherwise, and both paths first copy the fields into a row via CopyTo. Static helpers list a
 * position's records and batch-insert them.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
/// <summary>
/// This object represents the properties and methods of a PositionCompetency.
/// </summary>
public class PositionCompetency
{
	#region Constructors
	public PositionCompetency()
	{
		_isNullInstance = true;
	}

	public PositionCompetency(Guid ID)
	{
		_isNullInstance = false;
		Initialize(ID);
	}

	public PositionCompetency(DataRow row)
	{
		_isNullInstance = false;
		// The row is kept so that later updates write back into this same row and its table.
		_valueCache = row;
		Initialize(_valueCache);
	}
    #endregion

	#region Private Methods

	private void Initialize(Guid ID)
	{
		DataTable table = PositionCompetencyDB.Instance.GetEntityData(ID.ToString());
		// An ID with no matching row throws ArgumentNullException rather than leaving the fields
		// empty.
		if (table.Rows.Count == 0)
		{
			throw new ArgumentNullException();
		}
		_valueCache = table.Rows[0];
		Initialize(_valueCache);
	}

	private void Initialize(DataRow row)
	{
		// Each column is read through DbUtils.GetGuidValue, and these column names must match the
		// ones written in CopyTo.
		_levelid = DbUtils.GetGuidValue(row["LevelID"]);
		_importid = DbUtils.GetGuidValue(row["ImportID"]);
		_id = DbUtils.GetGuidValue(row["ID"]);
		_positionid = DbUtils.GetGuidValue(row["PositionID"]);
		_competencyid = DbUtils.GetGuidValue(row["CompetencyID"]);
	}

	#endregion

	#region Public Methods
	public Guid LevelID
    {
        get{ return _levelid;}
        set{ _levelid = value;}
    }

    public Guid ImportID
    {
        get{ return _importid;}
        set{ _importid = value;}
    }

    public Guid ID
    {
        get{ return _id;}
        set{ _id = value;}
    }

    public Guid PositionID
    {
        get{ return _positionid;}
        set{ _positionid = value;}
    }

    public Guid CompetencyID
    {
        get{ return _competencyid;}
        set{ _competencyid = value;}
    }


	/// <summary>
	/// Instances made without an ID or row are inserted by their first Save and updated after it;
	/// loaded ones are updated in place.
	/// </summary>
	public void Save()
	{
		if (_isNullInstance)
		{
			DoInsert();
		}
		else
		{
			DoUpdate();
		}
	}

	public void Delete()
	{
		RunInTransaction runInTransaction = new RunInTransaction();
		RunInTransactionDelegate dele = new RunInTransactionDelegate(DoDelete);
		runInTransaction.Run(dele);
	}

	#endregion

	#region Private Operations
	private void DoInsert()
	{
		DataTable table = PositionCompetencyDB.Instance.EmptyTable;
		DataRow row = table.NewRow();
		CopyTo(row);
		table.Rows.Add(row);
		PositionCompetencyDB.Instance.Save(table);
		_valueCache = row;
		// After the first insert the new row becomes the cache, so a second Save updates it
		// instead of inserting again.
		_isNullInstance = false;
	}

	private void DoUpdate()
	{
		CopyTo(_valueCache);
		// Saves the cached row's whole table, which for a caller-supplied row may contain other
		// rows as well.
		PositionCompetencyDB.Instance.Save(_valueCache.Table);
	}

	private void DoDelete()
	{
		// Deletes by the current ID property, so changing ID through its setter changes which
		// record is removed.
		PositionCompetencyDB.Instance.Delete(ID.ToString());
	}

	private void CopyTo(DataRow row)
	{
		if (row == null)
		{
			throw new ArgumentNullException();
		}
		row["LevelID"] = DbUtils.GetNullValue(LevelID);
		row["ImportID"] = DbUtils.GetNullValue(ImportID);
		row["ID"] = DbUtils.GetNullValue(ID);
		row["PositionID"] = DbUtils.GetNullValue(PositionID);
		row["CompetencyID"] = DbUtils.GetNullValue(CompetencyID);
	}

	#endregion
	#region  Static Methods
		public static DataTable List(Guid positinId)
		{
                PositionCompetencyDB instance = PositionCompetencyDB.Instance;
                return instance.List(positinId);
		}

        public static void BatchInsert(string positionIDs,Guid competencyID, Guid levelID, Guid importID)
        {
            PositionCompetencyDB instance = PositionCompetencyDB.Instance;
            // positionIDs is passed on as one string, and every listed position gets the same
            // competency, level and import IDs.
            instance.BatchInsert(positionIDs,competencyID, levelID, importID);
        }
		#endregion
		#region private state variables

		private DataRow _valueCache;
	    private bool _isNullInstance;
        private Guid _levelid;
        private Guid _importid;
        private Guid _id;
        private Guid _positionid;
        private Guid _competencyid;
		#endregion
}
}
