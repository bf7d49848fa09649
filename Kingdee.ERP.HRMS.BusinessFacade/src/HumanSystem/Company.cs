/*
 * Wraps one company unit of the organization tree. The constructor binds it to an id and to two
 * data-access objects. Most properties read straight through CompanyDB, while the tree walks use
 * the inherited HigherUp, Positions and department collections. The position-system members decide
 * which key the company uses, its own or one taken from its parent, and three of them refuse to
 * change anything once the unit has positions. Static helpers create and update companies through
 * CompanyDB and run SQL on ORG_Unit to map codes to ids and names, while equality and the == and
 * != operators compare by ID.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// Company类
	/// </summary>
	public class Company : OrganizationalUnit
	{
		/// <summary>
		/// Data-access object for this company's own fields. It is created once in the constructor,
		/// and every company-specific property reads through it.
		/// </summary>
		private Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.CompanyDB m_compdb;
		/// <summary>
		/// 执行初始化
		/// </summary>
		/// <param name="id">id</param>
		public Company(Guid id)
		{
			// Fills the two inherited fields and then the company-specific CompanyDB, all for the
			// same id.
			m_Orgid = id;
			m_OrgUnitDB = OrganizationalUnitDB.GetOrganizationalUnitDB(id);
			m_compdb = new CompanyDB(id);
		}

		/// <summary>
		/// 取Company
		/// </summary>
		/// <param name="id">id</param>
		public static Company GetCompany(Guid id)
		{
			// Builds a new instance on every call; nothing is cached here.
			return new Company(id);
		}

		/// <summary>
		/// 该公司的员工数
		/// </summary>
		public Int32 EmployeeNum
		{
			get
			{
				// This property and the ones below return CompanyDB's value each time they are
				// read.
				return m_compdb.EmployeeNum;
			}
			
		}

		/// <summary>
		/// 该公司的职务数
		/// </summary>
		public Int32 PositionNum
		{
			get
			{
				return m_compdb.PositionNum; 
			}
			
		}

		/// <summary>
		/// 该公司拥有的子公司数
		/// </summary>
		public Int32 CompanyNum
		{
			get
			{
				return m_compdb.CompanyNum; 
			}
			
		}

		/// <summary>
		/// 该公司拥有的下级部门数
		/// </summary>
		public Int32 DepartmentNum
		{
			get
			{
				return m_compdb.DepartmentNum; 
			}
			
		}

		/// <summary>
		/// 法人代表
		/// </summary>
		public String Corporator
		{
			get
			{
				return m_compdb.Corporator; 
			}
			
		}

		/// <summary>
		/// 经营范围
		/// </summary>
		public String WorkScope
		{
			get
			{
				return m_compdb.WorkScope; 
			}
			
		}
		
		/// <summary>
		/// 公司描述
		/// </summary>
		public String Description
		{
			get
			{
				return m_compdb.Description;
			}
		}

		/// <summary>
		/// 电话
		/// </summary>
		public String Telephone
		{
			get
			{
				return m_compdb.Telephone; 
			}
			
		}

		/// <summary>
		/// 传真
		/// </summary>
		public String Fax
		{
			get
			{
				return m_compdb.Fax; 
			}
			
		}

		/// <summary>
		/// 地址
		/// </summary>
		public String Address
		{
			get
			{
				return m_compdb.Address; 
			}
			
		}

		/// <summary>
		/// 邮编
		/// </summary>
		public String PostCode
		{
			get
			{
				return m_compdb.PostCode; 
			}
			
		}

		/// <summary>
		/// Email
		/// </summary>
		public String Email
		{
			get
			{
				return m_compdb.Email; 
			}
			
		}

		/// <summary>
		/// 公司主页
		/// </summary>
		public String Homepage
		{
			get
			{
				return m_compdb.Homepage; 
			}
			
		}

		/// <summary>
		///公司所属行业ID
		/// </summary>
		public Guid TradeID
		{
			get
			{
				return m_compdb.TradeID; 
			}
			
		}

		/// <summary>
		///公司的经济类型Id
		/// </summary>
		public Guid EconomyCategoryID
		{
			get
			{
				return m_compdb.EconomyCategoryID; 
			}
			
		}

        /// <summary>
        /// K3标准单位代码,对应基础资料的部门编码
        /// </summary>
        public string K3UnitCode
        {
            get { return m_compdb.K3UnitCode; }
        }
		
		/// <summary>
		/// 薪酬体系
		/// </summary>
		public GradeSystem GradeSystem
		{
			get
			{
				// Looked up again from PositionSystemKey on every read, so the result follows
				// whichever key the company currently resolves to.
				return GradeSystem.GetGradeSystem(PositionSystemKey);
			}
		}

		/// <summary>
		/// 是否引用上级公司的职务体系
		/// </summary>
		public Boolean AllowReferrence
		{
			get
			{
				return m_compdb.AllowReferrence;
			}
			set
			{
				m_compdb.AllowReferrence = value;
			}
		}

		/// <summary>
		/// 子部门集合
		/// </summary>
		public DepartmentCollection SubDepartments
		{
			get
			{
				// Starts from every department the unit data returns, then removes the departments
				// each sub-company reports for itself, leaving the departments not under a
				// sub-company. The call to comp.SubDepartments runs this same getter, so nested
				// sub-companies are stripped the same way.
				DataTable dt =  m_OrgUnitDB.SubDepartments;
				DepartmentCollection deptcol = new DepartmentCollection(dt);
				CompanyCollection compcol = this.SubCompanies;
				if(compcol.Count > 0)
				{
					foreach(Company comp in compcol)
					{
						foreach(Department dept in comp.SubDepartments)
						{
							deptcol.Remove(dept);
						}
					}
				}
				return deptcol;
			}
		}

		/// <summary>
		/// 创建新的公司，这时各种体系使用的是上级的体系
		/// </summary>
		/// <returns>新公司的id</returns>
		public static Guid Create(Guid parentid, String name, DateTime createtime, String selfCode, Guid unitLevelId, Guid principalid, 
            String Corporator, String WorkScope, String Description, Guid tradeId, Guid economyCategoryId, 
            String telephone, String fax, String address, String postCode, String email, String homepage
            ,Guid  PsID,string PpName, Guid PpJobID,DateTime createTime, DateTime endTime,Guid psParentId) 
		{
			// Passes every argument through unchanged, and the returned id comes from
			// CompanyDB.Create.
			return CompanyDB.Create(parentid, name, createtime, selfCode, unitLevelId, principalid, 
                Corporator, WorkScope, Description, tradeId, economyCategoryId, 
				telephone, fax, address, postCode, email, homepage,PsID,PpName,PpJobID,createTime,endTime,psParentId);    
		}

		/// <summary>
		/// 创建新的公司，并对职务编码及员工人数初始化，这时各种体系使用的是上级的体系
		/// </summary>
		/// <returns>新公司的id</returns>
		public static Guid Create(Guid parentid, String name, DateTime createtime, String selfCode, Guid unitLevelId, Guid principalid, 
			String Corporator, String WorkScope, String Description, Guid tradeId, Guid economyCategoryId, 
			String telephone, String fax, String address, String postCode, String email, String homepage
			,Guid  PsID,string PpName, Guid PpJobID,DateTime createTime, DateTime endTime,Guid psParentId
			,Guid positionTypeId,String positionCode,int positionNumber) 
		{
			// Same as the shorter overload, but it also hands CompanyDB the position type,
			// position code and position number.
			return CompanyDB.Create(parentid, name, createtime, selfCode, unitLevelId, principalid, 
				Corporator, WorkScope, Description, tradeId, economyCategoryId, 
				telephone, fax, address, postCode, email, homepage,PsID,PpName,PpJobID,createTime,endTime,psParentId
				,positionTypeId,positionCode,positionNumber);    
		}
		
		/// <summary>
		/// 更新公司
		/// </summary>
		public static void Update(Guid id, string newname, System.DateTime createtime, string selfCode, Guid unitLevel, string corporator, 
			Guid tradeId, Guid economyCategoryId, string description, string telephone, string fax, string address, string postCode, 
			string email, string homepage)
		{
            CompanyDB.Update(id, newname, createtime, selfCode, unitLevel, corporator, tradeId, economyCategoryId, 
                description, telephone, fax, address, postCode, email, homepage);
		}

		/// <summary>
		/// 更新公司
		/// </summary>
		public void Update(string newname, System.DateTime createtime, string selfCode, Guid unitLevel, string corporator, 
			Guid tradeId, Guid economyCategoryId, string description, string telephone, string fax, string address, string postCode, 
			string email, string homepage)
		{
            // Works the same as the static Update, with this company's m_Orgid as the id.
            CompanyDB.Update(m_Orgid, newname, createtime, selfCode, unitLevel, corporator, tradeId, economyCategoryId, 
                description, telephone, fax, address, postCode, email, homepage);
		}
		
		/// <summary>
		/// 是否引用上级公司职务体系
		/// </summary>
		public Boolean PositionSystemIsReferrence
		{
			get
			{
				return m_compdb.PositionSystemKeyIsRef;
			}
		}

		/// <summary>
		/// 职务体系
		/// </summary>
		public Guid PositionSystemKey
		{
			get
			{
				return m_compdb.PositionSystemKey;
			}
		}

		/// <summary>
		/// Walks up the tree while companies reference their parent. A BusinessGroup parent ends
		/// the walk with its key, a non-referencing company parent supplies its own key, and a
		/// referencing one repeats the step one level higher. For example, A references B and B
		/// references group G, so G's key is returned. A parent that is neither a BusinessGroup nor
		/// a Company makes the cast throw InvalidCastException. If comp does not reference its
		/// parent, the result is this instance's stored key, not comp's.
		/// </summary>
		private Guid FindPositionSystemKey(Company comp)
		{
			if(comp.PositionSystemIsReferrence)
			{
				OrganizationalUnit org = comp.HigherUp;
				if(org.Category == OrganizationalUnitCategory.BusinessGroup)
				{
					BusinessGroup bg = (BusinessGroup)org;
					return bg.PositionSystemKey;
				}
				Company c = (Company)org;
				if(c.PositionSystemIsReferrence)
				{
					return this.FindPositionSystemKey(c);
				}
				else
				{
					return c.PositionSystemKey;
				}
			}	
			return m_compdb.PositionSystemKey;
		}

		/// <summary>
		/// 设置本公司的职务体系引用上级公司的职务体系
		/// </summary>
		public void SetPositionSystemIsReferrence()
		{
			// Once the unit has any position rows, the position system is locked. The same check
			// guards CopyPositionSystem and CreatePositionSystem.
			if(this.UnitAllPositionsDT.Rows.Count > 0)
			{
				throw new Exception(HRResource.GetResource("该公司的职务体系已启用，不能更改", "009004027244"));
			}
			m_compdb.SetPositionSystemIsReferrence();
		}

		/// <summary>
		/// 建立职务体系的副本（如：职务体系中的职系、职务等级、各种级别、职务等等）
		/// </summary>
		public void CopyPositionSystem()
		{
			if(this.UnitAllPositionsDT.Rows.Count > 0)
			{
				throw new Exception(HRResource.GetResource("该公司的职务体系已启用，不能更改", "009004027244"));
			}

			Guid id;
			// The source key is the direct parent's PositionSystemKey, read from a BusinessGroup
			// or a Company. A parent of any other category makes the cast throw.
			OrganizationalUnit org = HigherUp;
			if(org.Category == OrganizationalUnitCategory.BusinessGroup)
			{
				id = ((BusinessGroup)org).PositionSystemKey;
			}
			else
			{
				id = ((Company)org).PositionSystemKey;
			}
			m_compdb.CopyPositionSystem(id);
		}

		/// <summary>
		/// 新建职务体系
		/// </summary>
		public Guid CreatePositionSystem()
		{
			if(this.UnitAllPositionsDT.Rows.Count > 0)
			{
				throw new Exception(HRResource.GetResource("该公司的职务体系已启用，不能更改", "009004027244"));
			}
			// Returns the id that CompanyDB assigns to the new position system.
			return m_compdb.CreatePositionSystem();
		}

		/// <summary>
		/// 取得公司（含下级部门）下的所有职务
		/// </summary>
		public PositionCollection AllPositions
		{
			get
			{
				// Seeds the result with the company's own Positions. It then adds the positions of
				// each direct department and of each department in that department's
				// SubDepartments, two levels in all. The additions go into the collection object
				// that Positions returned.
				PositionCollection poscol = Positions;
				DepartmentCollection deptcol = NextDepartments;
				foreach(Department dept in deptcol)
				{
					foreach(Position pos in dept.Positions)
					{
						poscol.Add(pos);
					}
					foreach(Department d in dept.SubDepartments)
					{
						foreach(Position pos in d.Positions)
						{
							poscol.Add(pos);
						}
					}
				}
				return poscol;
			}
		}

		/// <summary>
		/// 取得公司（含下级部门）下的有空缺的职务
		/// </summary>
		public PositionCollection NeedPositions
		{
			get
			{
				// Seeds the result with the company's own Positions as returned, then adds only
				// department positions that have free places. A principal position counts all
				// Owners, and any other position counts InNumberOwners. For example, Number 3 with
				// 2 in-number owners leaves 1, so the position is added; Number 2 with 2 leaves 0,
				// so it is not.
				PositionCollection poscol = Positions;
				DepartmentCollection deptcol = NextDepartments;
				foreach(Department dept in deptcol)
				{
					foreach(Position pos in dept.Positions)
					{
						if(pos.IsOrgUnitPrincipal)
						{
							if(pos.Number - pos.Owners.Count > 0)
							{
								poscol.Add(pos);
							}
						}
						else
						{
							if(pos.Number - pos.InNumberOwners.Count > 0)
							{
								poscol.Add(pos);
							}
						}
					}
					foreach(Department d in dept.SubDepartments)
					{
						foreach(Position pos in d.Positions)
						{
							if(pos.IsOrgUnitPrincipal)
							{
								if(pos.Number - pos.Owners.Count > 0)
								{
									poscol.Add(pos);
								}
							}
							else
							{
								if(pos.Number - pos.InNumberOwners.Count > 0)
								{
									poscol.Add(pos);
								}
							}
						}
					}
				}
				return poscol;
			}
		}

		/// <summary>
		/// 取得公司（含下级部门）下的已满编的职务
		/// </summary>
		public PositionCollection FullPositions
		{
			get
			{
				// Works like NeedPositions with the test reversed: a position is added when Number
				// minus its counted owners is zero or below. An over-filled position (Number 2
				// with 3 owners gives -1) therefore counts as full.
				PositionCollection poscol = Positions;
				DepartmentCollection deptcol = NextDepartments;
				foreach(Department dept in deptcol)
				{
					foreach(Position pos in dept.Positions)
					{
						if(pos.IsOrgUnitPrincipal)
						{
							if(pos.Number - pos.Owners.Count <= 0)
							{
								poscol.Add(pos);
							}
						}
						else
						{
							if(pos.Number - pos.InNumberOwners.Count <= 0)
							{
								poscol.Add(pos);
							}
						}
					}
					foreach(Department d in dept.SubDepartments)
					{
						foreach(Position pos in d.Positions)
						{
							if(pos.IsOrgUnitPrincipal)
							{
								if(pos.Number - pos.Owners.Count <= 0)
								{
									poscol.Add(pos);
								}
							}
							else
							{
								if(pos.Number - pos.InNumberOwners.Count <= 0)
								{
									poscol.Add(pos);
								}
							}
						}
					}
				}
				return poscol;
			}
		}

		/// <summary>
		/// 获取该公司的职务体系的所有职级
		/// </summary>
		public GradeCollection Grades
		{
			get
			{
				// Queries by the resolved PositionSystemKey each time the property is read.
				DataTable dt = m_compdb.GetGradeIDs(this.PositionSystemKey);
				return new GradeCollection(dt);
			}
		}

		/// <summary>
		/// 获取该公司的职务体系的所有技能
		/// </summary>
		public SkillCollection Skills
		{
			get
			{
				DataTable dt = m_compdb.GetSkillIDs(this.PositionSystemKey);
				return new SkillCollection(dt);
			}
		}

		/// <summary>
		/// 获取该公司的职务体系的所有技能类别
		/// </summary>
		public SkillCategoryCollection SkillCategorys
		{
			get
			{
                // With an empty key, no query is run and an empty collection is returned.
                if (this.PositionSystemKey == System.Guid.Empty )
                {
                    return new SkillCategoryCollection();
                }
                
				DataTable dt = m_compdb.GetSkillCategoryIDs(this.PositionSystemKey);
				return new SkillCategoryCollection(dt);
			}
		}

		/// <summary>
		/// 获取该公司的职务体系的所有职能类别
		/// </summary>
		public JobCategoryCollection JobCategorys
		{
			get
			{
                // Same empty-key short cut as SkillCategorys.
                if (this.PositionSystemKey == System.Guid.Empty)
                {
                    return new JobCategoryCollection();
                }

				DataTable dt = m_compdb.GetJobCategoryIDs(this.PositionSystemKey);
				return new JobCategoryCollection(dt);
			}
		}

		/// <summary>
		/// 本公司某职能类别的员工数（扣除下级公司）
		/// </summary>
		public int GetCompanyAllSubMembersCnt(Guid jobcategoryid)
		{
			// Takes the data-layer count and subtracts each sub-company's result. That result
			// already excludes the sub-company's own sub-companies, so the subtraction follows the
			// whole tree. For example, 10 from the data layer with two sub-companies returning 4
			// and 3 gives 3.
			int memberCount = m_compdb.GetCompanyAllSubMembersCnt(jobcategoryid);
			CompanyCollection compcol = this.SubCompanies;
			if(compcol.Count > 0)
			{
				foreach(Company comp in compcol)
				{
					int cnt = comp.GetCompanyAllSubMembersCnt(jobcategoryid);
					memberCount = memberCount - cnt;
				}
			}
			return memberCount;
		}

		/// <summary>
		/// 通过公司名称取得其id
		/// </summary>
		/// <param name="companyname">公司名称</param>
		public static Guid GetCompanyIDFromName(String companyname)
		{
			CompanyDBInfo compdb = new CompanyDBInfo();
			Guid id = compdb.GetCompanyIDFromName(companyname);
			return id;
		}

        /// <summary>
        /// 通过公司代码取得其id
        /// </summary>
        /// <param name="code">公司代码</param>
        public static Guid GetCompanyIDFromCode(String code)
        {
            // Matches any ORG_Unit row with that code, with no category filter, and takes the
            // first row returned. EscapeSql doubles any quotes in the code before it is
            // concatenated.
            String strSQL = @"SELECT ID
						FROM ORG_Unit
							WHERE code = '" + EscapeSql(code) + @"'";
            DataTable dt;
            DbUtils.RunSelectCommand(strSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                return DbUtils.GetGuidValue(dt.Rows[0]["ID"]);
            }
            // Guid.Empty signals that no row matched.
            return System.Guid.Empty;
        }

        /// <summary>
        /// 通过公司代码取得其Name
        /// </summary>
        /// <param name="code">公司代码，多个以逗号分隔</param>
        public static String GetCompanyNameFromCode(String code)
        {
            // An empty string returns at once, while a null code throws here on Length.
            if (code.Length == 0)
            {
                return String.Empty;
            }
            String[] codes = code.Split(',');
            String strSQL;
            // A single code keeps the equality query; several codes are turned into an IN list.
            if (codes.Length == 1)
            {
                strSQL = @"SELECT Name
					FROM ORG_Unit
						WHERE code = '" + EscapeSql(code) + @"'";
            }
            else
            {
                code = "";
                // Each code is escaped and quoted with a trailing comma. For example, "A,B"
                // becomes 'A','B', after the Substring below cuts the last comma.
                for (int i = 0; i < codes.Length; i++)
                {
                    code = code + @"'" + EscapeSql(codes[i]) + @"',";
                }
                code = code.Substring(0, code.Length - 1);
                strSQL = @"SELECT Name
						FROM ORG_Unit
							WHERE code in (" + code + ")";
            }
            DataTable dt;
            DbUtils.RunSelectCommand(strSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                String output = "";
                // Names are joined with commas and the final comma is cut. There is no ORDER BY,
                // so the order follows the query result rather than the order of the codes, and a
                // code with no row adds no name.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    output = output + DbUtils.GetStringValue(dt.Rows[i]["Name"]) + ",";
                }
                output = output.Substring(0, output.Length - 1);
                return output;
            }
            return String.Empty;
        }

		/// <summary>
		/// 取得所有公司
		/// </summary>
		public static DataTable GetAllCompany()
		{
			// Returns ID, Name and Code for rows in category 1 or 2 with StatusID 1 under one
			// fixed FrameworkID, sorted by OrderCode.
			String strSQL = 
				@"SELECT ID,Name,Code
						FROM ORG_Unit
							WHERE (CategoryID = 2 OR CategoryID = 1) AND (StatusID = 1) AND (FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')
								ORDER BY OrderCode";
			DataTable dt;
			DbUtils.RunSelectCommand(strSQL, out dt);
			return dt;
		}

		/// <summary>
		/// 通过公司代码查找下一级部门
		/// </summary>
		public DataTable GetSubDepartments()
		{
			// Each underscore in LIKE matches exactly one character. The pattern therefore picks
			// category-4 units whose code is this company's Code plus a dot and four characters:
			// for Code 01 it matches 01.0001 but not 01.0001.0001.
			String strSQL = 
				@"SELECT ID,Name,Code
						FROM ORG_Unit
							WHERE (CategoryID = 4) AND (StatusID = 1) AND (FrameworkID = 'EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B')
								AND (code Like '" + EscapeSql(Code) + @".____')
								ORDER BY OrderCode";
			DataTable dt;
			DbUtils.RunSelectCommand(strSQL, out dt);
			return dt;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
		/// a'b becomes a''b. A null value is returned unchanged.
		/// </summary>
		private static String EscapeSql(String value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// 重写Object.GetHashCode
		/// </summary>
		/// <returns>散列值</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// 重写Object.Equals
		/// </summary>
		/// <param name="obj">引用</param>
		/// <returns>本实例是否等于obj</returns>
		public override bool Equals(object obj)
		{
			// Returns true only when obj is a Company with the same ID; null or any other type
			// gives false.
			Company c = obj as Company;
			if (c != null && c.ID == this.ID)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 重载相等操作
		/// </summary>
		public static bool operator == (Company item1,Company item2)
		{
			// Casting to object makes these null tests compare references. Comparing as Company
			// would call this operator again and recurse.
			if(((object)item1) == null && ((object)item2) == null)
			{
				return true;
			}
			if(((object)item1) == null)
			{
				return false;
			}
			if(((object)item2) == null)
			{
				return false;
			}
			if(item1.ID == item2.ID)
			{
				return true;
			}
			return false;

		}

		/// <summary>
		///  重载不等操作
		/// </summary>
		public static bool operator != (Company item1,Company item2)
		{
			// Runs the same checks as ==, with each result negated.
			if(((object)item1) == null && ((object)item2) == null)
			{
				return false;
			}
			if(((object)item1) == null)
			{
				return true;
			}
			if(((object)item2) == null)
			{
				return true;
			}
			if(item1.ID == item2.ID)
			{
				return false;
			}
			return true;
		}
}
}
