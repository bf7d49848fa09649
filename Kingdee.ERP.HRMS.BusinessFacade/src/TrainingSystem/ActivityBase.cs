/*
 * Wraps one training activity record, identified by a Guid, and also provides static helpers that
 * run SQL statements built as text. Each property getter and setter creates a new
 * ActivityBaseDBInfo or ActivityBaseDBUpdate and reads or writes storage at once, so nothing is
 * cached between calls. GetRightCompanyCodes builds a quoted company-code list for callers' SQL,
 * and SendNotice sends a notice to a plan activity's attendees. Most of the code implements a
 * copy, commit and revert cycle for editable copies of business records. A *Copy method clones a
 * record and its child rows under a new Guid with IsCopy = 1, the matching *End method writes that
 * copy back under the original id, and *Break rewrites status columns on the given id. Every *End
 * method throws on an empty copy id, so the matching *Copy must run first and its returned id must
 * be passed in.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;
using Kingdee.ERP.HRMS.BusinessFacade.CommonSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.Common.Function;
using Kingdee.ERP.HRMS.Common.Struct;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 培训活动包括：培训计划活动、培训计划计划项目、培训需求活动、个人申请活动、对外申请计划项目
	/// </summary>
    public class ActivityBase
    {
        /// <summary>
        /// 主键编号
        /// </summary>
        private Guid m_id;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">主键编号</param>
        protected ActivityBase(Guid id)
        {
            // Only the key is stored and nothing checks that the record exists. A missing row
            // first shows up when a property reads from the data layer.
            m_id        =   id;
        }

        #region 属性
        /// <summary>
        /// 对应记录主键编号
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }
        /// <summary>
        /// 主题
        /// </summary>
        public string Subject
        {
            get
            { 
                // Every read goes to the data layer again, so two reads of Subject can return
                // different values if the row changes in between.
                ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
                return actBDBInfo.GetSubject(m_id);
            }
            set
            { 
                // The write goes to storage at once, keyed by m_id. Setting several properties
                // therefore issues one separate update per property, with nothing grouping them.
                ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
                actBDBUpdate.SetSubject(m_id,value);
            }

        }

        /// <summary>
        /// 分类
        /// </summary>
        public Guid Category
        {
            get
            {
                ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
        
                // Category is the only plain field here returned as a Guid, so callers must
                // resolve that key to a category themselves.
                return actBDBInfo.GetCategory(m_id);
            }
            set
            {
                ActivityBaseDBUpdate  actBDBUpdate   =   new ActivityBaseDBUpdate();
                actBDBUpdate.SetCategory(m_id,value);
            }
        }

        /// <summary>
        /// 活动内容
        /// </summary>
        public string Content
        {
            get
            {
                ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
                return actBDBInfo.GetContent(m_id);
            }
            set
            {
                ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
                actBDBUpdate.SetContent(m_id,value);
            }
        }
        /// <summary>
        /// 目标
        /// </summary>
        public string Purpose
        {
            get
            {
                ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
                return actBDBInfo.GetPurpose(m_id);
            }
            set
            {
                ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
                actBDBUpdate.SetPurpose(m_id,value);
            }
        }
        /// <summary>
        /// 参与人员
        /// </summary>
        public string ForPersons
        {
            get
            {
                // Joins the names of the assigned positions with the "、" separator. No positions
                // gives an empty string, and positions A, B and C give "A、B、C".
                string stralltableNote="";
                int intI=0;
                foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position post in this.Positions)
                {
                    // The counter only marks the first item, so that no separator is written
                    // before it.
                    if (intI == 0)
                    {
                        stralltableNote=post.Name;
                    }
                    else
                    {
                        stralltableNote += "、" + post.Name;
                    }
                    intI++;
                }						
                return stralltableNote;
            }
        }
        /// <summary>
        /// 参与人员
        /// </summary>
        public string ForSomeone
        {
            get
            {
                string stralltableNote="";
                int intI=0;
                // Uses the same joining rule as ForPersons, but over the employees assigned
                // directly rather than over positions.
                foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp in this.Employees)
                {	
                    if (intI == 0)
                    {
                        stralltableNote=emp.Name;
                    }
                    else
                    {
                        stralltableNote += "、" + emp.Name;
                    }
                    intI++;
                }						
                return stralltableNote;
            }
        }

        /// <summary>
        /// 岗位集合
        /// </summary>
        public PositionCollection Positions
        {
            get
            {   
                ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
                // Each access runs a new query, and the reader is handed to PositionCollection to
                // build the list. ForPersons and TotalNumber each trigger their own query through
                // this getter.
                IDataReader dataReader  =   actBDBInfo.GetPositions(m_id);
                return new PositionCollection(dataReader);
            }
        }
        /// <summary>
        /// 人员集合
        /// </summary>
        public EmployeeCollection Employees
        {
            get
            { 
                ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
                // Each access runs a new query for the employees linked to this activity, and the
                // reader is handed to EmployeeCollection.
                IDataReader dataReader  =   actBDBInfo.GetEmployees(m_id);
                return new EmployeeCollection(dataReader);
            }
        }
        /// <summary>
        /// 应到人数
        /// </summary>
        public int TotalNumber
        {
            get
            {
                int n=0;
                // The expected headcount is the owners of every assigned position plus the
                // directly assigned employees, with no de-duplication. Positions with 3 and 2
                // owners plus 4 direct employees give 3 + 2 + 4 = 9.
                foreach(Position post in Positions)
                {
                    n=n+post.Owners.Count;
                }
                n=n+Employees.Count;
                return n;
            }
        }
        /// <summary>
        /// 实到人数
        /// </summary>
        public int AttendNumber
        {
            get
            {
                // Looks up the plan id linked to this activity id, then loads that plan activity.
                // If no plan activity is found, TotalNumber is returned unchanged; otherwise the
                // plan's Attendees count is subtracted from it.
                TrainingPlanActivityDBInfo tpaDBInfo   =   new TrainingPlanActivityDBInfo();
                Guid pID    =   tpaDBInfo.GetTrainingPlanID(m_id);
                TrainingPlanActivity tpa = TrainingPlanActivity.GetTrainingPlanActivity(pID);
                if(tpa==null)
                {
                    return TotalNumber;
                }
                else
                {
                    return TotalNumber - tpa.Attendees.Count;
                }
            }
        }

        #endregion

	
        #region 方法

        /// <summary>
        /// 通过主键编号获取对象
        /// </summary>
        /// <param name="id">对象主键编号</param>
        /// <returns>培训活动对象</returns>
        public static ActivityBase GetActivityBase(Guid id)
        {
            // An empty Guid yields null. Any other id yields an instance without checking that the
            // record exists.
            if(id == Guid.Empty)
            {
                return null;
            }

            return new ActivityBase(id);
        }

        /// <summary>
        /// 项目类型是否正在被使用
        /// </summary>
        /// <param name="itemid">项目类型的主键</param>
        /// <returns>如果活动存在返回true否则返回false</returns>
        public static bool HasProjectCategory(Guid itemid)
        {
            ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
            // The data layer decides whether any activity still uses this project category, so
            // callers can check before deleting the category.
            return actBDBInfo.HasProjectCategory(itemid);
            
        }

        /// <summary>
        /// 培训项目名称是否重复
        /// </summary>
        /// <param name="name">培训项目名称</param>
        /// <returns>如果存在返回存在的ID的Guid</returns>
        public static Guid HasName(string name,string condition)
        {
            ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
            // Both name and condition are passed straight to the data layer, which decides how the
            // condition text is applied and which Guid to return.
            return actBDBInfo.HasName(name,condition);
        }
        /// <summary>
        /// 把岗位加入到项目活动岗位集合中
        /// </summary>
        /// <param name="id">项目活动ID</param>
        /// <param name="positionid">岗位ID</param>
        public static void AddProjectPosition(Guid id,Guid positionid)
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            // These static link helpers take the activity id explicitly, so they work without an
            // ActivityBase instance. Adding and deleting are separate data-layer calls, and
            // nothing here checks for duplicates.
            actBDBUpdate.AddProjectPosition(id,positionid);
        }

        /// <summary>
        /// 把岗位从项目活动岗位集合中删除
        /// </summary>
        /// <param name="id">项目活动ID</param>
        /// <param name="positionid">岗位ID</param>
        public static void DeleteProjectPosition(Guid id,Guid positionid)
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            actBDBUpdate.DeleteProjectPosition(id,positionid);
        }

        /// <summary>
        /// 从项目活动岗位集合中删除指定项目活动的所有岗位
        /// </summary>
        /// <param name="id">项目活动ID</param>
        public static void DeleteProjectPosition(Guid id)
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            // This one-argument overload removes every position link of the activity, not just
            // one.
            actBDBUpdate.DeleteProjectPosition(id);
        }

        /// <summary>
        /// 把员工加入到项目活动人员集合中
        /// </summary>
        /// <param name="id">项目活动ID</param>
        /// <param name="positionid">人员ID</param>
        public static void AddProjectEmployee(Guid id,Guid positionid)
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            // The positionid argument is passed to the data layer as the employee to link.
            actBDBUpdate.AddProjectEmployee(id,positionid);
        }

        /// <summary>
        /// 把员工从项目活动人员集合中删除
        /// </summary>
        /// <param name="id">项目活动ID</param>
        /// <param name="positionid">人员ID</param>
        public static void DeleteProjectEmployee(Guid id,Guid positionid)
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            actBDBUpdate.DeleteProjectEmployee(id,positionid);
        }

        /// <summary>
        /// 从项目活动人员集合中删除指定项目活动的所有人员
        /// </summary>
        /// <param name="id">项目活动ID</param>
        public static void DeleteProjectEmployee(Guid id)
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            // This one-argument overload removes every employee link of the activity.
            actBDBUpdate.DeleteProjectEmployee(id);
        }

        #region 表格操作方法

        /// <summary>
        /// 得到结果集
        /// </summary>
        public static  DataTable GetDataTable( string sql )
        {
            DataTable dt;
            ActivityBaseDBInfo actBDBInfo   =   new ActivityBaseDBInfo();
            // The SQL text is passed as is. Callers build the complete statement, and the data
            // layer returns the resulting rows as a DataTable.
            dt  =   actBDBInfo.GetDtItems(sql);
            return dt;
        }
        
        /// <summary>
        /// 对数据库数据进行更改
        /// </summary>
        public static  void UpdateDataTable( string sql )
        {
            ActivityBaseDBUpdate actBDBUpdate   =   new ActivityBaseDBUpdate();
            // Runs one statement per call. Every *Copy, *End and *Break method below sends its SQL
            // through here, one call per statement, and no transaction spans the calls.
            actBDBUpdate.UpdateDtItems(sql);
        }
        /// <summary>
		/// 根据有权限的公司，查询出可以看到的培训计划、培训需求信息项。
		/// </summary>
        /// <param name="empid">当前登陆员工ID</param>
        /// <param name="function">功能ID</param>
        public static string GetRightCompanyCodes(Guid empid, string function)
        {
            string compCodes = "";
            // The Employee is built from empid only so that its ID can be used for the permission
            // lookup.
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(empid);		
            string[] codes = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right.GetUserPermissionRanges(emp.ID,function) ;
            if (codes.Length > 0)
            {
                foreach(string code in codes)
                {
                    // Each code is wrapped in single quotes, with any embedded quote doubled, and
                    // followed by a comma. Codes A and B build 'A','B', at this point.
                    compCodes = compCodes + "'" + (code == null ? null : code.Replace("'", "''")) + "',";
                }
            }
            // The trailing null keeps the list from being empty and uses up the last comma. Codes
            // A and B give 'A','B',null, and no codes give just null.
            compCodes += "null";
            return compCodes;
        }
        /// <summary>
        /// 根据传过来的参数进行消息功能发送
        /// </summary>
        /// <param name="dataid">培训计划活动的主键</param>
        /// <param name="SenderID">消息发送者ID</param>
        public static void SendNotice(Guid dataid,string SenderID)
        {
            // The title and body are built from the plan activity and its Project, which are read
            // here through their facade properties.
            TrainingPlanActivity tpa = TrainingPlanActivity.GetTrainingPlanActivity(dataid);

            // The sender comes from the user name of the current web request, not from SenderID.
            // SenderID is only written into the leave link below.
            User sender = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(System.Web.HttpContext.Current.User.Identity.Name );
            System.Collections.ArrayList receivers = new System.Collections.ArrayList();    
            string title;
            string content;
            // The start date is formatted with the pattern yyyy年MM月dd日, and the same format is
            // used in the title and the body.
            title="请您参加"+tpa.StartTime.Date.ToString("yyyy年MM月dd日")+"开始的“"+tpa.Project.Subject+"”培训！";
            // The body is HTML. Fields are joined with br tags, so the message layer is expected
            // to render markup.
            content="<br>培训内容："+tpa.Project.Content;
            content=content+"<br><br>培训目的："+tpa.Project.Purpose;
            content=content+"<br><br>实施时间："+tpa.StartTime.Date.ToString("yyyy年MM月dd日");
            content=content+"<br>计划学时："+tpa.Duration.ToString();	
            content=content+"<br>培训机构："+tpa.Organ;
            content=content+"<br>培训讲师："+tpa.Instructor;
            content=content+"<br>培训地点："+tpa.Address;
            content=content+"<br>组织部门："+tpa.OrganizingDeptName;
            content=content+"<br>组织人员："+tpa.OrganizingPrincipalName;
            // The leave link carries the plan activity id, SenderID and the literal text @@@ID as
            // MsgID. Nothing in this method replaces that token.
            content=content+"<br><br>注：原则上要求所有收到此培训通知的员工都要参加。如您确实不便参加，可单击"+"<a href=\"../TrainingManage/EmpLeave.aspx?ItemID="+tpa.ID.ToString()+"&SenderID="+SenderID+"&MsgID=@@@ID\"> <span class='LinkFont'>此处</span> </a>" +"填写请假单；否则按缺席处理！<br>";
            // Receivers are the user ids of the plan's current Attendees, so employees not yet
            // added as attendees get no notice.
            foreach(Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp in tpa.Attendees)
            {
                receivers.Add(emp.userID);
            }
            // A single call sends the same title and content to every receiver, with sender.ID as
            // the sender.
            Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.SendMessages(receivers,sender.ID,title,content);
        }
		#endregion

        #region 快速生成业务副本信息
        /// <summary>
        /// 培训实施复制业务副本数据
        /// </summary>
        /// <param name="rowid">修改中的培训实施副本数据ID</param>
        /// <param name="dataid">培训实施主单的ID</param>
        /// <returns>新副本数据ID</returns>
        public static Guid TR_ProgramCopy(Guid rowid, Guid dataid)
        {
            string strItemCopy,strData;
            // This id is generated once. It becomes the copied program's ID and the
            // TrainingProgramID of every copied activity, and it is returned to the caller.
            Guid BCopyID = Guid.NewGuid();
            // With an empty rowid the live record dataid is cloned and the copied activities get
            // UpdateLog 0. Otherwise the existing copy rowid is cloned and its UpdateLog values
            // are kept, so marks already made on a copy carry into the new one.
            if (rowid == Guid.Empty)
            {
                strItemCopy = "Insert Into TR_TrainingProgram Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,StartTime,EndTime,Status,AcceptTime,CompanyCode,1 As IsCopy From TR_TrainingProgram Where ID = N'"
                    + dataid.ToString() + "'";
                // Child activities get new NewID() keys, so their ids in the copy differ from the
                // ids in the source.
                strData =
                    "Insert Into TR_TrainingProgramActivity Select NewID() AS ID,N'" + BCopyID.ToString()
                    +
                    "' AS TrainingProgramID,ActivityBaseID,StartTime,PlanHours,AlertTime,Status,FromSource,Memo,0 AS UpdateLog,1 As IsCopy From TR_TrainingProgramActivity Where TrainingProgramID = N'"
                    + dataid.ToString() + "'";
            }
            else
            {
                //IsCopy为1表示该业务副本是复制过来的
                strItemCopy = "Insert Into TR_TrainingProgram Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,StartTime,EndTime,Status,AcceptTime,CompanyCode,1 As IsCopy From TR_TrainingProgram Where ID = N'"
                    + rowid.ToString() + "'";
                strData =
                    "Insert Into TR_TrainingProgramActivity Select NewID() AS ID,N'" + BCopyID.ToString()
                    +
                    "' AS TrainingProgramID,ActivityBaseID,StartTime,PlanHours,AlertTime,Status,FromSource,Memo,UpdateLog,1 As IsCopy From TR_TrainingProgramActivity Where TrainingProgramID = N'"
                    + rowid.ToString() + "'";
            }
            // The header is inserted before its activities, as two separate statements.
            UpdateDataTable(strItemCopy);
            UpdateDataTable(strData);
            return BCopyID;

        }
        /// <summary>
        /// 培训实施修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的培训实施副本数据ID</param>
        /// <param name="dataid">培训实施主单的ID</param>
        public static void TR_ProgramEnd(Guid rowid, Guid dataid)
        {
            // An empty rowid means no copy exists to commit, so the method throws before anything
            // is deleted.
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strPreunite,insertSql, strItemEnd;
            //先删除主副本表中的数据
            strItemEnd = "Delete TR_TrainingProgramActivity Where TrainingProgramID = N'" + dataid.ToString() + "'";
            strPreunite = "Delete TR_TrainingProgram Where ID = N'" + dataid.ToString()  + "'";
            //删除原业务主记录表和从记录表
            UpdateDataTable(strItemEnd);
            UpdateDataTable(strPreunite);

            //插入主记录表和从纪录表，其中主记录表状态变为已审批，从纪录表中删除已删除的数据

            insertSql = "Insert Into TR_TrainingProgram Select N'" + dataid.ToString()
                +
                "' AS ID,StartTime,EndTime,2 AS Status,AcceptTime,CompanyCode,0 As IsCopy From TR_TrainingProgram Where ID = N'"
                + rowid.ToString() + "'";
            // Only copy activities with UpdateLog below 3 are brought back. Those with 3 or more
            // are left out, and the rest get new ids, UpdateLog 0 and IsCopy 0.
            strItemEnd =
                "Insert Into TR_TrainingProgramActivity Select NewID() AS ID,N'" + dataid.ToString()
                +
                "' AS TrainingProgramID,ActivityBaseID,StartTime,PlanHours,AlertTime,Status,FromSource,Memo,0 As UpdateLog,0 As IsCopy From TR_TrainingProgramActivity Where UpdateLog < 3 AND TrainingProgramID = N'"
                + rowid.ToString() + "'";
            UpdateDataTable(insertSql);
            UpdateDataTable(strItemEnd);

            // After the SQL, the program is loaded again and its Status is set through the facade
            // to AuditStatus.Completed.
            TrainingProgram program = TrainingProgram.GetTrainingProgram( dataid );
            program.Status = AuditStatus.Completed;

            TrainingProgramActivityCollection actList = TrainingProgramActivity.GetTrainingProgramActivityList(program.ID);
            // For each activity in the Editing state, ImportPlan is asked for a plan activity for
            // the program's company and the activity's project. A null result skips that activity.
            foreach (TrainingProgramActivity tpa in actList)
            {
                if (tpa.Status == TrainingProgramActivityState.Editing)
                {
                    TrainingPlanActivity plan = TrainingPlanActivity.ImportPlan(program.CompanyCode, tpa.Project.ID, FromBillType.TrainingProgram, 0);
                    if (plan != null)
                    {
                        // The plan activity takes its start time and hours from the program
                        // activity and is marked as coming from a program.
                        plan.StartTime = tpa.StartTime;
                        plan.Duration = tpa.PlanHours;
                        plan.FromSource = Type.FromProgram;

                        // Every owner of every project position is added as an attendee. An
                        // employee who holds two listed positions causes two AddAttendee calls.
                        foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position post in tpa.Project.Positions)
                        {
                            foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp in post.Owners)
                            {
                                Attendee.AddAttendee(plan.ID, emp.ID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 培训实施副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void TR_ProgramBreak(Guid dataid)
        {
            string strProgram;
            // Only Status on the given id is set to -1. The row and its activities are neither
            // deleted nor restored.
            strProgram = "Update TR_TrainingProgram SET Status = -1 Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strProgram);
        } 
        /// <summary>
        /// 培训计划复制业务副本数据
        /// </summary>
        /// <param name="rowid">修改中的培训计划副本数据ID</param>
        /// <param name="dataid">培训计划主单的ID</param>
        /// <returns>新副本数据ID</returns>
        public static Guid TR_PlanCopy(Guid rowid, Guid dataid)
        {
            string strData;
            // A plan copy is a single row with no child table, so one insert is enough.
            Guid BCopyID = Guid.NewGuid();
            if (rowid == Guid.Empty)
            {
                // With an empty rowid the live plan dataid is cloned with UpdateLog 0. Otherwise
                // the copy rowid is cloned with its UpdateLog kept.
                strData =
                    "Insert Into TR_TrainingPlanActivity Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,ActivityBaseID,StartTime,EndTime,Duration,budget,Cost,Address,Organ,Instructor,HasCertificate,HasContract,FromSource,OrganizingDept,OrganizingPrincipal,Summarys,SummarizedTime,UpPoint,UpMean,Memo,Status,CompanyCode,HasSendEmp,0 AS UpdateLog,1 As IsCopy From TR_TrainingPlanActivity Where ID = N'"
                    + dataid.ToString() + "'";
            }
            else
            {
                strData =
                    "Insert Into TR_TrainingPlanActivity Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,ActivityBaseID,StartTime,EndTime,Duration,budget,Cost,Address,Organ,Instructor,HasCertificate,HasContract,FromSource,OrganizingDept,OrganizingPrincipal,Summarys,SummarizedTime,UpPoint,UpMean,Memo,Status,CompanyCode,HasSendEmp,UpdateLog,1 As IsCopy From TR_TrainingPlanActivity Where ID = N'"
                    + rowid.ToString() + "'";
            }
            UpdateDataTable(strData);
            return BCopyID;

        }
        /// <summary>
        /// 培训计划修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的培训计划副本数据ID</param>
        /// <param name="dataid">培训计划主单的ID</param>
        public static void TR_PlanEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strItemEnd;
            // The original row is updated in place from the copy, read through the derived table
            // SCopy, rather than deleted and re-inserted, so its ID stays the same. Status is
            // written as 2 and IsCopy as 0, and ActivityBaseID is not changed. If the copy's
            // UpdateLog is 3 or more, SCopy is empty and no row is updated.
            strItemEnd =
                "Update TR_TrainingPlanActivity " +
                "Set StartTime=SCopy.StartTime,EndTime=SCopy.EndTime,Duration=SCopy.Duration,budget=SCopy.budget,Cost=SCopy.Cost,Address=SCopy.Address,"
                + "Organ=SCopy.Organ,Instructor=SCopy.Instructor,HasCertificate=SCopy.HasCertificate,HasContract=SCopy.HasContract,FromSource=SCopy.FromSource,"
                + "OrganizingDept=SCopy.OrganizingDept,OrganizingPrincipal=SCopy.OrganizingPrincipal,Summarys=SCopy.Summarys,SummarizedTime=SCopy.SummarizedTime,"
                + "UpPoint=SCopy.UpPoint,UpMean=SCopy.UpMean,Memo=SCopy.Memo,Status=2,CompanyCode=SCopy.CompanyCode,HasSendEmp=SCopy.HasSendEmp,UpdateLog=SCopy.UpdateLog,IsCopy=0"
                +
                " From (Select * From TR_TrainingPlanActivity Where UpdateLog < 3 And ID = N'" + rowid.ToString() + "') As SCopy Where TR_TrainingPlanActivity.ID = N'"
                + dataid.ToString() + "'";
            UpdateDataTable(strItemEnd);

        }

        /// <summary>
        /// 培训计划副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void TR_PlanBreak(Guid dataid)
        {
            string strPlan;
            strPlan = "Update TR_TrainingPlanActivity SET Status = -1 Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strPlan);
        } 
        /// <summary>
        /// 培训总结修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的培训总结副本数据ID</param>
        /// <param name="dataid">培训总结主单的ID</param>
        public static void TR_SummaryEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strPlan;
            //还原到原数据，便于修改
            strPlan = "Update TR_TrainingPlanActivity " +
                "Set StartTime=SCopy.StartTime,EndTime=SCopy.EndTime,Duration=SCopy.Duration,budget=SCopy.budget,Cost=SCopy.Cost,Address=SCopy.Address,"
                + "Organ=SCopy.Organ,Instructor=SCopy.Instructor,HasCertificate=SCopy.HasCertificate,HasContract=SCopy.HasContract,FromSource=SCopy.FromSource,"
                + "OrganizingDept=SCopy.OrganizingDept,OrganizingPrincipal=SCopy.OrganizingPrincipal,Summarys=SCopy.Summarys,SummarizedTime=SCopy.SummarizedTime,"
                + "UpPoint=SCopy.UpPoint,UpMean=SCopy.UpMean,Memo=SCopy.Memo,Status=4,CompanyCode=SCopy.CompanyCode,HasSendEmp=SCopy.HasSendEmp,UpdateLog=SCopy.UpdateLog,IsCopy=0 "
                +
                " From (Select * From TR_TrainingPlanActivity Where UpdateLog < 3 And ID = N'" + rowid.ToString() + "') As SCopy Where TR_TrainingPlanActivity.ID = N'"
                + dataid.ToString() + "'";
            UpdateDataTable(strPlan);
        }

        /// <summary>
        /// 培训总结副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void TR_SummaryBreak(Guid dataid)
        {
            string strPlan;
            // Sets Status on dataid to 2, whereas the other Break methods here write -1 or 3.
            strPlan = "Update TR_TrainingPlanActivity SET Status = 2 Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strPlan);
        } 
        /// <summary>
        /// 个人培训申请复制业务副本数据
        /// </summary>
        /// <param name="rowid">修改中的个人培训申请副本数据ID</param>
        /// <param name="dataid">个人培训申请主单的ID</param>
        /// <returns>新副本数据ID</returns>
        public static Guid TR_PersonalCopy(Guid rowid, Guid dataid)
        {
            string strData;
            Guid BCopyID = Guid.NewGuid();
            // An empty rowid clones the live application dataid with UpdateLog 0. Otherwise the
            // copy rowid is cloned and its UpdateLog is kept.
            if (rowid == Guid.Empty)
            {
                strData =
                    "Insert Into TR_PersonalApply Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,ActivityBaseID,StartTime,EndTime,PlanHours,Cost,Address,Organ,ContactMode,Applicant,ApplyTime,Memo,Status,0 AS UpdateLog,1 As IsCopy From TR_PersonalApply Where ID = N'"
                    + dataid.ToString() + "'";
            }
            else
            {
                strData =
                    "Insert Into TR_PersonalApply Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,ActivityBaseID,StartTime,EndTime,PlanHours,Cost,Address,Organ,ContactMode,Applicant,ApplyTime,Memo,Status,UpdateLog,1 As IsCopy From TR_PersonalApply Where ID = N'"
                    + rowid.ToString() + "'";
            }
            UpdateDataTable(strData);
            return BCopyID;

        }
        /// <summary>
        /// 个人培训申请修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的个人培训申请副本数据ID</param>
        /// <param name="dataid">个人培训申请主单的ID</param>
        public static void TR_PersonalEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }

            string sql;

            //先删除主副本表中的数据
            sql = "Delete TR_PersonalApply Where ID = N'" + dataid.ToString() + "'";
            //删除原业务主记录表和从记录表

            UpdateDataTable(sql);

            //插入主记录表和从纪录表，其中主记录表状态变为已审批，从纪录表中删除已删除的数据
            sql = "Insert Into TR_PersonalApply Select N'" + dataid.ToString()
                +
                "' AS ID,ActivityBaseID,StartTime,EndTime,PlanHours,Cost,Address,Organ,ContactMode,Applicant,ApplyTime,Memo,4 As Status,UpdateLog,0 As IsCopy From TR_PersonalApply Where ID = '"
                + rowid.ToString() + "'";

            UpdateDataTable(sql);

            // The committed application is loaded again. Its applicant's company code selects the
            // company for ImportPlan, which is called with FromBillType.Personal and
            // FromBillType.Custom.
            PersonalApply apply = PersonalApply.GetPersonalApply(dataid);
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(apply.ApplicantID);
            TrainingPlanActivity tpa = TrainingPlanActivity.ImportPlan(emp.Company.Code, apply.Project.ID, FromBillType.Personal, FromBillType.Custom);
            // The status is set through the facade before the plan activity is filled in.
            apply.Status = Status.Completed;
            if (tpa != null)
            {
                // When a plan activity is returned, it takes its dates, hours, organ and address
                // from the application, uses the application's Cost as its Budget, and gets the
                // applicant as its only added attendee.
                tpa.StartTime = apply.StartTime;
                tpa.EndTime = apply.EndTime;
                tpa.Duration = apply.PlanHours;
                tpa.Budget = apply.Cost;
                tpa.Organ = apply.Organ;
                tpa.Address = apply.Address;
                Attendee.AddAttendee(tpa.ID, apply.ApplicantID);
            }
        }

        /// <summary>
        /// 个人培训申请副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void TR_PersonalBreak(Guid dataid)
        {
            string strPersonal;
            strPersonal = "Update TR_PersonalApply SET Status = -1 Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strPersonal);
        } 

        /// <summary>
        /// 培训需求申请复制业务副本数据
        /// </summary>
        /// <param name="rowid">修改中的培训需求申请副本数据ID</param>
        /// <param name="dataid">培训需求申请主单的ID</param>
        /// <returns>新副本数据ID</returns>
        public static Guid TR_RequirementCopy(Guid rowid, Guid dataid)
        {
            string strData;
            Guid BCopyID = Guid.NewGuid();
            // An empty rowid clones the live requirement dataid with UpdateLog 0. Otherwise the
            // copy rowid is cloned with its UpdateLog kept.
            if (rowid == Guid.Empty)
            {
                strData =
                    "Insert Into TR_TrainingRequirementActivity Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,ActivityBaseID,InformID,SuggestLecturer,SuggestOrgan,ContactMode,ForDept,StartTime,RequirementType,ApplyTime,Memo,Status,0 AS UpdateLog,1 As IsCopy From TR_TrainingRequirementActivity Where ID = N'"
                    + dataid.ToString() + "'";
            }
            else
            {
                strData =
                    "Insert Into TR_TrainingRequirementActivity Select N'" + BCopyID.ToString()
                    +
                    "' AS ID,ActivityBaseID,InformID,SuggestLecturer,SuggestOrgan,ContactMode,ForDept,StartTime,RequirementType,ApplyTime,Memo,Status,UpdateLog,1 As IsCopy From TR_TrainingRequirementActivity Where ID = N'"
                    + rowid.ToString() + "'";
            }
            UpdateDataTable(strData);
            return BCopyID;
        }
        /// <summary>
        /// 人员培训需求修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的培训需求申请副本数据ID</param>
        /// <param name="dataid">培训需求申请主单的ID</param>
        public static void TR_RequirementEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strRequirementItemEnd;
            //先删除主副本表中的数据
            strRequirementItemEnd = "Delete TR_TrainingRequirementActivity Where ID = N'" + dataid.ToString() + "'";

            //删除原业务主记录表和从记录表

            UpdateDataTable(strRequirementItemEnd);

            //插入主记录表和从纪录表，其中主记录表状态变为已审批，从纪录表中删除已删除的数据
            strRequirementItemEnd = "Insert Into TR_TrainingRequirementActivity Select N'" + dataid.ToString()
                +
                "' AS ID,ActivityBaseID,InformID,SuggestLecturer,SuggestOrgan,ContactMode,ForDept,StartTime,RequirementType,ApplyTime,Memo,4 As Status From TR_TrainingRequirementActivity Where ID = '"
                + rowid.ToString() + "'";

            UpdateDataTable(strRequirementItemEnd);

            // The committed requirement is loaded again. Its ForDeptID department supplies the
            // company code passed to ImportPlan.
            TrainingRequirementActivity tra =
                TrainingRequirementActivity.GetTrainingRequirementActivity( dataid );
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department dept = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Department.GetDepartment( tra.ForDeptID );
            TrainingPlanActivity tpa = TrainingPlanActivity.ImportPlan( dept.Company.Code,tra.Project.ID,
                FromBillType.Requirement,0  );
            
            tra.Status = Status.Completed;
            if( tpa != null )
            {
                // When a plan activity is returned, it takes the requirement's start time, and
                // every owner of each project position is added as an attendee, once per position
                // held.
                tpa.StartTime = tra.StartTime;
                foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position post in tra.Project.Positions)
                {
                    foreach (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp in post.Owners)
                        {
                        Attendee.AddAttendee(tpa.ID, emp.ID);
                        }
                }
            }
        }

        /// <summary>
        /// 培训需求申请副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void TR_RequirementBreak(Guid dataid)
        {
            string strDeptApply;
            strDeptApply = "Update TR_TrainingRequirementActivity SET Status = -1 Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strDeptApply);
        }

        /// <summary>
        /// 人员调配-员工申请复制业务副本数据
        /// </summary>
        /// <param name="rowid">修改中的人员调配-员工申请副本数据ID</param>
        /// <param name="dataid">人员调配-员工申请主单的ID</param>
        /// <returns>新副本数据ID</returns>
        public static Guid RC_ComRmAppCopy(Guid rowid, Guid dataid)
        {
            string strData, strItemCopy;
            Guid BCopyID = Guid.NewGuid();
            // The application header and its RC_ComPositionRm rows are copied. Children go under
            // BCopyID with new ids, and UpdateLog is reset only when the source is the live
            // record.
            if (rowid == Guid.Empty)
            {
                strItemCopy = "Insert Into RC_ComRmApp Select N'" + BCopyID.ToString()
                    +
                    "' AS ID, CompanyCode, CAppName, PassDate, RemindDate, SubmitDate, Remark, Status, CreateDate, 1 AS IsCopy From RC_ComRmApp Where ID = N'"
                    + dataid.ToString() + "'";
                strData =
                    "Insert Into RC_ComPositionRm Select NewID() AS ID,N'" + BCopyID.ToString()
                    +
                    "' AS CApp_ID, Dept_ID ,Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, EnableDate, Status, RequirementType, ComeFrom, ConfirmStatus, CreateDate, 0 AS UpdateLog, 1 As IsCopy From RC_ComPositionRm Where CApp_ID = N'"
                    + dataid.ToString() + "'";
            }
            else
            {
                strItemCopy = "Insert Into RC_ComRmApp Select N'" + BCopyID.ToString()
                    +
                    "' AS ID, CompanyCode, CAppName, PassDate, RemindDate, SubmitDate, Remark, Status, CreateDate, 1 AS IsCopy From RC_ComRmApp Where ID = N'"
                    + rowid.ToString() + "'";
                strData =
                    "Insert Into RC_ComPositionRm Select NewID() AS ID,N'" + BCopyID.ToString()
                    +
                    "' AS CApp_ID, Dept_ID ,Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, EnableDate, Status, RequirementType, ComeFrom, ConfirmStatus, CreateDate, UpdateLog, 1 As IsCopy From RC_ComPositionRm Where CApp_ID = N'"
                    + rowid.ToString() + "'";
            }
            // The header is inserted first, then its position rows, as separate statements.
            UpdateDataTable(strItemCopy);
            UpdateDataTable(strData);

            return BCopyID;

        }
        /// <summary>
        /// 人员调配-员工申请修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的人员调配-员工申请副本数据ID</param>
        /// <param name="dataid">人员调配-员工申请主单的ID</param>
        public static void RC_ComRmAppEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strPreunite, strItemEnd, insertSql;
            //先删除主副本表中的数据            
            strItemEnd = "DELETE RC_ComPositionRm WHERE CApp_ID = N'" + dataid.ToString() + "'";
            strPreunite = "Delete RC_ComRmApp Where ID = N'" + dataid.ToString() + "'";
            //删除原业务主记录表和从记录表
            UpdateDataTable(strItemEnd);
            UpdateDataTable(strPreunite);

            //插入主记录表和从纪录表，其中主记录表状态变为已审批，从纪录表中删除已删除的数据

            insertSql = "Insert Into RC_ComRmApp Select N'" + dataid.ToString()
                +
                "' AS ID,CompanyCode, CAppName, PassDate, RemindDate, SubmitDate, Remark, 2 As Status, CreateDate, 0 As IsCopy From RC_ComRmApp Where ID = N'"
                + rowid.ToString() + "'";
            // Copy rows with UpdateLog below 3 are re-inserted under dataid with new ids, Status
            // 1, UpdateLog 0 and IsCopy 0.
            strItemEnd =
                "Insert Into RC_ComPositionRm Select NewID() AS ID,N'" + dataid.ToString()
                +
                "' AS CApp_ID, Dept_ID ,Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, EnableDate, 1 AS Status, RequirementType, ComeFrom, ConfirmStatus, CreateDate, 0 AS UpdateLog, 0 As IsCopy From RC_ComPositionRm Where UpdateLog < 3 AND CApp_ID = N'"
                + rowid.ToString() + "'";
            UpdateDataTable(insertSql);
            UpdateDataTable(strItemEnd);

        }

        /// <summary>
        /// 人员调配-员工申请副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void RC_ComRmAppBreak(Guid dataid)
        {
            string strProgram, strItemEnd;
            // The header's Status is set to 3 and every child row's Status to 0. No rows are
            // deleted.
            strProgram = "Update RC_ComRmApp SET Status = 3 Where ID = N'" + dataid.ToString() + "'";
            strItemEnd = "Update RC_ComPositionRm SET Status = 0 WHERE CApp_ID = N'" + dataid.ToString() + "'";

            UpdateDataTable(strProgram);
            UpdateDataTable(strItemEnd);
        } 

        /// <summary>
        /// 部门需求申请
        /// </summary>
        public static Guid RC_DeptRequirementApplicationCopy(Guid rowid, Guid dataid)
        {
            string strData;
            Guid BCopyID = Guid.NewGuid();
            // Only one RC_DeptPositonRequirementUnit row is copied. App_ID is kept, so the copy
            // stays linked to the same application.
            if (rowid == Guid.Empty)
            {
                strData = "Insert Into RC_DeptPositonRequirementUnit Select N'" + BCopyID.ToString()
                    +
                    "' AS ID, App_ID, Dept_ID ,Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, EnableDate, Status, RequirementType, ConfirmStatus, CreateDate, 0 AS UpdateLog, 1 As IsCopy From RC_DeptPositonRequirementUnit Where ID = N'"
                    + dataid.ToString() + "'";

            }
            else
            {
                strData = "Insert Into RC_DeptPositonRequirementUnit Select N'" + BCopyID.ToString()
                    +
                    "' AS ID, App_ID, Dept_ID ,Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, EnableDate, Status, RequirementType, ConfirmStatus, CreateDate, UpdateLog, 1 As IsCopy From RC_DeptPositonRequirementUnit Where ID = N'"
                    + rowid.ToString() + "'";
            }

            UpdateDataTable(strData);
            return BCopyID;
        }
        public static void RC_DeptRequirementApplicationEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strPreunite, insertSql;
            //先删除主副本表中的数据
            strPreunite = "DELETE RC_DeptPositonRequirementUnit Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strPreunite);
            //插入主记录表和从纪录表，其中主记录表状态变为已审批，从纪录表中删除已删除的数据
            insertSql = "Insert Into RC_DeptPositonRequirementUnit Select N'" + dataid.ToString()
                +
                "' AS ID, App_ID, Dept_ID ,Position_ID, Position_Name, Reason, PositionDescription, NeedingPersonNumber, EnableDate, Status, RequirementType, 2 AS ConfirmStatus, CreateDate, 0 AS UpdateLog, 0 As IsCopy From RC_DeptPositonRequirementUnit Where UpdateLog < 3 AND ID = '"
                + rowid.ToString() + "'";

            UpdateDataTable(insertSql);
        }

        /// <summary>
        /// 部门需求申请副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void RC_DeptRequirementApplicationBreak(Guid dataid)
        {
            string strProgram;
            // Only ConfirmStatus is changed to 3, and Status is left as is.
            strProgram = "Update RC_DeptPositonRequirementUnit SET ConfirmStatus = 3 Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strProgram);
        } 

        /// <summary>
        /// 复制业务副本数据
        /// </summary>
        /// <param name="rowid">修改中的副本数据ID</param>
        /// <param name="dataid">业务主单的ID</param>
        /// <returns>新副本数据ID</returns>
        public static Guid RC_RecruitPlanCopy(Guid rowid, Guid dataid)
        {
            string strData, strItemCopy, strPreunite;
            Guid BCopyID = Guid.NewGuid();
            if (rowid == Guid.Empty)
            {
                // The plan header is copied with SubmitStatus written as 1 and IsCopy as 1, in
                // both branches.
                strItemCopy = "Insert Into RC_RecruitPlan Select N'" + BCopyID.ToString()
                    +
                    "' AS ID, CompanyCode, PlanName, RecruitTarget, RecruitType, Budget, CoverArea, ExecuteDeptID, ExecutePersonID, PlanStartDate, PlanEndDate, PassDate, 1 AS SubmitStatus, Remark, RealCost, RealStartTime, RealEndTime, SummaryMemo, UpMean, CreateDate, 1 AS IsCopy From RC_RecruitPlan Where ID = N'"
                    + dataid.ToString() + "'";

                // Activities are copied under BCopyID with new ids. Units cannot be copied in the
                // same statement, because they must point at those new activity ids.
                strData =
                    "Insert Into RC_RecruitActivity Select NewID() AS ID,N'" + BCopyID.ToString()
                    +
                    "' AS RecruitPlan_ID, RecruitActivityName, Place, StartDate, EndDate, ActivityStatus, RecruitTarget, Remark, CreateDate, 0 AS UpdateLog, 1 AS IsCopy From RC_RecruitActivity Where RecruitPlan_ID = N'"
                    + dataid.ToString() + "'";
                UpdateDataTable(strItemCopy);
                UpdateDataTable(strData);

                // Units are linked by pairing row i of the copied activities with row i of the
                // source activities. Both lookups must list the same activities in the same order,
                // and the source table needs at least as many rows.
                DataTable activityCopy = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivityCopy(BCopyID);
                DataTable activity = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivity(dataid);
                for (int i = 0; i < activityCopy.Rows.Count; i++)
                {
                    Guid unitCopyGet = (Guid)activityCopy.Rows[i]["ID"];
                    Guid unitGet = (Guid)activity.Rows[i]["ID"];
                    // The units of source activity i are inserted under copied activity i with new
                    // ids, UpdateLog 0 and IsCopy 1.
                    strPreunite =
                       "Insert Into RC_RecruitUnit Select NewID() AS ID, N'" + unitCopyGet.ToString()
                       +
                       "' AS RecruitActivity_ID, Dept_ID, Position_ID, WorkArea, RecuitTarget, UnitValidDate,PositionDescription, PositionDuty, AnnouceStatus, AnnouceDate, RecruitUnitType, NeedingNumber, CompanyCode, EnableStatus, CreateDate, 0 AS UpdateLog, 1 AS IsCopy From RC_RecruitUnit Where RecruitActivity_ID = N'"
                       + unitGet.ToString() + "'";

                    UpdateDataTable(strPreunite);
                }
            }
            else
            {
                strItemCopy = "Insert Into RC_RecruitPlan Select N'" + BCopyID.ToString()
                    +
                    "' AS ID, CompanyCode, PlanName, RecruitTarget, RecruitType, Budget, CoverArea, ExecuteDeptID, ExecutePersonID, PlanStartDate, PlanEndDate, PassDate, 1 AS SubmitStatus, Remark, RealCost, RealStartTime, RealEndTime, SummaryMemo, UpMean, CreateDate, 1 AS IsCopy From RC_RecruitPlan Where ID = N'"
                    + rowid.ToString() + "'";
                

                strData =
                    "Insert Into RC_RecruitActivity Select NewID() AS ID,N'" + BCopyID.ToString()
                    +
                    "' AS RecruitPlan_ID, RecruitActivityName, Place, StartDate, EndDate, ActivityStatus, RecruitTarget, Remark, CreateDate, UpdateLog, 1 AS IsCopy From RC_RecruitActivity Where RecruitPlan_ID = N'"
                    + rowid.ToString() + "'";
                UpdateDataTable(strItemCopy);
                UpdateDataTable(strData);

                DataTable activityCopy = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivityCopy(BCopyID);
                // Here the source is itself a copy, so both lookups use GetRecruitActivityCopy.
                // Unit UpdateLog is still reset to 0, while activity UpdateLog is kept.
                DataTable activity = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivityCopy(rowid);
                for (int i = 0; i < activityCopy.Rows.Count; i++)
                {
                    Guid unitCopyGet = (Guid)activityCopy.Rows[i]["ID"];
                    Guid unitGet = (Guid)activity.Rows[i]["ID"];
                    strPreunite =
                       "Insert Into RC_RecruitUnit Select NewID() AS ID, N'" + unitCopyGet.ToString()
                       +
                       "' AS RecruitActivity_ID, Dept_ID, Position_ID, WorkArea, RecuitTarget, UnitValidDate,PositionDescription, PositionDuty, AnnouceStatus, AnnouceDate, RecruitUnitType, NeedingNumber, CompanyCode, EnableStatus, CreateDate, 0 AS UpdateLog, 1 AS IsCopy From RC_RecruitUnit Where RecruitActivity_ID = N'"
                       + unitGet.ToString() + "'";
                    UpdateDataTable(strPreunite);
                }
            }
            return BCopyID;

        }
        /// <summary>
        /// 修改,把副本数据存回业务数据
        /// </summary>
        /// <param name="rowid">修改中的副本数据ID</param>
        /// <param name="dataid">业务主单的ID</param>
        public static void RC_RecruitPlanEnd(Guid rowid, Guid dataid)
        {
            if (rowid == Guid.Empty)
            {
                throw new Exception("请先执行业务副本复制，谢谢！");
            }
            string strData, strItemEnd, insertSql;
            //先删除主副本表中的数据
            DataTable activityCopy = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivity(dataid);
            DataTable UnitCopy;

            for (int i = 0; i < activityCopy.Rows.Count; i++)
            {
                Guid actCopyGet = (Guid)activityCopy.Rows[i]["ID"];
                UnitCopy = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit.GetRecruitUnit(actCopyGet);

                for (int j = 0; j < UnitCopy.Rows.Count; j++)
                {
                    Guid unitCopyGet = (Guid)UnitCopy.Rows[j]["ID"];

                    Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit unitTmp =
                        new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit(unitCopyGet);

                    unitTmp.Drop();
                }

                Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity actTmp =
                       new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity(actCopyGet);
                actTmp.Drop();

            }

            // After the children are gone, the original header is deleted and re-inserted from the
            // copy under dataid, with SubmitStatus 2 and IsCopy 0.
            strItemEnd = "Delete RC_RecruitPlan Where ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strItemEnd);

            //插入主记录表和从纪录表，其中主记录表状态变为已审批，从纪录表中删除已删除的数据
            insertSql = "Insert Into RC_RecruitPlan Select N'" + dataid.ToString()
                +
                "' AS ID,CompanyCode, PlanName, RecruitTarget, RecruitType, Budget, CoverArea, ExecuteDeptID, ExecutePersonID, PlanStartDate, PlanEndDate, PassDate, 2 AS SubmitStatus, Remark, RealCost, RealStartTime, RealEndTime, SummaryMemo, UpMean, CreateDate, 0 AS IsCopy From RC_RecruitPlan Where ID = N'"
                + rowid.ToString() + "'";

            UpdateDataTable(insertSql);
            // Each copy activity is re-inserted with a Guid made here rather than NewID(), so that
            // its units can be inserted under that same known id.
            DataTable RecAct = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivityCopy(rowid);
            for (int z = 0; z < RecAct.Rows.Count; z++)
            {
                Guid ID = (Guid)RecAct.Rows[z]["ID"];
                Guid newActID = Guid.NewGuid();
                // The activity is inserted only if its UpdateLog is below 3, and it gets UpdateLog
                // 0 and IsCopy 0.
                strData =
                    "Insert Into RC_RecruitActivity Select N'" + newActID.ToString() + "' AS ID,N'" + dataid.ToString()
                    +
                    "' AS RecruitPlan_ID, RecruitActivityName, Place, StartDate, EndDate, ActivityStatus, RecruitTarget, Remark, CreateDate, 0 AS UpdateLog, 0 AS IsCopy From RC_RecruitActivity Where UpdateLog < 3 AND ID = N'"
                    + ID.ToString() + "'";
                UpdateDataTable(strData);

                // The units of the copy activity are inserted under newActID with new ids, keeping
                // only those whose UpdateLog is below 3.
                UnitCopy = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit.GetRecruitUnitCopy(ID);
                DataTable RecAct1 = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivity(dataid);

                for (int j = 0; j < UnitCopy.Rows.Count; j++)
                {
                    Guid unitCopyGet = (Guid)UnitCopy.Rows[j]["ID"];
                    strItemEnd =
                             "Insert Into RC_RecruitUnit Select NewID() AS ID, N'" + newActID.ToString()
                             +
                             "' AS RecruitActivity_ID, Dept_ID, Position_ID, WorkArea, RecuitTarget, UnitValidDate, PositionDescription, PositionDuty, AnnouceStatus, AnnouceDate, RecruitUnitType, NeedingNumber, CompanyCode, EnableStatus, CreateDate, 0 AS UpdateLog, 0 AS IsCopy From RC_RecruitUnit Where UpdateLog < 3 AND ID = N'"
                             + unitCopyGet.ToString() + "'";

                    UpdateDataTable(strItemEnd);
                }
            }

        }

        /// <summary>
        /// 副本还原
        /// </summary>
        /// <param name="dataid">需要还原的副本数据ID</param>
        public static void RC_RecruitPlanBreak(Guid dataid)
        {
            string strParent;
            // The plan's SubmitStatus is set to 3 and all its activities' ActivityStatus to 0, as
            // two statements.
            strParent = "Update RC_RecruitPlan SET SubmitStatus = 3 Where ID = N'" + dataid.ToString() + "'";
            string strItemUpADirty;
            strItemUpADirty = "Update RC_RecruitActivity SET ActivityStatus = 0 WHERE RecruitPlan_ID = N'" + dataid.ToString() + "'";
            UpdateDataTable(strParent);
            UpdateDataTable(strItemUpADirty);

            // Each unit under each activity of dataid then gets EnableStatus 0 through the facade
            // setter, which is one write per unit.
            DataTable table = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitActivity.GetRecruitActivity(dataid);
            DataTable unit;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                Guid activityID = (Guid)table.Rows[i]["ID"];
                unit = Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit.GetRecruitUnit(activityID);
                for (int j = 0; j < unit.Rows.Count; j++)
                {
                    Guid unitID = (Guid)unit.Rows[j]["ID"];
                    Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit recu = new Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem.RecruitUnit(unitID);
                    recu.EnableStatus = 0;
                }
            
            }
        } 
        #endregion
        #endregion
    }
}
