/*
 * Wraps one company personnel-requirement record that is identified by a Guid, and keeps no other
 * data in memory. Each property read or write creates a new CompanyPersonelRequirementDBInfo or
 * CompanyPersonelRequirementDBUpdate and goes straight to the data layer with that Guid, so
 * nothing is cached and every access is its own round trip. New records come from the static
 * Create, whose returned Guid is then passed to the constructor. The static GetCompanyApps and
 * GetSomeCompanyApps wrap data-layer query results in a CompanyPersonelRequirementCollection.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	using System;
	using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;
	
	/// <summary>
	/// 公司人员申请
	/// </summary>
	public class CompanyPersonelRequirement
	{
		/// <summary>
		/// The record key and the only state this class holds; all other values are read or written
		/// by this key on every access.
		/// </summary>
		private System.Guid m_id;

		/// <summary>
		/// 类构造函数
		/// </summary>
		/// <param name="ID">ID</param>
		public CompanyPersonelRequirement(System.Guid ID)
		{
			// The id is not checked against the data layer here, so building an object with any
			// Guid succeeds.
			this.m_id = ID;
		}

		/// <summary>
		/// ID
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return this.m_id;
			}
		}

		/// <summary>
		/// 申请单
		/// </summary>
		public string Name
		{
			set
			{
				// The write happens at once with no batching, so setting Name, Remark and Status
				// in turn makes three separate updates.
				CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
				m_op.SetName(this.m_id, value);
			}
			get
			{
				// The value is fetched fresh on each read, so two reads can differ if the record
				// changed in between.
				CompanyPersonelRequirementDBInfo m_info = new CompanyPersonelRequirementDBInfo();
				return m_info .GetName(this.m_id);
			}
		}

		public DeptRequirementCollection DeptRequirements
		{
			get
			{
				throw (new Exception("To be supplied"));
			}
		}

		/// <summary>
		/// 提交日期
		/// </summary>
		public System.DateTime SubmitDate
		{
			set
			{
				CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
				m_op.SetSubmitDate(this.m_id, value);
			}
			get
			{
				CompanyPersonelRequirementDBInfo m_info = new CompanyPersonelRequirementDBInfo();
				return m_info .GetSubmitDate(this.m_id);
			}
		}

		/// <summary>
		/// 批准日期
		/// </summary>
		public System.DateTime PassDate
		{
			set
			{
				CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
				m_op.SetPassDate(this.m_id, value);
			}
			get
			{
				CompanyPersonelRequirementDBInfo m_info = new CompanyPersonelRequirementDBInfo();
				return m_info.GetPassDate(this.m_id);
			}
		}

		/// <summary>
		/// 提醒日期
		/// </summary>
		public System.DateTime RemindDate
		{
			set
			{
				CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
				m_op.SetRemindDate(this.m_id, value);
			}
			get
			{
				CompanyPersonelRequirementDBInfo m_info = new CompanyPersonelRequirementDBInfo();
				return m_info .GetRemindDate(this.m_id);
			}
		}

		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			set
			{
				CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
				m_op.SetRemark(this.m_id, value);
			}
			get
			{
				CompanyPersonelRequirementDBInfo m_info = new CompanyPersonelRequirementDBInfo();
				return m_info .GetRemark(this.m_id);
			}
		}

		/// <summary>
		/// 状态
		/// </summary>
		public int Status
		{
			set
			{
				// The status is passed on as a raw int with no range check at this level.
				CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
				m_op.SetStatus(this.m_id, value);
			}
			get
			{
				CompanyPersonelRequirementDBInfo m_info = new CompanyPersonelRequirementDBInfo();
				return m_info .GetStatus(this.m_id);
			}
		}

		/// <summary>
		/// 公司申请单列表
		/// </summary>
		public CompanyRequirementUnitCollection CompanyUnits
		{
			get
			{
				// Child units are loaded by this requirement's id on each read, so every access
				// builds a new collection.
				return CompanyRequirementUnit.GetUnits(this.m_id);
			}
		}


		/// <summary>
		/// 创建
		/// </summary>
        /// <param name="CompanyCode">公司编码</param>
		/// <param name="CAppName">公司申请单名</param>
		/// <param name="RemindDate">提醒日期</param>
		/// <param name="Remark">备注</param>
		public static System.Guid Create(string CompanyCode, string CAppName, System.DateTime RemindDate, string Remark)
		{
			// Create takes no submit date, pass date or status; those are set afterwards through
			// the setters on an object built from the returned Guid.
			CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
			return m_op.Create(CompanyCode, CAppName, RemindDate, Remark);
		}


		/// <summary>
		/// 删除申请单
		/// </summary>
		public void Drop()
		{
			// The instance keeps its id after Drop, and nothing here marks it as dropped.
			CompanyPersonelRequirementDBUpdate m_op = new CompanyPersonelRequirementDBUpdate();
			m_op.Drop(this.m_id);
		}


		/// <summary>
		/// 通过公司编码得到公司申请
		/// </summary>
        /// <param name="CompanyCode">公司编码</param>
		/// <returns></returns>
        public static CompanyPersonelRequirementCollection GetCompanyApps(string CompanyCode)
		{
			CompanyPersonelRequirementDBInfo m_op = new CompanyPersonelRequirementDBInfo();
            // The collection is built directly from whatever GetCompanyApp returns for this
            // company code.
            CompanyPersonelRequirementCollection col = new CompanyPersonelRequirementCollection(m_op.GetCompanyApp(CompanyCode));
			return col;
		}


        /// <summary>
        /// This has the same shape as GetCompanyApps but calls GetSomeCompanyApp, so which records
        /// it returns is decided in the data layer.
        /// </summary>
        public static CompanyPersonelRequirementCollection GetSomeCompanyApps(string CompanyCode)
		{
			CompanyPersonelRequirementDBInfo m_op = new CompanyPersonelRequirementDBInfo();
			CompanyPersonelRequirementCollection col = new CompanyPersonelRequirementCollection(m_op.GetSomeCompanyApp(CompanyCode));
			return col;
		}

		/// <summary>
		/// 根据公司编码,状态得公司申请
		/// </summary>
        /// <param name="CompanyCode">公司编码</param>
		/// <param name="Status">状态</param>
		/// <returns>集合</returns>
        public static CompanyPersonelRequirementCollection GetCompanyApps(string CompanyCode, int Status)
		{
			CompanyPersonelRequirementDBInfo m_op = new CompanyPersonelRequirementDBInfo();
			// The status filter goes to the data layer as a raw int, together with the company
			// code.
			CompanyPersonelRequirementCollection col = new CompanyPersonelRequirementCollection(m_op.GetCompanyApp(CompanyCode ,Status));
			return col;
		}



	}
}
