/*
 * Moves one paper item record (answer, name, number, content, ID, paper ID, score) between a
 * DataRow and plain fields, and writes it back through PaperItemDB. An instance is either loaded
 * by id or wrapped around a given row. In both cases the row is kept in _valueCache and copied
 * into the fields by Initialize. Callers change properties and then call Save. Save either inserts
 * a new row built by CopyTo, or copies the fields back into the cached row and saves that row's
 * table. Delete removes the record by ID inside RunInTransaction; Save does not use a transaction.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.TRSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.TRSystem
{
	[Serializable]
	public class PaperItem
	{
		//缓存
		private System.Data.DataRow _valueCache;
		/// <summary>
		/// True only for a default-built instance until its first successful insert. Save reads it
		/// to choose between insert and update.
		/// </summary>
		private bool _isNullInstance;

		#region 构造函数
		public PaperItem()
		{
			_isNullInstance = true;
		}
		public PaperItem(Guid ID)
		{
			_isNullInstance = false;
			Initialize(ID);
		}
		/// <summary>
		/// The given row is kept by reference, not copied, so a later update writes into this same
		/// row and saves the table it belongs to.
		/// </summary>
		public PaperItem(System.Data.DataRow row)
		{
			_isNullInstance = false;
			_valueCache=row;
			Initialize(_valueCache);
		}
		private void Initialize(Guid ID)
		{
			System.Data.DataTable table = PaperItemDB.Instance.GetEntityData(ID.ToString());

			//insure item is existed
			if (table.Rows.Count == 0)
			{
				// An id with no matching row ends construction with this exception, so a
				// PaperItem(Guid) never exists for a missing record.
				throw new System.ArgumentNullException();
			}

			_valueCache = table.Rows[0];
			Initialize(_valueCache);
		}
		private void Initialize(System.Data.DataRow row)
		{
			_answer = DbUtils.GetStringValue(row["Answer"]);
			_name = DbUtils.GetStringValue(row["Name"]);
			_number = DbUtils.GetInt32Value(row["Number"]);
			_content = DbUtils.GetStringValue(row["Content"]);
			_id = DbUtils.GetGuidValue(row["ID"]);
			_paperid = DbUtils.GetGuidValue(row["PaperID"]);
			_score = DbUtils.GetDecimalValue(row["Score"]);
		}
		#endregion
		//属性变量
		#region 属性

		//PaperItem的答题规则RULE中的$CONTENTS$/$ANSWER$
		private string _answer;
		public string Answer
		{
			get{ return _answer; }
			set{ _answer = value; }
		}
		//Name
		private string _name;
		public string Name
		{
			get{ return _name; }
			set{ _name = value; }
		}
		//number顺序号
		private int _number;
		public int Number
		{
			get{ return _number; }
			set{ _number = value; }
		}
		//PaperItem的答题规则RULE中的$CONTENTS$部分
		private string _content;
		public string Content
		{
			get{ return _content; }
			set{ _content = value; }
		}
		//ID内码
		private Guid _id;
		public Guid ID
		{
			get{ return _id; }
			set{ _id = value; }
		}
		//PaperID试卷
		private Guid _paperid;
		public Guid PaperID
		{
			get{ return _paperid; }
			set{ _paperid = value; }
		}
		//Score分数
		private decimal _score;
		public decimal Score
		{
			get{ return _score; }
			set{ _score = value; }
		}
		#endregion
		#region 事件

		public void Save()
		{

			if(_isNullInstance)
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
			RunInTransactionDelegate runInTransactionDelegate = new RunInTransactionDelegate(DoDelete);

			runInTransaction.Run(runInTransactionDelegate);
		}

		//增加操作
		private void DoInsert()
		{
			System.Data.DataTable table = PaperItemDB.Instance.EmptyTable;
			System.Data.DataRow row = table.NewRow();
			CopyTo(row);
			table.Rows.Add(row);
			PaperItemDB.Instance.Save(table);
			// Caching the added row and clearing the flag makes the next Save update this row
			// instead of inserting it again.
			_valueCache = row;
			_isNullInstance = false;
            
		}

		//更新操作
		private void DoUpdate()
		{
			// Needs a cached row. A default-built instance has none until its first insert, so
			// CopyTo would throw ArgumentNullException.
			CopyTo(_valueCache);
			PaperItemDB.Instance.Save(_valueCache.Table);
		}

		//删除操作
		private void DoDelete()
		{
			// Only the ID property is used, so this deletes whatever ID is currently set,
			// regardless of the cached row.
			PaperItemDB.Instance.Delete(this.ID.ToString());
		}

		private void CopyTo(System.Data.DataRow row)
		{
			if (row == null)
			{
				throw new System.ArgumentNullException();
			}

			//answer
			row["Answer"] = DbUtils.GetNullValue(this.Answer);
			//name
			row["Name"] = DbUtils.GetNullValue(this.Name);
			//number
			row["Number"] = DbUtils.GetNullValue(this.Number);
			//content
			row["Content"] = DbUtils.GetNullValue(this.Content);
			//ID
			row["ID"] = DbUtils.GetNullValue(this.ID);
			//PaperID
			row["PaperID"] = DbUtils.GetNullValue(this.PaperID);
			//Score
			row["Score"] = DbUtils.GetNullValue(this.Score);
		}
		#endregion
	}
}
