/*
 * Business objects for appraisal scoring. EvalScore is a scored option row of a check unit, with a
 * name, a percent and an order number. EvalScoreCollection is an array-backed list of such
 * options. D_CheckObject is one employee under appraisal. EvalScore and D_CheckObject hold nothing
 * but their id: each property getter or setter creates a data-layer object and reads or writes the
 * value for that id at the time of the call. D_CheckObject combines the evaluation-period scores
 * with the averaged feedback score into a total, and UpdateFeedback recomputes the stored score
 * once feedback is complete.
 */
using System;
using System.Collections;
using System.Web.Services;
using EvateSystemDB = Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
	/// <summary>
	/// EvalScoreCollection 的摘要说明。
	/// </summary>
	public class EvalScoreCollection : ICollection
	{
		/// <summary>
		/// The smallest step by which the array grows; the starting array has four times this many
		/// slots, 16.
		/// </summary>
		private const int _MinimumGrow = 4;
		private EvalScore[] _array;
		/// <summary>
		/// Number of stored items.
		/// </summary>
		private int _size;
		/// <summary>
		/// Slot index where Add writes next, taken modulo the array length; SetCapacity resets it
		/// to _size.
		/// </summary>
		private int _capacity;

		public EvalScoreCollection()
		{
			_array = new EvalScore[_MinimumGrow*4];
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// Each row's ID column must hold a Guid. GetEvalScore returns null for Guid.Empty, and Add
		/// then stores that null.
		/// </summary>
		public EvalScoreCollection(DataTable dt)
		{
			_array = new EvalScore[_MinimumGrow*4];
			_capacity = 0;
			_size = 0;
			Guid ID;
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				ID = (Guid)dt.Rows[i]["ID"];
				this.Add(EvalScore.GetEvalScore(ID));
			}
		}

		/// <summary>
		/// Reads column 0 of every record as a Guid; the reader is left open after the loop.
		/// </summary>
		public EvalScoreCollection(IDataReader dr)
		{
			_array = new EvalScore[_MinimumGrow*4];
			_capacity = 0;
			_size = 0;
			while(dr.Read())
			{
				Guid ID = dr.GetGuid(0);
				this.Add(EvalScore.GetEvalScore(ID));
			}
		}

		#region ICollection 成员
		public int Count
		{
			get
			{
				return _size;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				return this;
			}
		}

		public void CopyTo(Array array, int index)
		{
			throw new Exception("To be suplied");
		}

		/// <summary>
		/// Wraps the index modulo the array length, so the enumerator never indexes past the end of
		/// the array.
		/// </summary>
		internal EvalScore GetElement(int i)
		{
			return _array[i%_array.Length];
		}

		#endregion

		#region IEnumerable 成员

		public IEnumerator GetEnumerator()
		{
			return new EvalScoreEnumerator(this);
		}

		#endregion

		#region IList 成员

		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public EvalScore this[int index]
		{
			get
			{
				// Only the upper bound is checked; a negative index reaches the array and throws
				// IndexOutOfRangeException there.
				if(index < _size)
					return _array[index];
				else
					throw new Exception(HRResource.GetResource( "数组越界","009004026803"));
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		public EvalScore this[string itemname]
		{
			get
			{
				throw new Exception("To be suplied");
			}
			set
			{
				throw new Exception("To be suplied");
			}
		}

		/// <summary>
		/// Duplicates are found by reference across every slot; a repeated object is skipped and -1
		/// is returned. On success the return value is the new count, not the item's index: the
		/// first Add into an empty collection returns 1.
		/// </summary>
		public int Add(EvalScore value)
		{
			foreach(EvalScore o in _array)
			{
				if(o != null)
					if(value == o)
						return -1;
			}

			if(_size == _array.Length)
			{
				// When every slot is full, the array doubles, growing by at least _MinimumGrow
				// slots; for example, 16 slots become 32.
				int newcapacity = _array.Length*2;
				if(newcapacity < (_array.Length+_MinimumGrow))
					newcapacity = _array.Length + _MinimumGrow;
				SetCapacity(newcapacity);
			}

			// Writes at the current write slot and advances it with wraparound; after a resize
			// that slot equals _size, so appends continue right after the copied items.
			_array[_capacity] = value;
			_capacity = (_capacity+1) % _array.Length;
			_size++;
			return _size;
		}

		/// <summary>
		/// With items present and a nonzero write slot, it copies slots 0 to _size-1; with write
		/// slot 0, it copies the whole old array. The write slot then becomes _size.
		/// </summary>
		private void SetCapacity(int capacity)
		{
			EvalScore[] newArray = new EvalScore[capacity];
			if(_size > 0)
			{
				if(_capacity > 0)
				{
					Array.Copy(_array,0,newArray,0,_size);
				}
				else
				{
					Array.Copy(_array,0,newArray,0,_array.Length);
					Array.Copy(_array,0,newArray,_array.Length ,_capacity );
				}
			}
			_array = newArray;
			_capacity = _size;
		}

		/// <summary>
		/// Nulls the first _size slots, or the whole array when the write slot is 0, then resets
		/// the count and the write slot; the array length is kept.
		/// </summary>
		public void Clear()
		{
			if(_capacity > 0)
			{
				Array.Clear(_array,0,_size);
			}
			else
			{
				Array.Clear(_array,0,_array.Length);
				Array.Clear(_array,0,_capacity);
			}
			_capacity = 0;
			_size = 0;
		}

		/// <summary>
		/// EvalScore defines no == operator, so this compares references over every slot; null is
		/// never found.
		/// </summary>
		public bool Contains(EvalScore value)
		{
			foreach(EvalScore o in _array)
			{
				if(o != null)
					if(value == o)
						return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the raw array slot of the first reference match, or -1 if there is none.
		/// </summary>
		public int IndexOf(EvalScore value)
		{
			for(int i = 0;i < _array.Length;i++)
			{
				if(_array[i] != null)
					if(value == _array[i])
						return i;
			}
			return -1;
		}

		/// <summary>
		/// Unlike Add, which returns -1 for a duplicate, Insert throws for null and for an object
		/// already present.
		/// </summary>
		public void Insert(int index,EvalScore value)
		{
			if(value == null)
			{
				throw new Exception(HRResource.GetResource("插入对象不能为空","009004026805"));
			}
			foreach(EvalScore o in _array)
			{
				if(o != null)
					if(value == o)
						throw new Exception(HRResource.GetResource("目标在集合中","009004026806"));
			}

			if(_size == _array.Length)
			{
				int newcapacity = _array.Length * 2;
				if(newcapacity < (_array.Length+_MinimumGrow))
					newcapacity = _array.Length + _MinimumGrow;
				SetCapacity(newcapacity);
			}

			// Shifts every element from index upward by one slot into the free last slot,
			// and places value at index.
			for(int i = _array.Length -1;i >= index;i--)
			{
				if(i != index)
					_array[i] = _array[i-1];
				else
					_array[i] = value;
			}

			// The write slot advances past the shifted elements.
			_capacity = (_capacity+1) % _array.Length;
			_size++;
		}

		/// <summary>
		/// Ignores null and removes only the first reference match.
		/// </summary>
		public void Remove(EvalScore value)
		{
			if(value == null)
				return;
			for(int i = 0;i < _array.Length;i++)
			{
				if(_array[i] != null)
					if(value == _array[i])
						{
							RemoveAt(i);
							return;
						}
			}

		}

		/// <summary>
		/// Shifts every later slot down by one, nulls the last slot, then steps the write slot back
		/// by one with wraparound.
		/// </summary>
		public void RemoveAt(int index)
		{
			for(int i = index;i < _array.Length;i++)
			{
				if(i != _array.Length - 1)
					_array[i] = _array[i+1];
				else
					_array[i] = null;
			}

			_capacity = (_capacity -1 + _array.Length) % _array.Length;
			_size--;
			// When the count drops to exactly half the array length, the array is halved, keeping
			// at least _MinimumGrow slots; for example, 32 slots shrink to 16 when the count falls
			// from 17 to 16.
			if(_size == _array.Length/2)
			{
				int newcapacity = _array.Length/2;
				if(newcapacity < 4)
					newcapacity = _MinimumGrow;
				SetCapacity(newcapacity);
			}
		}
		#endregion

		#region EvalScoreEnumerator
		/// <summary>
		/// The collection's own array object is the marker for "no current element": Current throws
		/// while _curentelement refers to _lc._array, and _index of -1 means no element is left.
		/// </summary>
		public class EvalScoreEnumerator : IEnumerator
		{
			private EvalScoreCollection _lc;
			private int _index;
			private object _curentelement;

			internal EvalScoreEnumerator(EvalScoreCollection lc)
			{
				this._lc = lc;
				_index = 0;
				_curentelement = _lc._array;
				// An empty collection starts with no element left, so the first MoveNext returns
				// false.
				if(_lc._size == 0)
					_index = -1;
			}

			public virtual bool MoveNext()
			{
				if(_index < 0)
				{
					_curentelement = _lc._array;
					return false;
				}
				// With 2 items, MoveNext returns true at index 0, then true at index 1 and sets
				// _index to -1, then returns false and restores the marker.
				_curentelement = _lc.GetElement(_index);
				this._index++;
				if(_index == _lc._size)
					_index = -1;
				return true;
			}

			public virtual void Reset()
			{
				if (_lc._size == 0)
					_index = -1;
				else
					_index = 0;
				_curentelement = _lc._array;
			}

			public virtual object Current
			{
				get
				{
					// Current throws InvalidOperationException both before the first MoveNext and
					// after the end.
					if(_curentelement == _lc._array)
					{
						if(_index == 0)
							throw new InvalidOperationException("Invalid Operation");
						else
							throw new InvalidOperationException("Invalid operation");
					}
					return (object)_curentelement;
				}
			}
		}

		#endregion
	} // end of EvalScoreCollection

	/// <summary>
	/// EvalScore 评分项的摘要说明。
	/// </summary>
	public class EvalScore
	{
		private Guid m_id;
		/// <summary>
		/// Only the id is kept; every property call goes to the data layer.
		/// </summary>
		public EvalScore(Guid id)
		{
			m_id = id;
		}

		#region props
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		public Guid UnitID
		{
			get
			{
				EvateSystemDB.CheckUnitDBInfo Instance = new EvateSystemDB.CheckUnitDBInfo();
				return Instance.GetUnitID(m_id);
			}
		}

		public string SelectName
		{
			set
			{
				EvateSystemDB.CheckUnitDBUpdate Instance = new EvateSystemDB.CheckUnitDBUpdate();
				Instance.SetSelectName(m_id,value);
			}
			get
			{
				EvateSystemDB.CheckUnitDBInfo Instance = new EvateSystemDB.CheckUnitDBInfo();
				return Instance.GetSelectName(m_id);
			}
		}

		public decimal SelectPercent
		{
			get
			{
				EvateSystemDB.CheckUnitDBInfo Instance = new EvateSystemDB.CheckUnitDBInfo();
				return Instance.GetSelectPercent(m_id);
			}
			set
			{
				EvateSystemDB.CheckUnitDBUpdate Instance = new EvateSystemDB.CheckUnitDBUpdate();
				Instance.SetSelectPercent(m_id,value);
			}
		}

		public string strPercent
		{
			get
			{
				// Each read queries the percent again and appends "%".
				return SelectPercent.ToString() + "%";
			}
		}

		public int SelectNum
		{
			get
			{
				EvateSystemDB.CheckUnitDBInfo Instance = new EvateSystemDB.CheckUnitDBInfo();
				return Instance.GetSelectNum(m_id);
			}
			set
			{
				// First renumbers the unit's other items that GetMaxNums returns for this value so
				// they follow it, then stores the value for this item through Num.
				UpdateQuestionNum(UnitID,value,m_id);
				this.Num = value;
			}
		}

		/// <summary>
		/// Write-only. It stores the number without touching other items, which is why
		/// UpdateQuestionNum uses it; using SelectNum there would call UpdateQuestionNum again.
		/// </summary>
		public int Num
		{
			set
			{
				EvateSystemDB.CheckUnitDBUpdate Instance = new EvateSystemDB.CheckUnitDBUpdate();
				Instance.SetSelectNum(m_id,value);
			}
		}


		public void DeleteEvalScore()
		{
			// Renumbers the other items that GetMaxNums returns for 0 as 1, 2, 3 and so on before
			// this row is deleted from BM_Ev_ScoreSet.
			UpdateQuestionNum(UnitID,0,m_id);
			string sql = "Delete BM_Ev_ScoreSet Where ID = '" + m_id.ToString() + "'";
			ActivityBase.UpdateDataTable(sql);
		}
		#endregion

		#region 静态方法
		public static EvalScore GetEvalScore(Guid id)
		{
			// Guid.Empty maps to null without a database check; any other id yields an object
			// whether or not a row exists.
			if(id == Guid.Empty)
				return null;
			return new EvalScore(id);
		}

		public static EvalScoreCollection GetEvalScoreList(Guid unitid)
		{
			EvateSystemDB.CheckUnitDBInfo Instance = new EvateSystemDB.CheckUnitDBInfo();
			return new EvalScoreCollection(Instance.GetEvalScoreList(unitid));
		}

		public static EvalScoreCollection GetMaxNums(Guid unitid,int num)
		{
			EvateSystemDB.CheckUnitDBInfo Instance = new EvateSystemDB.CheckUnitDBInfo();
			return new EvalScoreCollection(Instance.GetMaxNums(unitid,num));
		}

		public static void CopyEvalScoreList(Guid unitid)
		{
			// Inserts four rows for the unit with a new Guid each, names A to D, values 100, 80,
			// 60 and 40, and 1 to 4; no column list is given, so the values follow the table's
			// column order.
			string sql = "Insert Into BM_Ev_ScoreSet Values('" + Guid.NewGuid().ToString() + "','" + unitid.ToString() + "','A',100,1)";
			ActivityBase.UpdateDataTable(sql);
			sql = "Insert Into BM_Ev_ScoreSet Values('" + Guid.NewGuid().ToString() + "','" + unitid.ToString() + "','B',80,2)";
			ActivityBase.UpdateDataTable(sql);
			sql = "Insert Into BM_Ev_ScoreSet Values('" + Guid.NewGuid().ToString() + "','" + unitid.ToString() + "','C',60,3)";
			ActivityBase.UpdateDataTable(sql);
			sql = "Insert Into BM_Ev_ScoreSet Values('" + Guid.NewGuid().ToString() + "','" + unitid.ToString() + "','D',40,4)";

			ActivityBase.UpdateDataTable(sql);
		}

		public static Guid AddEvalScore(Guid unitid)
		{
			EvateSystemDB.CheckUnitDBUpdate Instance = new EvateSystemDB.CheckUnitDBUpdate();
			return Instance.AddEvalScore(unitid);
		}

		private static void UpdateQuestionNum(Guid unitid,int number,Guid cid)
		{
			// Setting item X to 3 fetches GetMaxNums(unit, 3), and every returned item other than
			// X gets 4, 5, 6 in the returned order, so X keeps 3 and the rest follow it; the data
			// layer decides which items are returned.
			EvalScoreCollection ecol = EvalScore.GetMaxNums(unitid,number);
			int tempNum = number;
			foreach(EvalScore ev in ecol)
			{
				if(ev.ID != cid)
				{
					tempNum ++;
					ev.Num = tempNum;
				}

			}
		}
		#endregion
	} //end of EvalScore

	/// <summary>
	/// D_CheckObject的摘要说明。
	/// </summary>
	public class D_CheckObject
	{
		private Guid m_id;
		/// <summary>
		/// Private; instances come only from GetD_CheckObject or AddD_CheckObject.
		/// </summary>
		private D_CheckObject(Guid id)
		{
			m_id = id;
		}

		#region props
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		public Guid AppraisedID
		{
			get
			{
				EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
				return Instance.GetAppraisedID(m_id);
			}
		}

		public DemocracyAppraised DemocracyAppraised
		{
			get
			{
				return DemocracyAppraised.GetDemocracyAppraised(this.AppraisedID);
			}
		}

		public Guid EmpID
		{
			get
			{
				EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
				return Instance.GetEmpID(m_id);
			}
		}

		public HumanSystem.Employee CheckEmp
		{
			get
			{
				// Builds a new Employee on every read, so EmpName and EmpDept each load the
				// employee again.
				return new HumanSystem.Employee(this.EmpID);
			}
		}

		public D_FeedbackStatusCollection D_FeedbackStatusList
		{
			get
			{
				return D_FeedbackStatus.GetD_FeedbackStatusList(m_id,true);
			}
		}

		public D_FeedbackLogCollection D_FeedbackLogList
		{
			get
			{
				return D_FeedbackLog.GetD_FeedbackLogList(m_id);
			}
		}

		public string EmpName
		{
			get
			{
				return this.CheckEmp.Name;
			}
		}

		public string EmpDept
		{
			get
			{
				// The result has the form "Company/Department": with no company it starts with
				// "/", and with neither it is empty.
				string CompanyName = "";
				HumanSystem.Company Company = this.CheckEmp.Company;
				if(Company != null)
					CompanyName = Company.Name;

				HumanSystem.Department Department = this.CheckEmp.Department;
				if(Department != null)
					CompanyName += "/" + Department.Name;
				return CompanyName;
			}
		}

		public string CheckName
		{
			get
			{
				return this.DemocracyAppraised.CheckName;
			}
		}

		public string CheckUnitName
		{
			get
			{
				return this.DemocracyAppraised.CheckUnit.Name;
			}
		}

		public DateTime StartTime
		{
			get
			{
				return this.DemocracyAppraised.StartTime;
			}
		}

		public DateTime StopTime
		{
			get
			{
				return this.DemocracyAppraised.StopTime;
			}
		}

		public string strWeight
		{
			get
			{
				return this.DemocracyAppraised.strWeight;
			}
		}

		public string strStatus
		{
			get
			{
				switch(this.FeedbackStatus)
				{
					case 0:
						return HRResource.GetResource("无反馈","009004027457");
					case 1:
						return HRResource.GetResource("部分反馈","009004027458");
					case 2:
						return HRResource.GetResource("全部反馈","009004027459");
					// Status 0 and any value outside 0 to 2 both give the no-feedback text.
					default:
						return HRResource.GetResource("无反馈","009004027457");
				}
			}
		}

		public short FeedbackStatus
		{
			get
			{
				EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
				return Instance.GetFeedbackStatus(m_id);
			}
			set
			{
				EvateSystemDB.D_CheckObjectDBUpdate Instance = new EvateSystemDB.D_CheckObjectDBUpdate();
				Instance.SetFeedbackStatus(m_id,value);
			}
		}

		public decimal TargetScore
		{
			get
			{
				// Averages the employee's evaluation scores over the check periods; a period with
				// no evaluation adds nothing but still counts in the divisor. For example, three
				// periods scoring 80, 90 and none give 170 / 3 = 56.67, returned as 56.7.
				decimal TempScore = new decimal(0);
				// Each DemocracyAppraised access calls GetDemocracyAppraised again, here once for
				// the count and once more for the loop.
				int Num = this.DemocracyAppraised.D_CheckPeriodList.Count;
				foreach(D_CheckPeriod D_CheckPeriod in this.DemocracyAppraised.D_CheckPeriodList)
				{
					Evaluation Evaluation = Evaluation.GetEvaluation(this.EmpID,D_CheckPeriod.TargetPeriod.EvaluationPeriod.ID);
					if(Evaluation != null)
					 TempScore += Evaluation.Score;
				}
				//没有指标考核
				if(Num > 0)
					TempScore /= (decimal)Num;
				// Rounds to one decimal by formatting with "0.0" and parsing the result back.
				TempScore = decimal.Parse(TempScore.ToString("0.0"));
				return TempScore;
			}
		}

		public decimal AppraisedScore
		{
			get
			{
				EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
				return Instance.GetScore(m_id);
			}
		}

		public void ResultScore()
		{
			// For each paper linked to this check object, the query averages its feedback scores
			// and multiplies the average by the paper weight divided by 10; the per-paper results
			// are summed, rounded and stored. For example, papers averaging 80 with weight 6 and
			// 70 with weight 4 give 48 + 28 = 76.0.
			decimal Score = new decimal(0);
			string sql = @"SELECT Avg(DLog.Score)*DPaper.Weight/10 AS Score
							FROM BM_D_FeedbackLog AS DLog Inner JOIN BM_D_ObjectPaper as DPaper
							ON DLog.D_ObjectPaperID = DPaper.ID
							AND DLog.D_CheckObjectID = '" + m_id.ToString() + "' GROUP BY DLog.D_ObjectPaperID,DPaper.Weight";
			DataTable dt = ActivityBase.GetDataTable(sql);
			foreach(DataRow dr in dt.Rows)
			{
				// The unboxing cast needs the query's Score column to come back as a decimal.
				Score += (decimal)dr["Score"];
			}
			Score = decimal.Parse(Score.ToString("0.0"));
			EvateSystemDB.D_CheckObjectDBUpdate Instance = new EvateSystemDB.D_CheckObjectDBUpdate();
			Instance.SetScore(m_id,Score);
		}

		public decimal TotalScore
		{
			get
			{
				// Returns 0.0 until FeedbackStatus is 2, then blends the two scores, with
				// WeightPrecent read as tenths given to the appraised score. For example, weight
				// 3, target 80 and appraised 90 give 80*0.7 + 90*0.3 = 83.0.
				decimal RScore = new decimal(0) ;
				//未完成反馈
				if(this.FeedbackStatus != 2)
				{
					return decimal.Parse(RScore.ToString("0.0"));
				}
				decimal ResultWeight = this.DemocracyAppraised.WeightPrecent;
				RScore = this.TargetScore * ((new decimal(10)-ResultWeight)/new decimal(10)) + this.AppraisedScore * (ResultWeight / new decimal(10));
				return decimal.Parse(RScore.ToString("0.0"));
			}
		}
		#endregion

		#region 计算
		public bool IsExist(Guid empid)
		{
			EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
			return Instance.GetRightStatus(m_id,empid);
		}

		public void UpdateFeedback()
		{
			// Equal counts of feedback logs and status rows mark the object complete (2) and
			// recompute the stored score; otherwise it is marked partial (1). Two status rows with
			// one log give 1, and zero of each gives 2.
			if(this.D_FeedbackLogList.Count == this.D_FeedbackStatusList.Count)
			{
				FeedbackStatus = 2;
				ResultScore();
			}
			else
			{
				FeedbackStatus = 1;
			}
		}
		#endregion

		#region 静态方法
		public static D_CheckObject GetD_CheckObject(Guid id)
		{
			if(id == Guid.Empty)
				return null;
			return new D_CheckObject(id);
		}

		public static D_CheckObjectCollection GetD_CheckObjects(Guid appraisedid)
		{
			// Guid.Empty gives an empty collection without a query.
			if(appraisedid == Guid.Empty)
				return new D_CheckObjectCollection();
			EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
			return new D_CheckObjectCollection(Instance.GetD_CheckObjects(appraisedid));
		}

		public static D_CheckObject AddD_CheckObject(Guid appraisedid,Guid empid)
		{
			EvateSystemDB.D_CheckObjectDBInfo Instance = new EvateSystemDB.D_CheckObjectDBInfo();
			// An existing check object for this appraisal and employee is reused; a new one is
			// added only when the lookup returns Guid.Empty.
			Guid CheckObjectid = Instance.GetCheckObjectID(appraisedid,empid);
			if(CheckObjectid == Guid.Empty)
			{
				EvateSystemDB.D_CheckObjectDBUpdate InstanceU = new EvateSystemDB.D_CheckObjectDBUpdate();
				return GetD_CheckObject(InstanceU.AddD_CheckObject(appraisedid,empid));
			}
			else
				return GetD_CheckObject(CheckObjectid);
		}
		#endregion
	} // end of  D_CheckObject
}
