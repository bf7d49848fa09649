/*
 * A recruiting instrument is represented by a handle that holds only its Guid and reads or writes
 * each field through the recruit data-access classes. Every getter builds a new
 * RecruitInstrumentDBInfo and reads one field for that id. Every setter builds a
 * RecruitInstrumentDBUpdate and writes the value at once. Nothing is cached, so two reads of one
 * property can return different values if the record changes in between. The static members create
 * a record or list all of them, and Drop deletes this handle's record.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.RecruitSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
	public class RecruitInstrument
	{
		private System.Guid m_id = new System.Guid();
		/// <summary>
		/// The id is not checked against the store here, so a handle can be made for an id with no
		/// record.
		/// </summary>
		public RecruitInstrument(System.Guid ID)
		{
			m_id = ID;
		}

		public System.Guid ID
		{
			get{ return this.m_id; }
		}

		public string InstrumentName
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetInstrumentName(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetInstrumentName(this.m_id, value);
			}
		}

		public string UsingAt
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetUsingAt(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetUsingAt(this.m_id, value);
			}
		}

		public string Province
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetProvince(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetProvince(this.m_id, value);
			}
		}

		public string City
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetCity(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetCity(this.m_id, value);
			}
		}

		/// <summary>
		/// Contact is stored and read as the data layer's ContactMethod field.
		/// </summary>
		public string Contact
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetContactMethod(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetContactMethod(this.m_id, value);
			}
		}

		public string BaseInfo
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetBaseInfo(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetBaseInfo(this.m_id, value);
			}
		}


		public string Remark
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetRemark(this.m_id);
			}
			set
			{
				RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
				record.SetRemark(this.m_id, value);
			}
		}

		/// <summary>
		/// CompanyCode has no setter, so its value can only be supplied when the record is made
		/// through Create.
		/// </summary>
		public string CompanyCode
		{
			get
			{
				RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();
				return record.GetCompanyCode(this.m_id);
			}
		}

		/// <summary>
		/// The data layer generates the returned id; pass it to the constructor to get a handle for
		/// the new record.
		/// </summary>
		public static System.Guid Create(string InstrumentName, 
										 string UsingAt, 
										 string Province, 
										 string City, 
										 string ContactMethod, 
										 string BaseInfo, 
										 string Remark,
										 string CompanyCode)
		{
			RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
			Guid instrumentId =record.Create(InstrumentName, 
									 UsingAt, 
									 Province, 
									 City, 
									 ContactMethod, 
									 BaseInfo, 
									 Remark,
									 CompanyCode);

			return instrumentId;
		}

		/// <summary>
		/// The collection wraps whatever RecruitInstrumentDBInfo.GetInstruments returns, and no
		/// filtering is applied here.
		/// </summary>
		public static RecruitInstrumentCollection GetInstruments()
		{
			RecruitInstrumentDBInfo record = new RecruitInstrumentDBInfo();			
			RecruitInstrumentCollection cols = new RecruitInstrumentCollection(record.GetInstruments());
			return cols;
		}

		/// <summary>
		/// The handle keeps its id after Drop, so later property calls still target the deleted
		/// record's id.
		/// </summary>
		public void Drop()
		{
			RecruitInstrumentDBUpdate record = new RecruitInstrumentDBUpdate();
			record.Drop(this.m_id);
		}

	}
}
