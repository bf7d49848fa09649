/*
 * Wraps one team, a kind of organizational unit, for the business layer. The constructor loads two
 * data objects for the same id: the generic unit data and the team-specific data. The properties
 * read from those two objects. Sub-teams, next teams and members come back as DataTables, which
 * are wrapped into TeamCollection or EmployeeCollection. Creating a team, updating it and changing
 * its membership pass straight through to TeamDB, and the instance methods supply the team's own
 * id.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;
namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	///		团队是一种特殊的组织单元，相当于班组。
	/// </summary>
	public class Team : OrganizationalUnit
	{
        /// <summary>
        /// Team-specific data loaded once in the constructor. Principal, TaskUrl, ScheduleUrl,
        /// Description and Members all read from it.
        /// </summary>
        private TeamDB m_TeamDB;
        /// <summary>
        /// 通过组织架构ID来初始化团队
        /// </summary>
        public Team(Guid id) : base()
        {
            // Both data objects below are built from this one id, so the inherited unit data and
            // the team data describe the same unit.
            this.m_Orgid = id;
            this.m_OrgUnitDB = OrganizationalUnitDB.GetOrganizationalUnitDB(id);
            this.m_TeamDB = new TeamDB(id);
        }
        
        /// <summary>
        /// 通过组织架构ID来获得要初始化的对象
        /// </summary>
        public new static Team GetTeam(Guid id)
        {
            // Builds a new Team on every call. Nothing is cached, so each call loads the data
            // again.
            return new Team(id);
        }
        /// <summary>
        /// 获得团队的负责人
        /// </summary>
        public Employee Principal
        {
            get
            {
                Guid empid = m_TeamDB.PrincipalID;
                // An empty principal id yields a blank Employee rather than null, so callers can
                // use the result without a null check.
                if(empid == System.Guid.Empty)
                {
                    return new Employee();
                }
                //如果不存在的员工ID转归为空的Guid，其实不存在这种可能性
                Employee emp = new Employee(empid);
                return emp;
            }
        }


        public static Team RootTeam
        {
            get{throw new Exception("to be supplied");}
        }

        public TeamCollection SubTeams
        {
            get
            {
                // Rows come from the unit-level data object, not from m_TeamDB. Each row becomes
                // one team in the collection.
                System.Data.DataTable table = m_OrgUnitDB.SubTeams;
                return new TeamCollection(table);
            }   
        }

        public TeamCollection NextTeams
        {
            get
            {
                // Same wrapping as SubTeams, but over the NextTeams rows of the unit data.
                System.Data.DataTable table = m_OrgUnitDB.NextTeams;
                return new TeamCollection(table);
            }
        }

        public string TaskUrl
        {
            get{return m_TeamDB.TaskUrl;}
        }

        public string ScheduleUrl
        {
            // The schedule address is read from the Schedule field of the team data.
            get{return m_TeamDB.Schedule;}
        }

        public string Description
        {
            get{return m_TeamDB.Description;}
        }

        /// <summary>
        /// 创建团队，目前添加团队的方式还是使用静态方法，返回新团队的ID
        /// </summary>
        public static Guid Create(Guid parentid,string name,DateTime createtime,Guid principalid,string TaskUrl,string Schedule,string Description)
        {
            // Returns the id TeamDB assigns to the new team. No Team object is built, so pass that
            // id to GetTeam to work with the new team.
            return TeamDB.Create(parentid,name,createtime,principalid,TaskUrl,Schedule,Description);
        }
        /// <summary>
        /// 更新团队信息，现在修改团队信息还是使用静态方法
        /// </summary>
        public static void Update(Guid id,string newname,Guid principalid,string TaskUrl,string Schedule,string Description,DateTime createtime)
        {
            TeamDB.Update(id,newname,principalid,TaskUrl,Schedule,Description,createtime);
        }

        public void Update(string newname,Guid principalid,string TaskUrl,string Schedule,string Description,DateTime createtime)
        {
            // Same as the static Update, with this team's id filled in from m_Orgid.
            TeamDB.Update(m_Orgid,newname,principalid,TaskUrl,Schedule,Description,createtime);
        }
        

        public override EmployeeCollection Members
        {
            get
            {
                // Replaces the inherited member list with rows from the team-specific data.
                System.Data.DataTable table = m_TeamDB.Members;
                return new EmployeeCollection(table);
            }
        }

        /// <summary>
        /// key中没有%，也没有_类的敏感字符
        /// </summary>
        public static TeamCollection SearchResult(string key)
        {
            throw new Exception("to be supplied");
        }

        /// <summary>
        /// 获得可以加入本团队的员工列表
        /// </summary>
        public static EmployeeCollection GetCanBeAddMembers(Guid unitid)
        {
            // Takes a unit id instead of using this team, which is why it can be static. The
            // returned rows are wrapped as employees.
            System.Data.DataTable table = Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.TeamDB.GetCanBeAddMemberIDs(unitid);
            return new EmployeeCollection(table);
        }

        public void AddMember(Guid emid)
        {
            // Membership changes go straight to TeamDB with this team's id. No collection held by
            // this object is changed.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.TeamDB.AddMember(m_Orgid,emid);
        }

        public void AddMembers(Guid[] emids)
        {
            // Passes the whole array to TeamDB in one call.
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.TeamDB.AddMembers(m_Orgid,emids);
        }

        public void DeleteMember(Guid emid)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.TeamDB.DeleteMember(m_Orgid,emid);
        }

        public void DeleteMembers(Guid[] emids)
        {
            Kingdee.ERP.HRMS.DataAccess.HumanSystemDB.TeamDB.DeleteMembers(m_Orgid,emids);
        } 
	}
}
