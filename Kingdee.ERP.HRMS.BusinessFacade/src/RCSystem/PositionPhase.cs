/*
 * Wraps one row of REC_TRM_PositionPhase and converts a column through DbUtils on each property
 * read, so values follow the cached DataRow rather than stored fields. Static helpers fetch rows
 * by ID or by applicant using a ? parameter, and hand drops and status updates to
 * PositionPhaseDBUpdate.
 */
using System;
using System.Data;
using System.Collections;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.DataAccess.RCSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	
	public class PositionPhase
	{
		private DataRow _rowCache;

		public PositionPhase(DataRow dataRow)
		{
			if (dataRow == null) 
			{
				throw new ArgumentNullException();
			}
			_rowCache = dataRow;
		}

		public Guid Id
		{
			get {return DbUtils.GetGuidValue(_rowCache["ID"]);}
		}

		public Guid ApplicantID
		{
			get {return DbUtils.GetGuidValue(_rowCache["ApplicantID"]);}
		}

		public DateTime ApplyDate
		{
			get {return DbUtils.GetDateTimeValue(_rowCache["ApplyDate"]);}
		}

		public Guid PositionID
		{
			get {return DbUtils.GetGuidValue(_rowCache["PositionID"]);}
		}

		public int PhaseTypeID
		{
			get {return DbUtils.GetInt32Value(_rowCache["PhaseTypeID"]);}
		}

		/// <summary>
		/// Returns null when no row has this ID, so callers must check the result; if several rows
		/// match, only the first is used.
		/// </summary>
		public static PositionPhase GetPositionPhase(Guid id)
		{
			DataTable table = GetPositionPhaseDB(id);
			if  (table.Rows.Count > 0) 
			{
				return new PositionPhase(table.Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The applicant's ID is read, so applicant must not be null; an applicant with no rows
		/// gives an empty list.
		/// </summary>
		public static ArrayList GetList(Applicant applicant)
		{
			string SQLCmd = "Select * From REC_TRM_PositionPhase Where ApplicantID = ?";
			DataTable dataTable;
			ArrayList list = new ArrayList();
			DbUtils.RunSelectCommand(SQLCmd,out dataTable,DbUtils.MakeGuidInParam("",applicant.ID));
			for (int i=0;i<dataTable.Rows.Count;i++)
			{
				list.Add(new PositionPhase(dataTable.Rows[i]));
			}
			return list;
		}

		public static void Drop(Guid id)
		{
			PositionPhaseDBUpdate a = new PositionPhaseDBUpdate();
			a.Drop(id);
		}

		public static DateTime UpdateStatus(Guid id)
		{
			PositionPhaseDBUpdate a = new PositionPhaseDBUpdate();
			return a.UpdateStatus(id);
		}


		#region private member

		private static DataTable GetPositionPhaseDB(Guid id)
		{
			string strSQLCmd = @"Select * From REC_TRM_PositionPhase 
							Where ID=?";

			DataTable dataTable;
			DbUtils.RunSelectCommand(strSQLCmd,out dataTable,DbUtils.MakeGuidInParam("",id));
			return dataTable; 
		}
		#endregion
	}
}
