using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.HRStaticTargetDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget
{
	/// <summary>
	/// 人力资源统计指标（HR_TS_Target）。指标的计算由其编码（Code）对应的 ICalculator 类完成，
	/// 例如编码 HR_TARGET_DimissionRate（或 DimissionRate）的指标由 DimissionRate 计算；统计期间为上一个月，
	/// 数据生成期间由重算规则（Regular）的数据保存方式决定。
	/// </summary>
	public class Target
	{
		#region 字段
		private DataRow _valueCache;
		private Guid _target_id;
		private string _name;
		private string _name_en;
		private string _name_cht;
		private string _code;
		private string _serialcode;
		private string _reportname;
		private string _reportname_en;
		private string _reportname_cht;
		private string _reporturl;
		private int _recalculatetype;
		private int _needinpositiontype;
		private int _isdefault;
		private Guid _targettypeid;
		private int _ordernumber;
		private string _description;
		private ReCalculateRegular _regular;
		#endregion

		#region 构造函数
		/// <summary>
		/// An unknown ID throws ArgumentNullException.
		/// </summary>
		public Target(Guid targetID)
		{
			DataTable table = TargetDB.Instance.GetEntityData(targetID.ToString());
			if (table.Rows.Count == 0)
				throw new ArgumentNullException();
			Initialize(table.Rows[0]);
		}

		public Target(DataRow row)
		{
			Initialize(row);
		}

		private void Initialize(DataRow row)
		{
			_valueCache = row;
			_target_id = DbUtils.GetGuidValue(row["Target_ID"]);
			_name = DbUtils.GetStringValue(row["Name"]);
			_name_en = DbUtils.GetStringValue(row["Name_en"]);
			_name_cht = DbUtils.GetStringValue(row["Name_cht"]);
			_code = DbUtils.GetStringValue(row["Code"]);
			_serialcode = DbUtils.GetStringValue(row["SerialCode"]);
			_reportname = DbUtils.GetStringValue(row["ReportName"]);
			_reportname_en = DbUtils.GetStringValue(row["ReportName_en"]);
			_reportname_cht = DbUtils.GetStringValue(row["ReportName_cht"]);
			_reporturl = DbUtils.GetStringValue(row["ReportURL"]);
			_recalculatetype = DbUtils.GetInt32Value(row["ReCalculateType"], 0);
			_needinpositiontype = DbUtils.GetInt32Value(row["NeedInPositionType"], 0);
			_isdefault = DbUtils.GetInt32Value(row["IsDefault"], 0);
			_targettypeid = DbUtils.GetGuidValue(row["TargetTypeID"]);
			_ordernumber = DbUtils.GetInt32Value(row["OrderNumber"], 0);
			_description = DbUtils.GetStringValue(row["Description"]);
		}
		#endregion

		#region 属性
		public Guid Target_ID { get { return _target_id; } }
		public string Name { get { return _name; } set { _name = value; } }
		public string Name_en { get { return _name_en; } set { _name_en = value; } }
		public string Name_cht { get { return _name_cht; } set { _name_cht = value; } }
		public string Code { get { return _code; } }
		public string SerialCode { get { return _serialcode; } set { _serialcode = value; } }
		public string ReportName { get { return _reportname; } set { _reportname = value; } }
		public string ReportName_en { get { return _reportname_en; } set { _reportname_en = value; } }
		public string ReportName_cht { get { return _reportname_cht; } set { _reportname_cht = value; } }
		public string ReportURL { get { return _reporturl; } set { _reporturl = value; } }
		/// <summary>1 为定时重算</summary>
		public int ReCalculateType { get { return _recalculatetype; } set { _recalculatetype = value; } }
		public int NeedInPositionType { get { return _needinpositiontype; } set { _needinpositiontype = value; } }
		/// <summary>0 为自定义指标</summary>
		public int IsDefault { get { return _isdefault; } set { _isdefault = value; } }
		public Guid TargetTypeID { get { return _targettypeid; } set { _targettypeid = value; } }
		public int OrderNumber { get { return _ordernumber; } set { _ordernumber = value; } }
		public string Description { get { return _description; } set { _description = value; } }

		/// <summary>
		/// 指标的重算规则；没有时为 null。读出后保留，SaveWithTrans 一并保存。
		/// </summary>
		public ReCalculateRegular Regular
		{
			get
			{
				if (_regular == null)
				{
					object id = DbUtils.RunScalarCommand("SELECT Regular_ID FROM HR_TS_ReCalculateRegular WHERE Target_ID = ?",
						DbUtils.MakeGuidInParam("Target_ID", _target_id));
					if (id != null && !(id is DBNull))
						_regular = new ReCalculateRegular(DbUtils.GetGuidValue(id));
				}
				return _regular;
			}
		}
		#endregion

		#region 期间
		/// <summary>
		/// 统计期间：上一个自然月（例如 3 月中为 2 月 1 日至 2 月末）。
		/// </summary>
		public void GetStaticStartAndEndTime(out DateTime startTime, out DateTime endTime)
		{
			DateTime monthFirstDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			startTime = monthFirstDay.AddMonths(-1);
			endTime = monthFirstDay.AddDays(-1);
		}

		/// <summary>
		/// 数据生成期间：按重算规则的数据保存方式（无规则时按月），今天所在的那一天、周、月、季或年。
		/// 计算前删除的是生成时间落在两端之间（不含两端）的结果，所以起点取期间开始前一秒。
		/// </summary>
		public void GetDataBuidStartAndEndTime(out DateTime startTime, out DateTime endTime)
		{
			DateTime today = DateTime.Today;
			RegularDataStoreType storeType = Regular == null ? RegularDataStoreType.EachMonth : Regular.StoreType;
			DateTime begin;
			switch (storeType)
			{
				case RegularDataStoreType.EachDay:
					begin = today;
					endTime = begin.AddDays(1);
					break;
				case RegularDataStoreType.EachWeek:
					begin = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
					endTime = begin.AddDays(7);
					break;
				case RegularDataStoreType.EachQuarter:
					begin = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1);
					endTime = begin.AddMonths(3);
					break;
				case RegularDataStoreType.EachYear:
					begin = new DateTime(today.Year, 1, 1);
					endTime = begin.AddYears(1);
					break;
				default:
					begin = new DateTime(today.Year, today.Month, 1);
					endTime = begin.AddMonths(1);
					break;
			}
			startTime = begin.AddSeconds(-1);
		}
		#endregion

		#region 计算
		/// <summary>
		/// 页面与 UserGrantManager 所用的指标编码（HR_TARGET_…）对应的计算类（推断：按编码与类名的含义对应）。
		/// </summary>
		private static readonly Hashtable CalculatorNames = new Hashtable {
			{ "HR_TARGET_CurrentTotalPersons", "CurrentTotalPersons" }, { "HR_TARGET_LastMonthTotalPersons", "LastMonthEndPersons" },
			{ "HR_TARGET_ThisMonthInPositionPersons", "NewEmployees" }, { "HR_TARGET_ThisMonthDimissionPersons", "DimissionEmployee" },
			{ "HR_TARGET_InnerRedpolyPersons", "InnerRedploy" }, { "HR_TARGET_RedployInPersons", "RedployIn" },
			{ "HR_TARGET_RedployOutPersons", "RedployOut" }, { "HR_TARGET_NetIncreaseDecreasePersons", "NetIncreaseDecrease" },
			{ "HR_TARGET_DimissionRate", "DimissionRate" }, { "HR_TARGET_NewInnerRate", "NewInnerRate" },
			{ "HR_TARGET_AverageAge", "AvgAge" }, { "HR_TARGET_AverageServiceTime", "AvgServiceTime" },
			{ "HR_TARGET_AverageWorkTime", "AvgWorkTime" }, { "HR_TARGET_AverageTrainClassHours", "AvgTrainClassHours" },
			{ "HR_TARGET_AverageTrainFee", "AvgTrainFee" } };

		/// <summary>
		/// 编码对应的计算类，或与编码同名的计算类；没有时抛出异常。
		/// </summary>
		private ICalculator Calculator
		{
			get
			{
				Type type = typeof(Target).Assembly.GetType(typeof(Target).Namespace + "." + (CalculatorNames[_code ?? ""] as string ?? _code), false);
				if (type == null || !typeof(ICalculator).IsAssignableFrom(type))
					throw new Exception(HRResource.GetResource("指标没有计算方法：", "") + _code);
				return (ICalculator)Activator.CreateInstance(type, new object[] { this });
			}
		}

		public void Calculate()
		{
			Calculator.Calculate();
		}

		public void HandCalculate()
		{
			Calculator.HandCalculate();
		}

		/// <summary>
		/// 方案传来的参数值都是文本；期间参数（键以 _TIME 结尾）在交给计算类前转为日期。
		/// </summary>
		public float QueryResult(Hashtable parameterTable)
		{
			Hashtable parameters = new Hashtable();
			foreach (DictionaryEntry de in parameterTable)
			{
				string stringValue = de.Value as string;
				if (stringValue != null && de.Key.ToString().EndsWith("_TIME"))
					parameters[de.Key] = DateTime.Parse(stringValue);
				else
					parameters[de.Key] = de.Value;
			}
			return Calculator.QueryResult(parameters);
		}
		#endregion

		#region 保存
		/// <summary>
		/// 在一个事务中保存指标及其重算规则。
		/// </summary>
		public void SaveWithTrans()
		{
			RunInTransaction trans = new RunInTransaction();
			trans.Run(new RunInTransactionDelegate(DoSave));
			trans.Dispose();
		}

		private void DoSave()
		{
			_valueCache["Name"] = DbUtils.GetNullValue(_name);
			_valueCache["Name_en"] = DbUtils.GetNullValue(_name_en);
			_valueCache["Name_cht"] = DbUtils.GetNullValue(_name_cht);
			_valueCache["SerialCode"] = DbUtils.GetNullValue(_serialcode);
			_valueCache["ReportName"] = DbUtils.GetNullValue(_reportname);
			_valueCache["ReportName_en"] = DbUtils.GetNullValue(_reportname_en);
			_valueCache["ReportName_cht"] = DbUtils.GetNullValue(_reportname_cht);
			_valueCache["ReportURL"] = DbUtils.GetNullValue(_reporturl);
			_valueCache["ReCalculateType"] = _recalculatetype;
			_valueCache["NeedInPositionType"] = _needinpositiontype;
			_valueCache["IsDefault"] = _isdefault;
			_valueCache["TargetTypeID"] = DbUtils.GetNullValue(_targettypeid);
			_valueCache["OrderNumber"] = _ordernumber;
			_valueCache["Description"] = DbUtils.GetNullValue(_description);
			TargetDB.Instance.Save(_valueCache.Table);
			if (_regular != null)
				_regular.Save();
		}
		#endregion

		#region 静态方法
		/// <summary>
		/// 全部指标，按序号。
		/// </summary>
		public static ArrayList List()
		{
			ArrayList list = new ArrayList();
			foreach (DataRow row in TargetDB.List().Rows)
				list.Add(new Target(row));
			return list;
		}
		#endregion
	}
}
