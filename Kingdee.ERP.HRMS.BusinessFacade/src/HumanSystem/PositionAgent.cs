/*
 * Wraps one row of HRMS_PositionAgent, which names an employee as agent for a position over a date
 * range, and offers static helpers to check, create, list and purge such rows. An instance built
 * from an ID fills RowCache through Load on its first getter call. An instance built from a row,
 * as GetAgents supplies, never needs Load. The date setters and CancleAgent write straight to the
 * table by ID and leave RowCache untouched, so getters read afterwards still show the cached
 * values.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using System.Data.SqlClient;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// 岗位代理类
	/// </summary>
	public class PositionAgent
	{
		#region  Map to Database	
		
		/// <summary>
		/// Holds the ID, Name, Agentor, BeginTime and EndTime columns, with Name and Agentor being
		/// joined display names rather than IDs; it is null until Load or the row constructor sets
		/// it.
		/// </summary>
		protected DataRow RowCache;
		private Guid m_id;

		
		public Guid ID
		{
			get
            {
				return m_id; 
            }
			set
			{
				m_id = value;
			}
		}

		// 代理的岗位
		public string PositionName
		{
			get
			{
				// The first getter to run loads the row once and later getters reuse it; Load
				// throws if no record has this ID.
				if (RowCache == null)
                {
					this.Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Name"]) ;
			}
			set
			{
				throw new Exception("To do!");						
			}
		}
	
		// 代理人
		public string Agentor
		{
			get
			{
				if (RowCache == null)
                {
					this.Load(m_id);
				}
				return DbUtils.GetStringValue(RowCache["Agentor"]) ;
			}
			set
			{
				throw new Exception("To do!");						
			}
		}
		
		// 始日
		public DateTime BeginTime
		{
			get
			{
				if (RowCache == null)
                {
					this.Load(m_id);
				}
				// Only the date part is returned, whereas EndTime returns the stored value as is.
				return DbUtils.GetDateTimeValue(RowCache["BeginTime"]).Date;
			}
			set
			{
				// The value goes to the unnamed positional ? parameter with its time part cut off;
				// the cached row is not refreshed.
				string Sql = "Update HRMS_PositionAgent Set BeginTime=? Where ID='"+m_id.ToString()+"'";
				System.Data.IDbDataParameter[] myParam = new System.Data.IDbDataParameter[] {
				DbUtils.MakeDateTimeInParam("",value.Date)} ;
				DbUtils.RunCommand(Sql, myParam);
			}
		}

		//终日
		public DateTime EndTime
		{
			get
			{
				if (RowCache == null)
                {
					this.Load(m_id);
				}
				return DbUtils.GetDateTimeValue(RowCache["EndTime"]);			
			}
			set
			{
				string Sql = "Update HRMS_PositionAgent Set EndTime=? Where ID='"+m_id.ToString()+"'";
				System.Data.IDbDataParameter[] myParam = new System.Data.IDbDataParameter[] {
				DbUtils.MakeDateTimeInParam("",value.Date)} ;
				DbUtils.RunCommand(Sql, myParam);	
			}
		}
		#endregion

		#region Contructor
		
		/// <summary>
		/// Constructor with one parameter
		/// </summary>
		/// <param name="ID">PositionAgent ID</param>
		public PositionAgent(Guid ID)
		{
			this.m_id = ID;
		}

		/// <summary>
		/// The row must already have the columns of Load's select; its ID column sets m_id.
		/// </summary>
		public PositionAgent(DataRow row)
		{
			if(row == null)
			{
				throw new ArgumentNullException();
			}
			this.RowCache = row;
			this.m_id = DbUtils.GetGuidValue(RowCache["ID"]);	
		}
		#endregion

		#region Member Methods
		protected void Load(Guid ID)
		{
			DataTable DataTable;
			// Left outer joins keep the agent row even when its position or employee row is
			// missing, leaving Name or Agentor null.
			string Sql = "Select A.ID,B.Name,C.Name As Agentor,BeginTime,EndTime "+
						 "From HRMS_PositionAgent A  "+
						 "Left Outer Join Org_Position B On A.PositionID=B.ID  "+
						 "Left Outer Join HM_Employees C On A.Agentor=C.EM_ID "+
						 " Where A.ID='"+ID.ToString()+"'";
			DbUtils.RunSelectCommand(Sql,out DataTable);

			// A missing record raises an exception with a localized message holding the ID, so
			// RowCache is never left null after Load.
			if (DataTable.Rows.Count == 0)
            {
				throw new Exception(HRResource.GetResource("当前ID：","009004026752")+ID.ToString()+HRResource.GetResource("在表HRMS_PositionAgent中已不存在","009004027359"));
			}
			this.RowCache = DataTable.Rows[0];			
		}

		public void CancleAgent()
		{
			// After this delete, any getter that still has to call Load will throw.
			string Sql = "Delete HRMS_PositionAgent Where ID='"+m_id.ToString()+"'";
			DbUtils.RunCommand(Sql);			
		}
		#endregion

		#region Static Method

		/// <summary>
		/// 判断当前岗位是否可以设定代理
		/// </summary>
		/// <param name="pID ">岗位ID</param>
		/// <returns></returns>
		public static bool ValidatePosition(Guid pID)
		{
			// 岗位在职人员不能多于一人
			string Sql = @"Select Count(*) From ORG_Position_Employee ope
                        join hm_employees  hm on ope.emid=hm.EM_ID
					  Where ope.PositionID='"+pID.ToString()+"' and hm.status=1";
			// Counts holders with status 1; for example two such holders give 2 > 1 and the
			// position is rejected, while zero or one passes on.
			if(DbUtils.GetInt32Value(DbUtils.RunScalarCommand(Sql),0) > 1)
				return false;

			// 岗位尚未设定代理
			Sql = @"Select Count(*) From HRMS_PositionAgent
					  Where PositionID='"+pID.ToString()+"'";

			// Any existing agent record on the position, whoever the agent is, also rejects it.
			if(DbUtils.GetInt32Value(DbUtils.RunScalarCommand(Sql),0) > 0)
				return false;

			return true;
		}

		/// <summary>
		/// 设定代理
		/// </summary>
		/// <param name="pID">岗位ID</param>
		/// <param name="empID">代理人ID</param>
		/// <param name="beginTime">代理开始时间</param>
		/// <param name="endTime">代理结束时间</param>
		public static Guid SetAgent(Guid pID,Guid empID,DateTime beginTime,DateTime endTime)
		{
			// 检查是否已存在
			string Sql = "Select ID From HRMS_PositionAgent Where PositionID='"+pID.ToString()+"' And Agentor='"+empID.ToString()+"'";
			// The lookup is by position and agent pair, so repeating the same pair returns the
			// existing ID with its dates unchanged, while a different agent on that position gets
			// a new record.
			object Object = DbUtils.RunScalarCommand(Sql);
			if (Object == null)
			{
				Guid recordId = Guid.NewGuid();
				Sql = @"Insert Into HRMS_PositionAgent(ID,PositionID,Agentor,BeginTime,EndTime) 
					  Values('"+recordId.ToString()+"','"+pID.ToString()+"','"+empID.ToString()+"',?,?)";
				// Begin and end bind in order to the two ? markers, and unlike the property
				// setters they keep their time part.
				System.Data.IDbDataParameter[] myParam = new System.Data.IDbDataParameter[] {
				DbUtils.MakeDateTimeInParam("",beginTime),
				DbUtils.MakeDateTimeInParam("",endTime)} ;
				
				DbUtils.RunCommand(Sql, myParam);
				return recordId;
			}
			else
			{
				return DbUtils.GetGuidValue(Object);				
			}
		}

		/// <summary>
		/// 根据指定的员工ID，获取其代理的所有岗位信息
		/// </summary>
		/// <param name="empID">员工ID</param>
		/// <returns>返回其代理岗位信息集合</returns>
		public static System.Collections.ArrayList GetAgents(Guid empID)
		{
			ArrayList arrAgents = new ArrayList();

			string Sql;
			DataTable DataTable;
			// For each row from Position.GetSelfPositions whose FTypeFlag is not 3, gathers every
			// agent record on that position.
			DataTable dtPositions = Position.GetSelfPositions(empID);
			foreach(DataRow dr in dtPositions.Rows)
			{
				// The cast needs FTypeFlag to be a non-null int column, or it throws
				// InvalidCastException.
				if((int)dr["FTypeFlag"]!=3) 
				{
					// 根据当前岗位获得代理人
					Sql = "Select A.ID,B.Name,C.Name As Agentor,BeginTime,EndTime "+
						 "From HRMS_PositionAgent A  "+
						 "Left Outer Join Org_Position B On A.PositionID=B.ID  "+
						 "Left Outer Join HM_Employees C On A.Agentor=C.EM_ID  "+
						 "Where A.PositionID='"+dr["ID"].ToString()+"'";
					DbUtils.RunSelectCommand(Sql,out DataTable);

					if (DataTable.Rows.Count > 0)
					{
						foreach(DataRow drArg in DataTable.Rows)
						{						
							// The row constructor caches each row, so the returned agents answer
							// their getters without another query.
							arrAgents.Add(new PositionAgent(drArg));
						}
					}
				}
			}
			return arrAgents;
		}

		/// <summary>
		/// 更新员工代理记录
		/// </summary>
		/// <param name="empID">员工ID</param>
		protected static void UpdateAgent(Guid empID)
		{
			// 删除代理时间过期的代理记录
			string Sql;
			// Removes this employee's agent records whose EndTime is before today's date, so a
			// record ending today stays.
			Sql = "Delete HRMS_PositionAgent Where Agentor='"+empID.ToString()+"' And EndTime<?";
			System.Data.IDbDataParameter[] myParam = new System.Data.IDbDataParameter[] {
			DbUtils.MakeDateTimeInParam("",DateTime.Now.Date)} ;
			DbUtils.RunCommand(Sql, myParam);
		}    
		#endregion
	}
}
