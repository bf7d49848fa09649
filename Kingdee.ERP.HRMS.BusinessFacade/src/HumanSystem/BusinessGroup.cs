using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 业务组
	/// </summary>
	public class BusinessGroup : OrganizationalUnit
	{

		//业务操作对象
		private BusinessGroupDB m_businessgroupDB;


		#region 构造器


		/// <summary>
		/// 根据ID创建一个实例对象
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public BusinessGroup(Guid id)
		{
			// All three fields are keyed on the same id. The base class data object and the
			// business-group data object are both loaded for it, and property getters read from
			// the latter.
			this.m_Orgid = id;
			this.m_OrgUnitDB = OrganizationalUnitDB.GetOrganizationalUnitDB(id);
			this.m_businessgroupDB = new BusinessGroupDB(id);
		}


		/// <summary>
		/// 创建一个BusinessGroup实例
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static BusinessGroup GetBusinessGroup(Guid id)
		{
			return new BusinessGroup(id);
		}


		#endregion

		#region 部门的属性

		/// <summary>
		/// 负责人
		/// </summary>
		public string Corporator
		{
			get
			{
				return this.m_businessgroupDB.Corporator;
			}
		}


		/// <summary>
		/// 工作范围
		/// </summary>
		public string WorkScope
		{
			get
			{
				return this.m_businessgroupDB.WorkScope;
			}
		}


		/// <summary>
		/// 简要说明
		/// </summary>
		public string Description
		{
			get
			{
				return this.m_businessgroupDB.Description;
			}
		}


		/// <summary>
		/// 办公电话
		/// </summary>
		public string Telephone
		{
			get
			{
				return this.m_businessgroupDB.Telephone;
			}
		}


		/// <summary>
		/// 传真
		/// </summary>
		public string Fax
		{
			get
			{
				return this.m_businessgroupDB.Fax;
			}
		}


		/// <summary>
		/// 部门地址
		/// </summary>
		public string Address
		{
			get
			{
				return this.m_businessgroupDB.Address;
			}
		}


		/// <summary>
		/// 邮政编码
		/// </summary>
		public string PostCode
		{
			get
			{
				return this.m_businessgroupDB.PostCode;
			}
		}


		/// <summary>
		/// 电子邮件
		/// </summary>
		public string Email
		{
			get
			{
				return this.m_businessgroupDB.Email;
			}
		}


		/// <summary>
		/// 公司主页
		/// </summary>
		public string Homepage
		{
			get
			{
				return this.m_businessgroupDB.Homepage;
			}
		}


		/// <summary>
		/// 取得部门的行业
		/// </summary>
		public Guid TradeID
		{
			get
			{
				return this.m_businessgroupDB.TradeID;
			}
		}


		/// <summary>
		/// 取得部门的经济类型
		/// </summary>
		public Guid EconomyCategoryID
		{
			get
			{
				return this.m_businessgroupDB.EconomyCategoryID;
			}
		}


		/// <summary>
		/// K3系统的部门编码
		/// </summary>
		public string K3UnitCode
		{
			get
			{
				return this.m_businessgroupDB.K3UnitCode;
			}
		}


		/// <summary>
		/// 取得部门下的员工总数
		/// </summary>
		public int EmployeeNum
		{
			get
			{
				return this.m_businessgroupDB.EmployeeNum;
			}
		}


		/// <summary>
		/// 取得职位数
		/// </summary>
		public int PositionNum
		{
			get
			{
				return this.m_businessgroupDB.PositionNum;
			}
		}


		/// <summary>
		/// 取得公司数
		/// </summary>
		public int CompanyNum
		{
			get
			{
				return this.m_businessgroupDB.CompanyNum;
			}
		}


		/// <summary>
		/// 取得在职数
		/// </summary>
		public int InPositionOwnerNum
		{
			get
			{
				return this.m_businessgroupDB.InPositionOwnerNum;
			}
		}


		/// <summary>
		/// 取得所属职位体系
		/// </summary>
		public Guid PositionSystemKey
		{
			get
			{
				return this.m_businessgroupDB.PositionSystemKey;
			}
		}

		#endregion

		#region 部门的方法


		/// <summary>
		/// 组织根
		/// </summary>
		public static OrganizationalUnit Root
		{
			get
			{
				// There is no root yet; any access throws.
				throw new Exception("to be supplied");
			}
		}


		/// <summary>
		/// 取得该部门的所有等级
		/// </summary>
		public GradeCollection Grades
		{
			get
			{
				// Each access re-reads the id table from the data object and builds a new
				// collection, so callers should keep the result rather than read it again in a
				// loop.
				DataTable gradeIDs = this.m_businessgroupDB.GradeIDs;
				return new GradeCollection(gradeIDs);
			}
		}


		/// <summary>
		/// 取得该部门的所有技能
		/// </summary>
		public SkillCollection Skills
		{
			get
			{
				DataTable skillIDs = this.m_businessgroupDB.SkillIDs;
				return new SkillCollection(skillIDs);
			}
		}


		/// <summary>
		/// 取得该部门的所有技能大类
		/// </summary>
		public SkillCategoryCollection SkillCategorys
		{
			get
			{
				DataTable skillCategoryIDs = this.m_businessgroupDB.SkillCategoryIDs;
				return new SkillCategoryCollection(skillCategoryIDs);
			}
		}


		/// <summary>
		/// 取得该部门的所有职类
		/// </summary>
		public JobCategoryCollection JobCategorys
		{
			get
			{
				DataTable jobCategoryIDs = this.m_businessgroupDB.JobCategoryIDs;
				return new JobCategoryCollection(jobCategoryIDs);
			}
		}


		#endregion

		#region 建立部门的方法


		/// <summary>
		/// 建立一个编制计划
		/// </summary>
		/// <param name="name">部门名称，</param>
		/// <param name="createtime">创建日期</param>
		/// <param name="selfCode">部门自编码</param>
		/// <param name="unitLevelId">部门级别</param>
		/// <param name="principalid">直接主管</param>
		/// <param name="corporator">负责人</param>
		/// <param name="workScope">工作范围</param>
		/// <param name="description">简要说明</param>
		/// <param name="PpName">编制计划名称</param>
		/// <param name="PpJobID">编制计划岗位</param>
		/// <param name="createTime">创建时间</param>
		/// <param name="endTime">结束时间</param>
		/// <returns></returns>
		public static Guid Create(string name, DateTime createtime, string selfCode, Guid unitLevelId, Guid principalid, string corporator, string workScope, string description, string PpName, Guid PpJobID, DateTime createTime, DateTime endTime)
		{
			// The call passes both createtime (the unit's creation date) and createTime (the
			// staffing plan start) unchanged; they are separate arguments that differ only in
			// case.
			return BusinessGroupDB.Create(name, createtime, selfCode, unitLevelId, principalid, corporator, workScope, description, PpName, PpJobID, createTime, endTime);
		}


		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="id"></param>
		/// <param name="newname"></param>
		/// <param name="createtime"></param>
		/// <param name="selfCode"></param>
		/// <param name="unitLevel"></param>
		/// <param name="corporator"></param>
		/// <param name="tradeId"></param>
		/// <param name="economyCategoryId"></param>
		/// <param name="description"></param>
		/// <param name="telephone"></param>
		/// <param name="fax"></param>
		/// <param name="address"></param>
		/// <param name="postCode"></param>
		/// <param name="email"></param>
		/// <param name="homepage"></param>
		public static void Update(Guid id, string newname, DateTime createtime, string selfCode, Guid unitLevel, string corporator, Guid tradeId, Guid economyCategoryId, string description, string telephone, string fax, string address, string postCode, string email, string homepage)
		{
			// This static form takes an explicit id. The instance overload below uses this unit's
			// own id and does not refresh the data already loaded into this object.
			BusinessGroupDB.Update(id, newname, createtime, selfCode, unitLevel, corporator, tradeId, economyCategoryId, description, telephone, fax, address, postCode, email, homepage);
		}


		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="newname"></param>
		/// <param name="createtime"></param>
		/// <param name="selfCode"></param>
		/// <param name="unitLevel"></param>
		/// <param name="corporator"></param>
		/// <param name="tradeId"></param>
		/// <param name="economyCategoryId"></param>
		/// <param name="description"></param>
		/// <param name="telephone"></param>
		/// <param name="fax"></param>
		/// <param name="address"></param>
		/// <param name="postCode"></param>
		/// <param name="email"></param>
		/// <param name="homepage"></param>
		public void Update(string newname, DateTime createtime, string selfCode, Guid unitLevel, string corporator, Guid tradeId, Guid economyCategoryId, string description, string telephone, string fax, string address, string postCode, string email, string homepage)
		{
			// After this call the property getters still return the values loaded at construction;
			// build a new instance to see the updated data.
			BusinessGroupDB.Update(this.m_Orgid, newname, createtime, selfCode, unitLevel, corporator, tradeId, economyCategoryId, description, telephone, fax, address, postCode, email, homepage);
		}


		#endregion
	}
}
