/*
 * Represents a requirement notice as a handle around its Guid, obtained through
 * GetRequirementInform or AddInform. Each property reads or writes its field through a new
 * RequirementInformDBInfo or RequirementInformDBUpdate object on every access. Display helpers
 * such as Period, strStopTime, FromDept, Sender and FromCompany build strings from those stored
 * values, resolving ids to names through Department, Employee and OrganizationalUnit. A notice can
 * be copied with a reference to its source notice, and it is delivered to departments through
 * links that AddInformDept keeps free of duplicates. Static methods list, create and delete
 * notices and check names.
 */
using System;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
    /// <summary>
    /// 需求描述（通知）类
    /// </summary>
    public class RequirementInform
    {
        // 成员变量
        private Guid m_id;

        /// <summary>
        /// 这是一个保护构造器。
        /// </summary>
        protected RequirementInform(Guid id)
        {
            // The constructor is protected, so outside code gets instances through
            // GetRequirementInform, which screens out Guid.Empty; subclasses can still construct
            // with any id.
            this.m_id = id;
        }

        // 属性
        public Guid ID
        {
            get
            {
                return this.m_id;
            }
        }

        /// <summary>
        /// 通知名称
        /// </summary>
        public string Name
        {
            get
            {
                // Nothing is cached: every read queries by m_id, and every assignment is written
                // at once.
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetName(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetName(this.m_id, value);
            }
        }

        /// <summary>
        /// 通知内容
        /// </summary>
        public string Content
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetContent(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetContent(this.m_id, value);
            }
        }

        /// <summary>
        /// 通知起始时间
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetStartTime(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetStartTime(this.m_id, value);
            }
        }

        /// <summary>
        /// 通知终止时间
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetEndTime(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetEndTime(this.m_id, value);
            }
        }

        /// <summary>
        /// 有效期间
        /// </summary>
		public string Period
        {
            get
            {
                // Produces a string shaped [yyyy.MM.dd--yyyy.MM.dd], issuing one query for
                // StartTime and one for EndTime. The dots in the format are literal, so the
                // separators do not depend on the culture.
                return "[" + this.StartTime.ToString("yyyy.MM.dd")
                    + "--" + this.EndTime.ToString("yyyy.MM.dd")
                    + "]";
            }
        }

        /// <summary>
        /// 下达时间/操作结束时间
        /// </summary>
        public DateTime StopTime
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetStopTime(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetStopTime(this.m_id, value);
            }
        }

        /// <summary>
        /// 调整用文本样式“年月日“
        /// </summary>
        public string strStopTime
        {
            get
            {
                // Formats with literal 年, 月 and 日 after year, two-digit month and two-digit day,
                // and adds one StopTime query per read.
                return this.StopTime.ToString("yyyy年MM月dd日");
            }
        }

        /// <summary>
        /// 提出部门
        /// </summary>
        public string FromDept
        {
            get
            {
                // An empty department id yields an empty name instead of a Department lookup.
                // Otherwise FromDeptID is queried twice, once for the test and once for the
                // lookup.
                if (this.FromDeptID != Guid.Empty)
                {
                    Department obj = Department.GetDepartment(this.FromDeptID);
                    return obj.Name;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 提出部门ID
        /// </summary>
        public Guid FromDeptID
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetFromDept(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetFromDept(this.m_id, value);
            }
        }

        /// <summary>
        /// 发出者
        /// </summary>
        public string Sender
        {
            get
            {
                if (this.SenderID != Guid.Empty)
                {
                    // Employee is built directly from the id, unlike the Department.GetDepartment
                    // call above; an empty id again gives "".
                    Employee obj = new Employee(this.SenderID);
                    return obj.Name;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 发出者ID
        /// </summary>
        public Guid SenderID
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetSender(this.m_id);
            }
            set
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetSender(this.m_id, value);
            }
        }

        /// <summary>
        /// 通知状态
        /// </summary>
        public InformStatus Status
		{
			get
			{
				RequirementInformDBInfo obj = new RequirementInformDBInfo();
                // Enum.ToObject turns the stored number into InformStatus, and a number with no
                // matching member still converts without error. The setter stores the value cast
                // to short, so values round-trip for members that fit in a short.
                return (InformStatus)Enum.ToObject(typeof(InformStatus), obj.GetStatus(this.m_id));
			}
			set
			{
				RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.SetStatus(this.m_id, (short)value);
			}
		}

        /// <summary>
        /// 公司代码
        /// </summary>
        public string CompanyCode
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                return obj.GetCompanyCode(this.m_id);
            }
        }

        /// <summary>
        /// 来源公司
        /// </summary>
        public string FromCompany
        {
            get
            {
                RequirementInformDBInfo obj = new RequirementInformDBInfo();
                // A copied notice stores the id of the notice it came from, not a company code, so
                // the source company is found through that notice's own CompanyCode.
                Guid fromInformID = obj.GetFromInformID(this.m_id);
                if (fromInformID != Guid.Empty)
                {
                    RequirementInform inform = RequirementInform.GetRequirementInform(fromInformID);
                    // Looked up within the unit tree of BaseFramework.ID, as in Paper.FromCompany.
                    OrganizationalUnit company = OrganizationalUnit.GetOrganizationalUnit(BaseFramework.ID, inform.CompanyCode);
                    return company.Name;
                }
                else
                {
                    return "";
                }
            }
            
        }

        /// <summary>
        /// 是否有下达到部门
        /// </summary>
        public bool HasDept(Guid DeptID)
		{
			RequirementInformDBInfo obj = new RequirementInformDBInfo();
			// Instance form of the delivery check; the protected static HasDept below asks the
			// same data-layer question for any notice id.
			return obj.HasDept(this.m_id, DeptID);
        }

        // 静态方法
        /// <summary>
        /// 获取指定ID的需求描述通知
        /// </summary>
        public static RequirementInform GetRequirementInform(Guid id)
        {
			// Only Guid.Empty is rejected; this does not check that the notice exists.
			if (id == Guid.Empty) return null;
			return new RequirementInform(id);	
        }

        /// <summary>
        /// 获取需求描述通知列表
        /// </summary>
        public static RequirementInformCollection GetRequirementInformList()
        {
            RequirementInformDBInfo obj = new RequirementInformDBInfo();
            // Lists notices with no company filter; the overload below restricts the list to one
            // company code.
            return new RequirementInformCollection(obj.GetInformList());
        }

        /// <summary>
        /// 获取需求描述通知列表
        /// </summary>
        public static RequirementInformCollection GetRequirementInformList(string code)
        {
            RequirementInformDBInfo obj = new RequirementInformDBInfo();
            return new RequirementInformCollection(obj.GetInformList(code));
        }

        /// <summary>
        /// 取得通知的接收部门
        /// </summary>
        public static DepartmentCollection GetSelectedDepts(Guid id)
        {
            RequirementInformDBInfo obj = new RequirementInformDBInfo();
            // Static, so departments can be listed from a notice id alone without building an
            // instance.
            return new DepartmentCollection(obj.GetInformDepts(id));
        }

        /// <summary>
        /// 增加通知
        /// </summary>
        public static RequirementInform AddInform(string content, string code)
        {
            RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
            Guid id = obj.AddInform(content, code);
            // Guid.Empty from the data layer is treated as a failed insert and mapped to null, so
            // callers must test the result before using it.
            if (id != Guid.Empty)
            {
                return RequirementInform.GetRequirementInform(id);
            }
            else
            {
                return null;
            }
		}

        /// <summary>
        /// 复制通知
        /// </summary>
        public static void CopyInform(string Content
            , DateTime StartTime, DateTime EndTime, DateTime StopTime
            , Guid FromDept, Guid Sender, string CompanyCode, Guid FromInformID)
        {
            RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
            // All fields are passed explicitly instead of being read from a source instance.
            // FromInformID is what later lets FromCompany name the source company. Nothing is
            // returned, so the copy's id is not available here.
            obj.CopyInform(Content
                , StartTime, EndTime, StopTime
                , FromDept, Sender, CompanyCode, FromInformID);
        }

        /// <summary>
        /// 增加通知的接收部门
        /// </summary>
        public static void AddInformDept(Guid InformID, Guid DeptID)
        {
            // Inside this static method the two-argument call binds to the protected static
            // HasDept. An existing notice-department link is therefore never inserted twice, and a
            // repeat call with the same pair does nothing.
            if (!RequirementInform.HasDept(InformID, DeptID))
            {
                RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
                obj.AddInformDept(InformID, DeptID);
            }
        }

        /// <summary>
        /// 删除通知
        /// </summary>
        public static void DeleteInform(Guid id)
        {
            RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
            // Deletion by id. Any RequirementInform still holding that id keeps m_id, and its
            // later reads query a deleted notice.
            obj.DeleteInform(id);
        }


        /// <summary>
        /// 删除通知的接收部门
        /// </summary>
        public static void DeleteInformDept(Guid InformID, Guid DeptID)
        {
            RequirementInformDBUpdate obj = new RequirementInformDBUpdate();
            // Removes one notice-department link; the pair goes to the data layer with no
            // existence check first.
            obj.DeleteInformDept(InformID, DeptID);
        }

        /// <summary>
        /// 增加和编辑时保持名称唯一
        /// </summary>
        /// <param name="name"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        [AutoComplete]
        public static Guid HasName(string name, string code)
        {
            // Returns the data layer's Guid for this name within the company code, for use when
            // adding and editing; this method does not interpret it.
            RequirementInformDBInfo obj = new RequirementInformDBInfo();
            return obj.HasName(name, code);
        }

        /// <summary>
        /// 判定时部门
        /// </summary>
        [AutoComplete]
        protected static bool HasDept(Guid InformID, Guid DeptID)
        {
            RequirementInformDBInfo obj = new RequirementInformDBInfo();
            // Protected, so only this class and subclasses can call it; AddInformDept uses it as
            // its duplicate guard.
            return obj.HasDept(InformID, DeptID);
        }
    }
}
