/*
 * Wraps one training-attendee record that is identified only by its id. Each property creates its
 * own AttendeeDBInfo or AttendeeDBUpdate and reads or writes the store on every access, so nothing
 * is cached, and two reads can differ if the data changes in between. Callers get instances from
 * the static GetAttendee overloads, which return null instead of an object for an empty id. The
 * remaining static methods add, delete or list attendees by plan, employee, id or code.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.DataAccess.TrainingSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem
{
	public class Attendee
	{
		/// <summary>
		/// This is the only state the object holds, and every read and write is keyed on it.
		/// </summary>
		private Guid m_id;

		/// <summary>
		/// Being private, this constructor is reached only through the GetAttendee factories.
		/// </summary>
		private Attendee(Guid id)
		{
			this.m_id = id;
		}

		public Guid ID
		{
			get
			{
				return this.m_id;
			}
		}

		public Employee Employee
		{
			get
			{
                // A new Employee is built on each access from the employee id that is looked up
                // for this attendee.
                AttendeeDBInfo attendee = new AttendeeDBInfo();
				return new Employee(attendee.GetEmpID(m_id));
			}
		}

		public string Position
		{
			get
			{
				// Position reads Employee twice, and each read repeats the lookup and builds a
				// separate Employee object.
				if(this.Employee.PrimaryPosition == null)
				{
					return "";
				}
				return this.Employee.PrimaryPosition.Name;
			}
		}

		public string Name
		{
			get
			{
				return this.Employee.Name;
			}
		}

		public TrainingPlanActivity TrainingPlanActivity
		{
			get
			{
                AttendeeDBInfo attendee = new AttendeeDBInfo();
				// Looks up the activity from the project stored for this attendee, again on every
				// access.
				return TrainingPlanActivity.GetTrainingPlanActivity(attendee.GetProject(m_id)); 
			}
		}

		public string Note
		{
			get
			{
                AttendeeDBInfo attendee = new AttendeeDBInfo();
				return attendee.GetNote( m_id );
			}
			set
			{
                AttendeeDBUpdate update = new AttendeeDBUpdate();
				update.SetNote(m_id, value);
			}
		}

		public DateTime LogTime
		{
			get
			{
                AttendeeDBInfo select = new AttendeeDBInfo();
				return select.GetNoteLogTime(m_id);
			}
			set
			{
                AttendeeDBUpdate update = new AttendeeDBUpdate();
				update.SetNoteLogTime(m_id, value);
			}
		}

		public OnlineExam OnlineExam
		{
			get
			{
				throw new Exception("To be supplied");
			}
		}

		/// <summary>
		/// 是否休假
		/// </summary>
		public bool HasLeave
		{
			get
			{
                AttendeeDBInfo attendee = new AttendeeDBInfo();
                return attendee.GetHasLeave(m_id);
			}
		}

        /// <summary>
        /// Inverse of HasLeave: 0 when the attendee is on leave, 1 otherwise. The setter applies the
        /// same inversion before passing the value to SetHasLeave.
        /// </summary>
        public short LeaveStatus
        {
            get
            {
                AttendeeDBInfo attendee = new AttendeeDBInfo();
                if (attendee.GetHasLeave(m_id))
                {
                    return 0;
                }
                return 1;
            }
            set
            {
                AttendeeDBUpdate update = new AttendeeDBUpdate();
                update.SetHasLeave(m_id, (short)(value == 0 ? 1 : 0));
            }
        }
		
		public int Cost
		{
			get
			{
                if (LeaveStatus == 1)
                {
                    return 0;
                }
                AttendeeDBInfo attendee = new AttendeeDBInfo();
                // The activity is fetched again here, and the count returned for its id becomes
                // the divisor for sharing out the cost.
                int i = attendee.GetNumber(this.TrainingPlanActivity.ID);
				// This check keeps a zero or negative count from reaching the division, so no
				// DivideByZeroException is thrown.
				if( i > 0 )
				{
                    // The decimal result is cast to int, which drops the fraction; for example, a
                    // cost of 1000 shared by 3 gives 333.
                    return (int)(this.TrainingPlanActivity.Cost / (decimal)i);
				}

				return 0;
			}
		}


		public string AttendRecord
		{
			get
			{
                AttendeeDBInfo attendee = new AttendeeDBInfo();
                return attendee.GetAttendRecord(m_id);
			}
			set
			{
                AttendeeDBUpdate update = new AttendeeDBUpdate();
                update.SetAttendRecord(m_id, value);
			}
		}

		public string AttendMemo
		{
			get
			{
                AttendeeDBInfo attendee = new AttendeeDBInfo();
                return attendee.GetAttendMemo(m_id);
			}
			set
			{
                AttendeeDBUpdate update = new AttendeeDBUpdate();
                update.SetAttendMemo(m_id, value);
			}
		}

		public string Memo
		{
			get
			{
                AttendeeDBInfo attendee = new AttendeeDBInfo();
                return attendee.GetMemo(m_id);
			}
			set
			{
                AttendeeDBUpdate update = new AttendeeDBUpdate();
                update.SetMemo(m_id, value);
			}
		}

		/// <summary>
		/// An empty id returns null without touching the store; any other id is wrapped without
		/// checking that a record exists.
		/// </summary>
		public static Attendee GetAttendee( Guid id )
		{
			if( id == Guid.Empty)
			{
				return null;
			}
			else
			{
				return new Attendee(id);
			}
		}

		public static Attendee GetAttendee( Guid planid, Guid empid )
		{
            AttendeeDBInfo attendee = new AttendeeDBInfo();
            // When nothing matches the plan and employee pair, GetID returns an empty Guid, which
            // leads to the null below.
            Guid id = attendee.GetID(planid, empid);
			if( id == System.Guid.Empty)
			{
				return null;
			}
			else
			{
				return new Attendee(id);
			}
		}
		public static void AddAttendee(Guid planid, Guid empid )
		{
            AttendeeDBInfo attendee = new AttendeeDBInfo();
			// The existence check stops the same employee from being added to a plan twice; the
			// check and the insert are separate calls.
			if(!attendee.HasEmpID(planid, empid))
			{
                AttendeeDBUpdate update = new AttendeeDBUpdate();
                update.AddAttendee(planid, empid);
			}
		}

		/// <summary>
		/// Removes the record by plan and employee pair, without needing the attendee id.
		/// </summary>
		public static void DeleteAttendee(Guid planid, Guid empid)
		{
            AttendeeDBUpdate update = new AttendeeDBUpdate();
            update.DeleteAttendee(planid, empid);
		}

		public static void DeleteAttendee(Guid id)
		{
            AttendeeDBUpdate update = new AttendeeDBUpdate();
            update.DeleteAttendee(id);
		}

		/// <summary>
		/// Returns employees rather than Attendee objects, so callers cannot read attendee fields
		/// such as Note or Cost from the result.
		/// </summary>
		public static EmployeeCollection GetAttendees( Guid id )
		{
            AttendeeDBInfo attendee = new AttendeeDBInfo();
            return new EmployeeCollection(attendee.GetAttendees(id));
		}

        /// <summary>
        /// Wraps the rows for the given id in an AttendeeCollection, unlike GetAttendees, which
        /// returns employees.
        /// </summary>
        public static AttendeeCollection GetAttendeeList(Guid id)
        {
            AttendeeDBInfo attendee = new AttendeeDBInfo();
            return new AttendeeCollection(attendee.GetAttendeeList(id));
        }

        public static AttendeeCollection GetEmpLogList(Guid empid)
        {
            AttendeeDBInfo attendee = new AttendeeDBInfo();
            return new AttendeeCollection(attendee.GetEmpLogList(empid));
        }

		/// <summary>
		/// Same result type as the Guid overload, but the lookup key is a code string.
		/// </summary>
		public static AttendeeCollection GetAttendeeList(string code)
		{
            AttendeeDBInfo attendee = new AttendeeDBInfo() ; 

			return new AttendeeCollection(attendee.GetAttendeeList( code ));
		}

	}

}
