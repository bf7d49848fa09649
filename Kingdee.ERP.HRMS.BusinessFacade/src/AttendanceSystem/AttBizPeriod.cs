using System;
using System.Data;
using System.Collections;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	#region 考勤业务周期状态
	/// <summary>
	/// 考勤业务周期状态：0 未启用（周期设置时写入）；页面以 1 为启用、2 为关闭。
	/// </summary>
	public enum BizPeriodStatusTypeEnum
	{
		Idle = 0
	}

	/// <summary>
	/// 考勤业务周期状态（AttBizPeriod.Status）中页面判断的取值：2 关闭
	/// </summary>
	public enum EnumperiodStatus
	{
		Close = 2
	}
	#endregion

	#region 考勤业务周期
	/// <summary>
	/// 考勤业务周期：属于一个周期类型（AttBizPeriodType），有期号、起止日期和状态。
	/// </summary>
	public class AttBizPeriod
	{
		public AttBizPeriod()
		{
			//生成一个主键，内部生成的对象，都能保证主键的唯一性
			_id = Guid.NewGuid();
		}

		/// <summary>
		/// 通过主键创建实体对象
		/// </summary>
		public AttBizPeriod(Guid id)
		{
			_id = id;
			DataTable ret = AttBizPeriodDB.Instance.GetEntityData(id.ToString());
			Load(ret.Rows[0]);
		}

		internal AttBizPeriod(DataRow row)
		{
			_id = DbUtils.GetGuidValue(row["ID"]);
			Load(row);
		}

		private void Load(DataRow row)
		{
			_bizPeriodTypeID = DbUtils.GetGuidValue(row["BizPeriodTypeID"]);
			_periodNo = DbUtils.GetInt32Value(row["PeriodNo"], 0);
			_fromDate = DbUtils.GetDateTimeValue(row["FromDate"]);
			_toDate = DbUtils.GetDateTimeValue(row["ToDate"]);
			_status = DbUtils.GetInt32Value(row["Status"], 0);
		}

		#region 属性定义
		public Guid ID { get { return _id; } }
		public Guid BizPeriodTypeID { get { return _bizPeriodTypeID; } set { _bizPeriodTypeID = value; } }
		public int PeriodNo { get { return _periodNo; } set { _periodNo = value; } }
		public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; } }
		public DateTime ToDate { get { return _toDate; } set { _toDate = value; } }
		/// <summary>
		/// 状态，见 BizPeriodStatusTypeEnum
		/// </summary>
		public int Status { get { return _status; } set { _status = value; } }
		#endregion

		/// <summary>
		/// 新增一条记录，使用实体自身的数据
		/// </summary>
		public void Create()
		{
			DataTable table = AttBizPeriodDB.Instance.EmptyTable;
			DataRow row = table.NewRow();
			row["ID"] = _id;
			SetRow(row);
			table.Rows.Add(row);
			AttBizPeriodDB.Instance.Save(table);
		}

		/// <summary>
		/// 更新一条记录，使用实体自身的数据
		/// </summary>
		public void Update()
		{
			DataTable table = AttBizPeriodDB.Instance.GetEntityData(_id.ToString());
			SetRow(table.Rows[0]);
			AttBizPeriodDB.Instance.Save(table);
		}

		public void Delete()
		{
			AttBizPeriodDB.Instance.Delete(_id.ToString());
		}

		private void SetRow(DataRow row)
		{
			row["BizPeriodTypeID"] = _bizPeriodTypeID;
			row["PeriodNo"] = _periodNo;
			row["FromDate"] = _fromDate;
			row["ToDate"] = _toDate;
			row["Status"] = _status;
		}

		#region 静态方法
		/// <summary>
		/// 周期类型下已有周期的边界：MAXDATE（最大结束日期）、MINDATE（最小开始日期）、PERIODNO（最大期号）。
		/// </summary>
		public static DataTable GetBorderdDate(Guid bizPeriodTypeID)
		{
			return AttBizPeriodDB.GetBorderdDate(bizPeriodTypeID);
		}

		/// <summary>
		/// 新周期 [fromDate, toDate] 是否与同类型的已有周期不重叠
		/// </summary>
		public static bool IsLegal(DateTime fromDate, DateTime toDate, Guid bizPeriodTypeID)
		{
			return IsLegal(fromDate, toDate, bizPeriodTypeID, Guid.Empty);
		}

		/// <summary>
		/// 修改周期 periodID 为 [fromDate, toDate] 后是否与同类型的其他周期不重叠
		/// </summary>
		public static bool IsLegal(DateTime fromDate, DateTime toDate, Guid bizPeriodTypeID, Guid periodID)
		{
			return AttBizPeriodDB.GetOverlapCount(fromDate, toDate, bizPeriodTypeID, periodID) == 0;
		}

		/// <summary>
		/// 已开始（开始日期不晚于今天）的周期
		/// </summary>
		public static AttBizPeriodCollection GetPreviousPeriods()
		{
			AttBizPeriodCollection periods = new AttBizPeriodCollection();
			foreach (DataRow row in AttBizPeriodDB.GetPeriodsFromBefore(DateTime.Today).Rows)
				periods.Add(new AttBizPeriod(row));
			return periods;
		}

		/// <summary>
		/// 周期列表（ID, PeriodName）；filter 为已选周期 ID 的逗号分隔串（可带引号），空串时取全部。
		/// </summary>
		public static DataTable GetPeriodList(string filter)
		{
			ArrayList ids = new ArrayList();
			foreach (string part in (filter == null ? "" : filter).Split(','))
			{
				string id = part.Trim().Trim('\'').Trim();
				if (id.Length > 0)
					ids.Add(id);
			}
			DataTable table = AttBizPeriodDB.GetPeriodList((string[])ids.ToArray(typeof(string)));
			table.Columns.Add("PeriodName", typeof(string));
			foreach (DataRow row in table.Rows)
			{
				row["PeriodName"] = row["TypeName"] + "[" + DbUtils.GetDateTimeValue(row["FromDate"]).ToShortDateString() + "-"
					+ DbUtils.GetDateTimeValue(row["ToDate"]).ToShortDateString() + "]";
			}
			return table;
		}
		#endregion

		#region 成员变量定义
		private Guid _id;
		private Guid _bizPeriodTypeID;
		private int _periodNo;
		private DateTime _fromDate;
		private DateTime _toDate;
		private int _status;
		#endregion
	}
	#endregion

	#region 考勤业务周期集合
	/// <summary>
	/// 考勤业务周期集合
	/// </summary>
	public class AttBizPeriodCollection : CollectionBase
	{
		public AttBizPeriodCollection()
		{
		}

		/// <summary>
		/// 周期类型 bizPeriodTypeID 下的所有业务周期，按期号排列
		/// </summary>
		public AttBizPeriodCollection(string bizPeriodTypeID)
		{
			foreach (DataRow row in AttBizPeriodDB.GetListByType(new Guid(bizPeriodTypeID)).Rows)
				Add(new AttBizPeriod(row));
		}

		public AttBizPeriod this[int index]
		{
			get { return (AttBizPeriod)List[index]; }
		}

		/// <summary>
		/// 周期类型 bizPeriodTypeID 下的所有业务周期（ID, BizPeriodTypeID, PeriodNo, FromDate, ToDate, Status），按期号排列
		/// </summary>
		public DataTable GetListByTypeID(Guid bizPeriodTypeID)
		{
			return AttBizPeriodDB.GetListByType(bizPeriodTypeID);
		}

		public int Add(AttBizPeriod period)
		{
			return List.Add(period);
		}
	}
	#endregion
}
