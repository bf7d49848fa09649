/*
 * Presents one check record by ID. Every property creates a new CheckDBInfo and queries it on each
 * read, so nothing is cached and repeated reads hit the data layer again. Applicant and
 * Organization both go through AppObject, so reading both loads the employee twice. GetCheck
 * returns null for an empty GUID, and GetSqlChecks wraps the rows of a caller-supplied query in a
 * CheckCollection.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class Check
	{
		private Guid m_id;
		/// <summary>
		/// Private, so instances come only from GetCheck.
		/// </summary>
		private Check(Guid id)
		{
			m_id = id;
		}

		public Guid ID
		{
			get
			{
				return m_id;
			}
		}

		public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee AppObject
		{
			get
			{		
				CheckDBInfo db = new CheckDBInfo();
				return HumanSystem.Employee.GetEmployee(db.GetApplicantID(m_id));
			}
		}

		public string Applicant
		{
			get
			{
				return this.AppObject.Name;
			}
		}

		public string Organization
		{
			get
			{
				BusinessFacade.HumanSystem.Employee employee = this.AppObject;
				// Example: company A and department B give "A/B". With no company the result
				// starts with "/", and with neither it is an empty string.
				string org = "";
				BusinessFacade.HumanSystem.Company company = employee.Company;
				if(company != null)
				{
                    org = company.Name;
				}
                BusinessFacade.HumanSystem.Department dept = employee.Department;
				if(dept != null)
				{

					org += "/" + dept.Name;
				}
				return org;
			}
		}
		public Guid ProcInstId
		{
			get
			{		
				CheckDBInfo db = new CheckDBInfo();
				return db.GetProcInstId(m_id);
			}
		}

		public string AppTime
		{
			get
			{		
				CheckDBInfo db = new CheckDBInfo();
				DateTime date = db.GetAppTime(m_id);
				// Keeps only the date part, formatted as four-digit year, two-digit month and
				// two-digit day, each followed by its Chinese marker.
				return date.Date.ToString("yyyy年MM月dd日");
			}
		}
		public string Location
		{
			get
			{		
				CheckDBInfo db = new CheckDBInfo();
				return db.GetLocation(m_id);
			}
		}

		public string Status
		{
			get
			{
				// Any status value outside -1 to 2 keeps this "---" placeholder.
				string status = "---";
				CheckDBInfo db = new CheckDBInfo();
				int statusCount = db.GetStatus(m_id);
				switch (statusCount)
				{
					case -1:
						status = "未通过";
						break;
					case 0:
						status = "未处理";
						break;
					case 1:
						status = "进行中";
						break;
					case 2:
						status = "已完成";
						break;
				}
				return status;
			}
		}

		public CheckDetailCollection CheckDetails
		{
			get
			{
				CheckDBInfo db = new CheckDBInfo();
				return new CheckDetailCollection(db.GetDetails(m_id));
			}

		}

		public static Check GetCheck(Guid id)
		{
			// An empty GUID yields null. Any other ID is accepted without checking that a record
			// exists.
			if(id == System.Guid.Empty)
			{
				return null;
			}
			return new Check(id);
		}
		
		public static CheckCollection GetSqlChecks(string sql)
		{
			ActivityBaseDBInfo db = new ActivityBaseDBInfo();
			return new CheckCollection(db.GetDtItems(sql));
		}
	}
}
