/*
 * Wraps one row of REC_TRM_PhaseActivity and reads each property straight from that row on every
 * access, so values change only if the row does. Static methods load a single activity by ID or
 * all activities of a position phase, and insert, update or delete rows; SubmitActivity updates
 * the row behind the current instance. The SQL uses positional "?" markers, so the parameters must
 * be passed in the same order as the markers.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class PhaseActivity
	{
		#region Fields

		/// <summary>
		/// The row the instance reads from; it is set once in the constructor and never refreshed
		/// from the database.
		/// </summary>
		private DataRow _rowCache;

		#endregion

		#region Public Properties

		public Guid Id
		{
			get{return DbUtils.GetGuidValue(_rowCache["ID"]);}
		}

		public Guid PositionPhaseID
		{
			get{return DbUtils.GetGuidValue(_rowCache["PositionPhaseID"]);}
		}

		public int PhaseTypeID
		{
			get{return DbUtils.GetInt32Value(_rowCache["PhaseTypeID"],-1);}
		}

		public PhaseActiviyStatus Status
		{
			get{return (PhaseActiviyStatus)DbUtils.GetInt32Value(_rowCache["Status"],-1);}
		}

		public string Description
		{
			get{return DbUtils.GetStringValue(_rowCache["Description"]);}
		}

		public DateTime EndDate
		{
			get{return DbUtils.GetDateTimeValue(_rowCache["EndDate"]);}
		}

		public bool IsPub
		{
			get{return DbUtils.GetBooleanValue(_rowCache["IsPub"]);}
		}

		public Guid ActorID
		{
			get{return DbUtils.GetGuidValue(_rowCache["ActorID"]);}
		}

		public string ActorName
		{
			get{return DbUtils.GetStringValue(_rowCache["ActorName"]);}
		}

		public string ActorPosition
		{
			get{return DbUtils.GetStringValue(_rowCache["ActorPosition"]);}
		}

		public string ActorOrgFullName
		{
			get{return DbUtils.GetStringValue(_rowCache["ActorOrgFullName"]);}
		}

		public DateTime HappenDate
		{
			get{return DbUtils.GetDateTimeValue(_rowCache["HappenDate"]);}
		}

		public Guid RecorderID
		{
			get{return DbUtils.GetGuidValue(_rowCache["RecorderID"]);}
		}

		public string RecorderName
		{
			get{return DbUtils.GetStringValue(_rowCache["RecorderName"]);}
		}

		public string Remark
		{
			get{return DbUtils.GetStringValue(_rowCache["Remark"]);}
		}

		public int ConclusionID
		{
			get{return DbUtils.GetInt32Value(_rowCache["ConclusionID"],-1);}
		}

		#endregion

		#region Construction

		/// <summary>
		/// A null row is rejected here rather than on the first property read.
		/// </summary>
		public PhaseActivity(DataRow dataRow)
		{
			if(dataRow == null)
				throw new ArgumentNullException();
			
			this._rowCache = dataRow;
		}

		#endregion

		#region Public Method

		/// <summary>
		/// Returns null when no row has this ID; otherwise wraps the first row returned.
		/// </summary>
		public static PhaseActivity GetPhaseActivity(Guid id)
		{
			DataTable dataTable = GetPhaseActivityDB(id);
			
			if(dataTable.Rows.Count > 0)
				return new PhaseActivity(dataTable.Rows[0]);
			return null;
		}

		/// <summary>
		/// Writes status, recorder, date, remark and conclusion for this instance's ID. The cached
		/// row is not changed, so properties such as Status still show the old values until the
		/// activity is loaded again.
		/// </summary>
		public void SubmitActivity(PhaseActiviyStatus status,Guid recorderID,string recorderName,DateTime happenDate,string remark,int conclusionID)
		{
			string strSql = @"Update REC_TRM_PhaseActivity 
							Set Status = ?,RecorderID = ?, RecorderName = ?, HappenDate = ?,
								Remark = ?, ConclusionID = ? Where ID = ? ";

			DbUtils.RunCommand(
				strSql,
				DbUtils.MakeInt32InParam("",(int)status),
				DbUtils.MakeGuidInParam("",recorderID),
				DbUtils.MakeNVarCharInParam("",recorderName,50),
				DbUtils.MakeDateTimeInParam("",happenDate),
				DbUtils.MakeTextInParam("",remark),
				DbUtils.MakeInt32InParam("",conclusionID),
				DbUtils.MakeGuidInParam("",this.Id)
			);
		}

		/// <summary>
		/// Values follow the order of the thirteen listed columns; Description, EndDate and IsPub
		/// are not set by this insert. ActorOrgFullName is passed with a length of 800, the other
		/// names with 50.
		/// </summary>
		public static void CreateActivity(Guid id,Guid positionPhaseID,PhaseType phaseType,PhaseActiviyStatus status,Guid actorId,
			string actorName,string actorPosition,string actorOrgFullName,
			Guid recorderID,string recorderName,DateTime happenDate,string remark,int conclusionID)
		{
			string strSql = @"Insert REC_TRM_PhaseActivity (
						ID,PositionPhaseID,PhaseTypeID,Status,ActorID,ActorName,ActorPosition,ActorOrgFullName,
						RecorderID,RecorderName,HappenDate,Remark,ConclusionID)
						Values(?,?,?,?,?,?,?,?,?,?,?,?,?)";

			DbUtils.RunCommand(strSql,
				DbUtils.MakeGuidInParam("",id),
				DbUtils.MakeGuidInParam("",positionPhaseID),
				DbUtils.MakeInt32InParam("",phaseType.Id),
				DbUtils.MakeInt32InParam("",(int)status),
				DbUtils.MakeGuidInParam("",actorId),
				DbUtils.MakeNVarCharInParam("",actorName,50),
				DbUtils.MakeNVarCharInParam("",actorPosition,50),
				DbUtils.MakeNVarCharInParam("",actorOrgFullName,800),
				DbUtils.MakeGuidInParam("",recorderID),
				DbUtils.MakeNVarCharInParam("",recorderName,50),
				DbUtils.MakeDateTimeInParam("",happenDate),
				DbUtils.MakeTextInParam("",remark),
				DbUtils.MakeInt32InParam("",conclusionID));
		}

		/// <summary>
		/// Changes only the date, remark and conclusion; status and recorder columns keep their
		/// values.
		/// </summary>
		public static void UpdateActivity(Guid id,DateTime happenDate,string remark,int conclusionID)
		{
			string strSql = @"Update REC_TRM_PhaseActivity 
						Set HappenDate = ?,Remark = ?,ConclusionID = ?
						Where ID = ?";

			DbUtils.RunCommand(strSql,
				DbUtils.MakeDateTimeInParam("",happenDate),
				DbUtils.MakeTextInParam("",remark),
				DbUtils.MakeInt32InParam("",conclusionID),
				DbUtils.MakeGuidInParam("",id));
		}

		public static void Drop(Guid id)
		{
			string strSql = "Delete REC_TRM_PhaseActivity Where ID = ?";

			DbUtils.RunCommand(strSql,
				DbUtils.MakeGuidInParam("",id));
		}

		/// <summary>
		/// Returns the phase's activities ordered by phase type and then happen date, one wrapper
		/// per row; an empty result gives an empty list.
		/// </summary>
		public static ArrayList GetList(PositionPhase positionPhase)
		{
			DataTable dataTable;
			ArrayList resultValue = new ArrayList();

			string strSql = @"Select * From REC_TRM_PhaseActivity 
							Where PositionPhaseID = ? Order by PhaseTypeID,HappenDate";

			DbUtils.RunSelectCommand(
				strSql,
				out dataTable,
				DbUtils.MakeGuidInParam("PositionPhaseID",positionPhase.Id));

			for(int i=0;i<dataTable.Rows.Count;i++)
			{
				resultValue.Add(new PhaseActivity(dataTable.Rows[i]));
			}

			return resultValue;
		}

		#endregion

		#region Private & Internal Method

		/// <summary>
		/// The ID is written into the SQL as its hyphenated text inside quotes, not passed as a
		/// parameter.
		/// </summary>
		private static DataTable GetPhaseActivityDB(Guid id)
		{
			DataTable resultTable;
			string strSql = @"Select * From REC_TRM_PhaseActivity 
							Where ID='" + id.ToString() + "'";
            
			DbUtils.RunSelectCommand(strSql,out resultTable);
			
			return resultTable;
		}
		
		#endregion
	}
}
