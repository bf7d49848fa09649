/*
 * Represents an exam paper row (name, unit, item count, creation date, total score and the integer
 * IsUsed and Origin values) and persists it through PaperDB. New instances insert on their first
 * Save, and loaded ones write back into their cached row. Static helpers build Paper or PaperItem
 * lists by loading each ID from the first column of a query result. A few existence checks run SQL
 * through DbUtils against hr_tr_paperitem and hr_tr_exampaper and return true when at least one
 * row matches.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	using System;
	using System.Data;
	using System.Collections;
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.Data;
	using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;


	public class Paper
	{
		private System.Data.DataRow _valueCache; 
		private bool _isNullInstance;
		private string _name;
		private System.Guid _id;
		private System.Guid _unitid;
		private int _itemamount;
		private System.DateTime _createdate;
		private decimal _totalscore;
		private int _isused;
		private int _origin;
	
		public Paper() 
		{
			_isNullInstance = true;
		}
	
		public Paper(System.Guid ID) 
		{
			_isNullInstance = false;	
			Initialize(ID);
		}
	
		public Paper(DataRow row) 
		{
			_isNullInstance = false;
			_valueCache = row;
			Initialize(_valueCache);
		}
		/// <summary>
		/// Throws ArgumentNullException when PaperDB returns no row for the ID.
		/// </summary>
		private void Initialize(Guid ID)
		{
			DataTable dt = PaperDB.Instance.GetEntityData(ID.ToString());
			if (dt.Rows.Count == 0)
				throw new ArgumentNullException();
			
			_valueCache = dt.Rows[0];
			Initialize(_valueCache);
		}
		
		private void Initialize(DataRow row)
		{
			_name = DbUtils.GetStringValue(row["Name"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_unitid = DbUtils.GetGuidValue(row["UnitID"]);
			_itemamount = DbUtils.GetInt32Value(row["ItemAmount"]);
			_createdate = DbUtils.GetDateTimeValue(row["CreateDate"]);
			_totalscore = DbUtils.GetDecimalValue(row["TotalScore"]);
			_isused = DbUtils.GetInt32Value(row["IsUsed"]);
			_origin = DbUtils.GetInt32Value(row["Origin"]);

		}

		public string Name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		public decimal TotalScore
		{
			get { return this._totalscore; }
			set { this._totalscore = value; }
		}
		public int IsUsed
		{
			get { return this._isused; }
			set { this._isused = value; }
		}
		public int Origin
		{
			get { return this._origin; }
			set { this._origin = value; }
		}
		public Guid ID
		{
			get { return this._id; }
			set { this._id = value; }
		}
		public Guid UnitID
		{
			get { return this._unitid; }
			set { this._unitid = value; }
		}
		public int ItemAmount
		{
			get { return this._itemamount; }
			set { this._itemamount = value; }
		}
		public DateTime CreateDate
		{
			get { return this._createdate; }
			set { this._createdate = value; }
		}
		
		/// <summary>
		/// Insert or update is chosen by _isNullInstance, which only the parameterless constructor
		/// sets and DoInsert clears.
		/// </summary>
		public void Save()
		{
			if (_isNullInstance)
			{
				DoInsert();
				return;
			}

			DoUpdate();
		}

		public void Delete()
		{
			RunInTransaction t = new RunInTransaction();
			RunInTransactionDelegate d = new RunInTransactionDelegate(DoDelete);
			t.Run(d);
		}
		private void DoInsert()
		{
			DataTable dt = PaperDB.Instance.EmptyTable;
			DataRow row = dt.NewRow();
			
			CopyTo(row);
			dt.Rows.Add(row);
			
			PaperDB.Instance.Save(dt);
			_valueCache = row;
			_isNullInstance = false;
		}
			
		/// <summary>
		/// Needs the cached row from loading or from a previous insert; CopyTo throws
		/// ArgumentNullException if it is absent.
		/// </summary>
		private void DoUpdate()
		{
			CopyTo(_valueCache);
			PaperDB.Instance.Save(_valueCache.Table);
		}
			
		private void DoDelete()
		{
			PaperDB.Instance.Delete(this.ID.ToString());
		}
			
		private void CopyTo(DataRow row)
		{
			if (row == null)
				throw new ArgumentNullException();
			
			row["Name"] = DbUtils.GetNullValue(this.Name);
			row["ID"] = DbUtils.GetNullValue(this.ID);
			row["UnitID"] = DbUtils.GetNullValue(this.UnitID);
			row["ItemAmount"] = DbUtils.GetNullValue(this.ItemAmount);
			row["CreateDate"] = DbUtils.GetNullValue(this.CreateDate);
			row["IsUsed"] = DbUtils.GetNullValue(this.IsUsed);
			row["Origin"] = DbUtils.GetNullValue(this.Origin);
			row["TotalScore"] = DbUtils.GetNullValue(this.TotalScore);
		}
		/// <summary>
		/// Turns each row of dt into a Paper by reading a Guid from column 0 and loading that paper
		/// again by ID, so the other columns of dt are not used.
		/// </summary>
		private static ArrayList GetList(DataTable dt)
		{
			ArrayList MyElements = new ArrayList(dt.Rows.Count);

			for (int i = 0; i < dt.Rows.Count; i ++)
			{
				Guid _id_ = (Guid)dt.Rows[i][0]; 

				MyElements.Add(new Paper(_id_));
			}		
			return MyElements;
		}
		#region 自定义方法
		public static ArrayList GetPaperList(string[] unitCodes, string condition, string sort)
		{
			// unitCodes, condition and sort are forwarded unchanged to PaperDB.GetPaperList, and
			// the resulting IDs are loaded one by one.
			return Paper.GetList(PaperDB.GetPaperList(unitCodes, condition, sort));
		}
		/// <summary>
		/// Tells whether the paper already has an item with this number; for example, it returns
		/// true if any hr_tr_paperitem row has this paper ID and number 5.
		/// </summary>
		public static bool IsExistNumber(Guid paperid, int number)
		{
			string s = "select * from hr_tr_paperitem where paperid=? and number=?";
            DataTable dt;
			// Parameters are passed in the same order as the ? marks in the SQL.
			DbUtils.RunSelectCommand(s,out dt,DbUtils.MakeGuidInParam("@paperid",paperid),DbUtils.MakeInt32InParam("@number",number));
			if (dt.Rows.Count > 0)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Same check as IsExistNumber, but it skips the item pitemid itself, so an item being
		/// edited does not clash with its own number. If only item A has number 3, asking with A's
		/// id and 3 returns false.
		/// </summary>
		public static bool IsExistNumber2(Guid paperid, Guid pitemid, int number)
		{
			string s = "select * from hr_tr_paperitem where paperid=? and id<>? and number=?";
            DataTable dt;
			DbUtils.RunSelectCommand(s,out dt,DbUtils.MakeGuidInParam("@paperid",paperid),
				DbUtils.MakeGuidInParam("@id",pitemid),DbUtils.MakeInt32InParam("@number",number));
			if (dt.Rows.Count > 0)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Loads a PaperItem for each ID in column 0 of PaperDB.GetItemList(qID), keeping row
		/// order.
		/// </summary>
		public static ArrayList GetItemList(Guid qID)
		{
			ArrayList MyElements;
			DataTable dt = PaperDB.GetItemList(qID);
			MyElements=new ArrayList(dt.Rows.Count); 

			for (int i = 0; i < dt.Rows.Count; i ++)
			{
				Guid _id_ = (Guid)dt.Rows[i][0]; 

				MyElements.Add(new PaperItem(_id_));
			}		
			return MyElements;

		}
		/// <summary>
		/// True when hr_tr_exampaper already holds a row with this name in the given unit; the name
		/// goes in as a varchar parameter of length 100.
		/// </summary>
		public static bool IsHasExportToUnit(string qname, Guid unitid)
		{
			string s = "select *  from hr_tr_exampaper where name=? and unitid=?";
			DataTable dt;
			DbUtils.RunSelectCommand(s,out dt,DbUtils.MakeVarCharInParam("@name",qname,100),
				DbUtils.MakeGuidInParam("@unitid",unitid));
			if (dt.Rows.Count > 0)
				return true;
			else
				return false;
		}
		#endregion


	}
}
