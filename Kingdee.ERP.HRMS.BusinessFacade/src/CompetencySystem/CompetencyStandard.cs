/*
 * Wraps one competency standard, which pairs a competency with a level and adds a description and
 * a comment, and moves its values between fields and a cached DataRow. The constructors fill the
 * fields either from a row passed in or from a row fetched by id through CompetencyStandardDB.
 * Save either copies the fields back into that cached row and saves the row's table, or, for an
 * instance built with no arguments, builds a new row from the data layer's empty table and inserts
 * it. Delete passes rule cleanup and row deletion to RunInTransaction as one delegate. The static
 * helpers list a competency's standards as objects or as a raw table.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.CompetencySystemDB;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
	/// <summary>
	/// CompetencyStandard hr核心平台-能力模型管理核心对象CompetencyStandard<BR>
	/// </summary>
	public class CompetencyStandard
	{
		#region "Field Part"
		/// <summary>
		/// Holds the row the fields were read from, which DoUpdate writes back to; it is null for a
		/// parameterless instance until DoInsert sets it to the newly added row.
		/// </summary>
		private DataRow _valueCache;
		/// <summary>
		/// True for the parameterless constructor until the first insert; Save uses it to choose
		/// insert over update.
		/// </summary>
		private bool _isNullInstance;
		private Guid _id;
		private Guid _competencyid;
		private Guid _levelid;
		private string _leveldescription;
		private string _comment;
		/// <summary>
		/// Taken from a LevelName column when the row has one, otherwise looked up through
		/// CompetencyLevel; CopyTo never writes it back.
		/// </summary>
		private string _levelName;
		#endregion

		#region "Constructor"
		/// <summary>
		/// null constrctor
		/// </summary>
		public CompetencyStandard()
		{
			_isNullInstance = true;
		}
		/// <summary>
		/// constructor with id
		/// </summary>
		public CompetencyStandard(Guid ID)
		{
			_isNullInstance = false;
			this.Initialize(ID);
		}
		/// <summary>
		/// constructor with datarow
		/// </summary>
		public CompetencyStandard(DataRow row)
		{
			_isNullInstance = false;
			// The caller's row becomes the cache, so later Save calls write into that row and save
			// the caller's whole table.
			_valueCache = row;
			this.Initialize(this._valueCache);
		}
		/// <summary>
		/// initialize the instance with id
		/// </summary>
		/// <param name="ID"></param>
		private void Initialize(Guid ID)
		{
			System.Data.DataTable dt = CompetencyStandardDB.Instance.GetEntityData(ID.ToString());
			// An unknown id surfaces as ArgumentNullException, not as an empty object.
			if(dt.Rows.Count == 0)
				throw new ArgumentNullException();
			// If the lookup returns several rows, only the first one is used.
			this._valueCache = dt.Rows[0];
			this.Initialize(this._valueCache);
		}
		/// <summary>
		/// initialize the instance with datarow
		/// </summary>
		/// <param name="row"></param>
		private void Initialize(DataRow row)
		{
			this._id = DbUtils.GetGuidValue(row["ID"]);
			this._competencyid = DbUtils.GetGuidValue(row["CompetencyID"]);
			this._levelid = DbUtils.GetGuidValue(row["LevelID"]);
			this._leveldescription = DbUtils.GetStringValue(row["LevelDescription"]);
			this._comment = DbUtils.GetStringValue(row["Comment"]);
			//两种情况下，对象模型实现有区别，
			//一种是通过数据库读
			//一种是通过数据集读，在数据集中已经存在levelname字段。
			try
			{
				// The catch chooses the lookup path. Any exception while reading this column, not
				// only a missing column, leads to loading CompetencyLevel by _levelid.
				this._levelName = DbUtils.GetStringValue(row["LevelName"], "");
			}
			catch
			{
				CompetencyLevel level = new CompetencyLevel(this._levelid);
				this._levelName = level.Name;
			}
		}
		#endregion

		#region "Property Part"
		public Guid ID
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		public Guid CompetencyID
		{
			get
			{
				return this._competencyid;
			}
			set
			{
				this._competencyid = value;
			}
		}

		public Guid LevelID
		{
			get
			{
				return this._levelid;
			}
			set
			{
				this._levelid = value;
			}
		}

		public string LevelDescription
		{
			get
			{
				return this._leveldescription;
			}
			set
			{
				this._leveldescription = value;
			}
		}

		public string Comment
		{
			get
			{
				return this._comment;
			}
			set
			{
				this._comment = value;
			}
		}

		/// <summary>
		/// just is one get property,no set property
		/// </summary>
		public string LevelName
		{
			get
			{
				return this._levelName;
			}
		}

		/// <summary>
		/// Asks the data layer on every read, keyed by the competency and level pair rather than by
		/// ID.
		/// </summary>
		public bool IsRef
		{
			get
			{
				CompetencyStandardDB competencySD = CompetencyStandardDB.Instance;
				return competencySD.IsRefByAll(this._competencyid,this._levelid);
			}
		}
		#endregion

		#region "Public Method"
		/// <summary>
		/// The choice rests only on _isNullInstance, so an instance built by id or by row always
		/// updates, even after its ID was changed through the setter.
		/// </summary>
		public void Save()
		{
			if( this._isNullInstance)
				this.DoInsert();
			else
				this.DoUpdate();
		}

		public void Delete()
		{
			RunInTransaction runInTran = new RunInTransaction();
			RunInTransactionDelegate del = new RunInTransactionDelegate(this.DoDelete);
			runInTran.Run(del);
		}

		private void DoInsert()
		{
			// Starting from the data layer's empty table gives the new row that table's columns
			// before CopyTo fills them.
			System.Data.DataTable dt = CompetencyStandardDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			this.CopyTo(row);
			dt.Rows.Add(row);
			CompetencyStandardDB.Instance.Save(dt);
			// The new row becomes the cache, so a second Save updates instead of inserting again.
			this._valueCache = row;
			this._isNullInstance = false;
		}
		private void DoUpdate()
		{
			this.CopyTo(this._valueCache);
			// Saves the whole table the cached row belongs to; for objects built by List, that is
			// the table of the entire query.
			CompetencyStandardDB.Instance.Save(this._valueCache.Table);
		}
		/// <summary>
		/// delete the instance
		/// </summary>
		private void DoDelete()
		{
			//先要删除匹配规则
			CompetencyMatch.DeleteRuleByCompetencyStandard(this._competencyid,this._levelid);
			// The row is deleted by ID, while the rules above are matched by competency and level.
			CompetencyStandardDB.Instance.Delete(this.ID.ToString());
		}

		/// <summary>
		/// copy property value to datarow
		/// </summary>
		/// <param name="row"></param>
		private void CopyTo(DataRow row)
		{
			// Only the five stored columns are written, each through DbUtils.GetNullValue;
			// LevelName is not copied.
			if( row == null)
				throw new ArgumentNullException();
			row["ID"] = DbUtils.GetNullValue(ID);
			row["CompetencyID"] = DbUtils.GetNullValue(CompetencyID);
			row["LevelID"] = DbUtils.GetNullValue(LevelID);
			row["LevelDescription"] = DbUtils.GetNullValue(LevelDescription);
			row["Comment"] = DbUtils.GetNullValue(Comment);
		}
		#endregion

		#region "Private Method"
		private bool IsRefByPosition()
		{
			CompetencyStandardDB competencySD = CompetencyStandardDB.Instance;
			return competencySD.IsRefByPosition(this._competencyid,this._levelid);
		}
		private bool IsRefByEmployee()
		{
			CompetencyStandardDB competencySD = CompetencyStandardDB.Instance;
			return competencySD.IsRefByEmployee(this._competencyid,this._levelid);
		}
		private bool IsRefByApplicant()
		{
			CompetencyStandardDB competencySD = CompetencyStandardDB.Instance;
			return competencySD.IsRefByApplicant(this._competencyid,this._levelid);
		}
		#endregion

		#region "Static Method"
		/// <summary>
		/// Returns an empty list when the data layer returns null. Otherwise it creates one object
		/// per row, built from that row without another query, and each object keeps its row as its
		/// cache.
		/// </summary>
		public static System.Collections.ArrayList List(Guid competencyId)
		{
			CompetencyStandardDB competencySD = CompetencyStandardDB.Instance;
			System.Data.DataTable dt = competencySD.List(competencyId);
			System.Collections.ArrayList arraylist = new System.Collections.ArrayList();
			if(dt == null)
				return arraylist;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				arraylist.Add(new CompetencyStandard(dt.Rows[i]));
			}
			return arraylist;
		}

		public static System.Data.DataTable GetDataTableList(Guid competencyId)
		{
			CompetencyStandardDB competencySD = CompetencyStandardDB.Instance;
			return competencySD.GetDataTableList(competencyId);
		}
		#endregion
	}
}
