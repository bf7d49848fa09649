/*
 * Represents a questionnaire by its ID alone, with no cached state. Each property creates a new
 * EmpQuestionnaireDBInfo or EmpQuestionnaireDBUpdate and reads or writes the store on every
 * access. Instances come only from GetEmpQuestionnaire, which rejects Guid.Empty but does not
 * check that the record exists. Static helpers create a questionnaire, build collections from a
 * SQL query and check whether a paper is in use.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	/// <summary>
	/// 问卷对象
	/// </summary>
	public class EmpQuestionnaire
	{
		private Guid m_id;
		/// <summary>
		/// Private, so GetEmpQuestionnaire is the only path that creates an instance.
		/// </summary>
		private EmpQuestionnaire(Guid id)
		{
			m_id=id;
		}
		/// <summary>
		/// 问卷的ID
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_id;
			}
		}
		/// <summary>
		/// 问卷使用的问卷题目
		/// </summary>
		public Paper Paper
		{
			get
			{
				// Reading Paper twice queries the store twice and may return two distinct Paper
				// objects.
				EmpQuestionnaireDBInfo shellDB=new EmpQuestionnaireDBInfo();
				return Paper.GetPaper(shellDB.GetPaperID(m_id));
			}
		}
		/// <summary>
		/// 参与问卷员工表(user表项)
		/// </summary>
		public DataTable EmpList
		{
			get
			{
				EmpQuestionnaireDBInfo shellDB=new EmpQuestionnaireDBInfo();
				
				return shellDB.GetEmpList(m_id);
			}
		}
		/// <summary>
		/// 问卷名称
		/// </summary>
		public string QName
		{
			get
			{
				EmpQuestionnaireDBInfo shellDB=new EmpQuestionnaireDBInfo();
				return shellDB.GetQName(m_id);
			}
		}
		/// <summary>
		/// 问卷开始时间,问卷开始后不可修改
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				EmpQuestionnaireDBInfo shellDB=new EmpQuestionnaireDBInfo();
				return shellDB.GetStartTime(m_id);
			}
			set
			{
				// The new value is written at once; this setter does not itself check whether the
				// questionnaire has started.
				EmpQuestionnaireDBUpdate shellDB=new EmpQuestionnaireDBUpdate();
				shellDB.SetStartTime(m_id,value);
			}
		}
		/// <summary>
		/// 问卷终止时间,问卷开始后不可修改
		/// </summary>
		public DateTime EndTime
		{
			get
			{
				EmpQuestionnaireDBInfo shellDB=new EmpQuestionnaireDBInfo();
				return shellDB.GetEndTime(m_id);
			}
			set
			{
				EmpQuestionnaireDBUpdate shellDB=new EmpQuestionnaireDBUpdate();
				shellDB.SetEndTime(m_id,value);
			}
		}
		/// <summary>
		/// 如果当前问卷中存在指定人员,则返回该人员,否则返回空
		/// </summary>
		/// <param name="empid">人员ID</param>
		/// <returns></returns>
		public EmpMember ExistEmp(Guid empid)
		{
			EmpQuestionnaireDBInfo shellDB=new EmpQuestionnaireDBInfo();
			Guid emid=shellDB.GetExistEmp(m_id,empid);

			// An empty Guid from the lookup means the employee is not in this questionnaire, so
			// null is returned.
			if (emid==Guid.Empty) return null;
			else
			{
				return EmpMember.GetEmpMember(emid);
			}
		}
		/// <summary>
		/// 获得指定问卷对象
		/// </summary>
		/// <param name="id">问卷ID</param>
		/// <returns></returns>
		public static EmpQuestionnaire GetEmpQuestionnaire(Guid id)
		{
			// Only the empty Guid is rejected; any other ID yields an object even if no record
			// exists.
			if (id==Guid.Empty) return null;
			else 
				return new EmpQuestionnaire(id);
		}
		/// <summary>
		/// 创建问卷
		/// </summary>
		/// <param name="paperid">问卷使用的问卷题目; </param>
		/// <param name="qname">问卷名称; </param>
		/// <param name="starttime">问卷有效起始时间;</param>
		public static Guid AddEmpQuestionnaire(Guid paperid,string qname,DateTime starttime)
		{
			EmpQuestionnaireDBUpdate shellDB=new EmpQuestionnaireDBUpdate();
			// Returns the Guid produced by the data layer's AddEmpQuestionnaire.
			return shellDB.AddEmpQuestionnaire(paperid,qname,starttime);
		}
		/// <summary>
		/// 获取 问卷对象的集合
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public static EmpQuestionnaireCollection GetEmpQuestionnaireList(string sql)
		{
			// The SQL text is run as given and the resulting table is wrapped in a collection.
			return new EmpQuestionnaireCollection(ActivityBase.GetDataTable(sql));
		}
		/// <summary>
		/// 返回模版是否已经被使用
		/// </summary>
		/// <param name="PaperID"></param>
		/// <returns></returns>
		public static bool HasUsed_Paper(System.Guid PaperID)
		{
			EmpQuestionnaireDBInfo info=new EmpQuestionnaireDBInfo();
			// Delegates to the info layer, which decides whether any questionnaire uses the paper.
			return info.HasUsed_Paper(PaperID);
		}
	}
}
