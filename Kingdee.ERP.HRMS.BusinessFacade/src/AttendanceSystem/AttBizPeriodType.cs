/*
 * Represents one attendance business-period type as an entity mapped onto AttBizPeriodTypeDB. A
 * new instance gets a fresh Guid and blank fields to fill before Create. The Guid constructor
 * instead reads the stored row into the fields. Create and Update run their own validation and
 * reach the data layer only if every check passes, while Delete writes with no checks. The
 * AttBizPeriods collection holds only what is assigned to it; neither constructor loads it.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.AttendanceSystem
{
	#region 考勤业务周期类型
	/// <summary>
	/// 考勤业务周期类型
	/// </summary>
	public class AttBizPeriodType
	{
		/// <summary>
		/// Fields other than the ID keep their defaults (null strings, 0, DateTime.MinValue) until
		/// set. Create rejects a null Number.
		/// </summary>
		public AttBizPeriodType()
		{
			//生成一个主键，内部生成的对象，都能保证主键的唯一性
			_id = Guid.NewGuid();
		}
		/// <summary>
		/// 通过主键创建实体对象
		/// </summary>
		/// <param name="id"></param>
		public AttBizPeriodType(Guid id)
		{
			//指定主键，
			_id = id;
			//将数据取出来赋值给相应的属性
			DataTable ret = GetListByID();
			// Only the first returned row is used, and an unknown ID yields no rows, so Rows[0]
			// throws. int.Parse throws FormatException when PeriodType or Step is DBNull, since
			// DBNull converts to an empty string. The DateTime casts throw InvalidCastException on
			// DBNull.
			_number				 = ret.Rows[0]["Number"].ToString();
			_name				 = ret.Rows[0]["Name"].ToString();
			_comment			 = ret.Rows[0]["Comment"].ToString();
			_periodType			 = int.Parse(ret.Rows[0]["PeriodType"].ToString());
			_step				 = int.Parse(ret.Rows[0]["Step"].ToString());
			_startDate			 = (DateTime)ret.Rows[0]["StartDate"];
			_endDate			 = (DateTime)ret.Rows[0]["EndDate"];
		}
		#region 属性定义

		/// <summary>
		/// 主键，类型Guid
		/// </summary>
		public Guid ID { get { return _id; }}
		/// <summary>
		/// 编码，类型String
		/// </summary>
		public string Number { get { return _number; } set{_number = value;}}
		/// <summary>
		/// 名称，类型String
		/// </summary>
		public string Name { get { return _name; } set{_name = value;}}
		/// <summary>
		/// 备注，类型String
		/// </summary>
		public string Comment { get { return _comment; } set{_comment = value;}}
		/// <summary>
		/// 周期类型，类型int
		/// </summary>
		public int PeriodType { get { return _periodType; } set{_periodType = value;}}
		/// <summary>
		/// 步长，类型int
		/// </summary>
		public int Step { get { return _step; } set{_step = value;}}
		/// <summary>
		/// 第一个周期开始日期，类型DateTime
		/// </summary>
		public DateTime StartDate { get { return _startDate; } set{_startDate = value;}}
		/// <summary>
		/// 第一个周期结束日期，类型DateTime
		/// </summary>
		public DateTime EndDate { get { return _endDate; } set{_endDate = value;}}
		/// <summary>
		/// 取得该类对象的所有业务周期
		/// </summary>
		public AttBizPeriodCollection AttBizPeriods
		{
			// Plain storage: nothing in this class fills or persists this collection.
			get { return _attBizPeriodCollection;}
			set { _attBizPeriodCollection = value; }
		}
		#endregion
		/// <summary>
		/// 新增一条记录，使用实体自身的数据
		/// </summary>
		public void Create()
		{
			// Validation runs first, so a failed check throws before anything is written.
			CheckForAdd();
			AttBizPeriodTypeDB.Create(ID, Number, Name, PeriodType, Step, StartDate, EndDate, Comment);
		}
		/// <summary>
		/// 删除一条记录，根据主键ID，外部可以直接使用
		/// </summary>
		public void Delete()
		{
			// No existence or reference checks are made before the delete; whatever the data layer
			// does with an unknown ID applies.
			AttBizPeriodTypeDB.Delete(ID);
		}
		/// <summary>
		/// 更新一条记录，使用实体自身的数据
		/// </summary>
		public void Update()
		{
			CheckForUpdate();
			AttBizPeriodTypeDB.Update(ID, Number, Name, PeriodType, Step, StartDate, EndDate, Comment);
		}
		/// <summary>
		/// 根据主键，查询数据表
		/// </summary>
		/// <returns></returns>
		public DataTable GetListByID()
		{
			return AttBizPeriodTypeDB.GetListByID(ID);
		}
		/// <summary>
		/// 取得所有记录，外部可以直接使用
		/// </summary>
		/// <returns></returns>
		public static DataTable GetList()
		{
			return AttBizPeriodTypeDB.GetList();
		}
        
		#region 验证函数
		private void CheckForAdd()
		{
			// A whitespace-only Number such as " " passes, since only null and zero length are
			// rejected. Name is checked only for duplicates, never for emptiness. Checks run in
			// order and the first failure throws, so the message reports only that rule.
			if(Number == null || Number.Length <= 0 || Number == "")
			{
                throw new Exception(HRResource.GetResource("编码不能为空！","009004027509"));
			}
			if(Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB.AttBizPeriodTypeDB.IsNumberDup(Number))
			{
                throw new Exception(HRResource.GetResource("编码不能重复！","009004027510"));
			}
			if(Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB.AttBizPeriodTypeDB.IsNameDup(Name))
			{
                throw new Exception(HRResource.GetResource("规则名称不能重复！","009004027513"));
			}
			if(StartDate > EndDate)
			{
                throw new Exception(HRResource.GetResource("开始日期不能大于结束日期！", "009004027511"));
			}
		}
		
		private void CheckForUpdate()
		{
			if(Number == null || Number.Length <= 0 || Number == "")
			{
                throw new Exception(HRResource.GetResource("编码不能为空！","009004027509"));
			}
			// Unlike the add checks, these duplicate queries also receive the record's own ID
			// along with Number and Name.
			if(Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB.AttBizPeriodTypeDB.IsNumberDup(ID, Number))
			{
				throw new Exception(HRResource.GetResource("编码不能重复！", "009004027510"));
			}
			if(Kingdee.ERP.HRMS.DataAccess.AttendanceSystemDB.AttBizPeriodTypeDB.IsNameDup(ID, Name))
			{
				throw new Exception(HRResource.GetResource("规则名称不能重复！", "009004027513"));
			}
			// Equal start and end dates pass; only a start later than the end is rejected.
			if(StartDate > EndDate)
			{
				throw new Exception(HRResource.GetResource("开始日期不能大于结束日期！", "009004027511"));
			}
		}
		#endregion

		#region 成员变量定义
		/// <summary>
		/// Assigned only by a constructor and exposed read-only, so Create, Update and Delete
		/// always use the ID fixed at construction.
		/// </summary>
		private Guid _id;
		private string _number;
		private string _name;
		private string _comment;
		private int _periodType;
		private int _step;
		private DateTime _startDate;
		private DateTime _endDate;
		private AttBizPeriodCollection _attBizPeriodCollection;
		#endregion
	}
	#endregion
}
