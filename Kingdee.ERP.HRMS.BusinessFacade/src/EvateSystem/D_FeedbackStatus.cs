/*
 * Represents a feedback status record by its ID alone, with no cached fields. Every property read
 * creates a new D_FeedbackStatusDBInfo and queries storage, and every setter writes through
 * D_FeedbackStatusDBUpdate at once. The constructor is private, so instances come only from the
 * static factories, which return null when the ID is Guid.Empty. Derived properties such as
 * EmpName and Emp_Dept chain further lookups through Employee and Department on every access.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.EvateSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.EvateSystem
{
    /// <summary>
    /// 接收的反馈结果状态
    /// </summary>
    public class D_FeedbackStatus
    {
        private Guid m_id;
        /// <summary>
        /// Does not check that the record exists, so a bad ID shows up only when a property is
        /// read.
        /// </summary>
        private D_FeedbackStatus(Guid id)
        {
            m_id = id;
        }

        public Guid ID
        {
            get { return m_id; }
        }

        /// <summary>
        /// 归属对象ID
        /// </summary>
        public Guid D_CheckObjectID
        {
            get
            {
                D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
                return info.GetCheckObjectID(m_id);
            }
        }

        /// <summary>
        /// 归属对象
        /// </summary>
        public D_CheckObject D_CheckObject
        {
            // Each access makes two lookups, one for the object ID and one to load the
            // D_CheckObject.
            get { return D_CheckObject.GetD_CheckObject(D_CheckObjectID); }
        }

        /// <summary>
        /// 员工ID
        /// </summary>
        public Guid EmpID
        {
            get
            {
                D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
                return info.GetEmpID(m_id);
            }
        }

        /// <summary>
        /// 员工名称
        /// </summary>
        public string EmpName
        {
            get { return AttendeeEmp.Name; }
        }

        /// <summary>
        /// 员工部门名称
        /// </summary>
        public string Emp_Dept
        {
            get 
            {
                // Each AttendeeEmp access builds a new Employee and reads EmpID again, so this
                // getter makes two separate loads. A missing department yields an empty string.
                Department dept = AttendeeEmp.Department;
                if (dept != null)
                {
                    return AttendeeEmp.Department.Name;
                }
                else
                {
                    return "";
                } 
            }
        }

        /// <summary>
        /// 员工
        /// </summary>
        public Employee AttendeeEmp
        {
            // Not cached, so each access makes a new Employee built from a fresh EmpID query.
            get { return new Employee(EmpID); }
        }

        /// <summary>
        /// 提交状态文字
        /// </summary>
        public string strStatus
        {
            get
            {
                // Only 1 maps to the submitted text. The value -1, or any other value, shows the
                // same text as 0.
                switch (SubmitStatus)
                {
                    case 0: return HRResource.GetResource("未提交", "009004027142");
                    case 1: return HRResource.GetResource("已提交", "009004027460");
                    default:return HRResource.GetResource("未提交", "009004027142");
                }
            }
        }

        /// <summary>
        /// 提交状态，0=未提交,1=已提交
        /// -1=已取消
        /// </summary>
        public short SubmitStatus
        {
            get 
            { 
                D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
                return info.GetSubmitStatus(m_id);
            }
            set 
            {
                D_FeedbackStatusDBUpdate info = new D_FeedbackStatusDBUpdate();
                // Writes to storage immediately. There is no separate Save step for this class.
                info.SetSubmitStatus(m_id, value);
            }
        }
        /// <summary>
        /// 结果状态，0=正常,-1=已取消
        /// </summary>
        public int RightStatus
        {
            get 
            {
                D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
                return info.GetRightStatus(m_id);
            }
            set
            {
                D_FeedbackStatusDBUpdate da = new D_FeedbackStatusDBUpdate();
                da.SetRightStatus(m_id, value);
            }
        }

        /// <summary>
        /// 结果状态文字
        /// </summary>
        public string strRight
        {
            get
            {
                // Only -1 counts as cancelled; 0 or any other value shows the normal text.
                if (RightStatus == -1)
                {
                    return HRResource.GetResource("已取消", "009004027461");
                }
                else
                {
                    return HRResource.GetResource("正  常", "009004027462");
                }
            }
        }

        /// <summary>
        /// 得到反馈状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static D_FeedbackStatus GetD_FeedbackStatus(Guid id)
        {
            // Empty returns null without any lookup. Any other ID is wrapped as given.
            if (id == Guid.Empty)
            {
                return null;
            }
            return new D_FeedbackStatus(id);
        }
        public static D_FeedbackStatus GetD_FeedbackStatus(Guid objectid,Guid empid,Guid objectpaperid)
        {
            D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
            // If the three-way lookup yields Guid.Empty, the overload above turns it into null.
            return GetD_FeedbackStatus(info.GetFeedbackStatusID(objectid,empid,objectpaperid));
        }
        /// <summary>
        /// 得到考核对象的反馈状态列表
        /// </summary>
        /// <param name="objectid"></param>
        /// <returns></returns>
        public static D_FeedbackStatusCollection GetD_FeedbackStatusList(Guid objectid)
        {
            D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
            return new D_FeedbackStatusCollection(info.GetD_FeedbackStatusList(objectid));
        }
        /// <summary>
        /// 得到考核对象的反馈状态列表
        /// 取得所有日志
        /// </summary>
        /// <param name="objectid"></param>
        /// <param name="alllog"></param>
        /// <returns></returns>
        public static D_FeedbackStatusCollection GetD_FeedbackStatusList(Guid objectid,bool alllog)
        {
            D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
            return new D_FeedbackStatusCollection(info.GetD_FeedbackStatusList(objectid,alllog));
        }
        /// <summary>
        /// 反馈考核对象
        /// 创建反馈状态
        /// </summary>
        /// <param name="objectid"></param>
        /// <param name="empid"></param>
        /// <param name="objectpaperid"></param>
        public static D_FeedbackStatus AddD_FeedbackStatus(Guid objectid, Guid empid,Guid objectpaperid)
        {
            D_FeedbackStatusDBInfo info = new D_FeedbackStatusDBInfo();
            // The existence check uses only the object and employee IDs, not objectpaperid. An
            // existing status for that pair makes this return null instead of creating a second
            // one, whatever the paper.
            Guid feedbackid = info.GetFeedbackStatusID(objectid, empid);
            if (feedbackid == Guid.Empty)
            {
                D_FeedbackStatusDBUpdate da = new D_FeedbackStatusDBUpdate();
                // Stores the new record and wraps the ID that the insert returns.
                return GetD_FeedbackStatus(da.AddD_FeedbackStatus(objectid, empid, objectpaperid));
            }
            return null;
        }

        public static void AddD_FeedbackStatus(Guid objectid)
        {
            
        }
    }
}
