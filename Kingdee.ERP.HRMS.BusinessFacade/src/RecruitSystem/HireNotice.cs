/*
 * Represents a hire notice as an object whose only working state is the Guid passed to its
 * constructor and returned by ID. Every other property throws a plain Exception from both its
 * getter and its setter. These are the applicant, start date, contact person and phone, reply
 * deadline, reply status, reply result, other information and remark. The only use that does not
 * fail is to construct the object and read ID.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem
{
    using System;

    public class HireNotice
    {
        /// <summary>
        /// Set once by the constructor; nothing in the class writes it again, so ID stays the same
        /// for the object's lifetime.
        /// </summary>
        private System.Guid m_id;

        public HireNotice(Guid ID)
        {
            this.m_id = ID;
        }

        public System.Guid ID
        {
            get
            {
                return this.m_id;
            }
        }

        /// <summary>
        /// Both accessors throw System.Exception rather than a more specific type, so a caller
        /// guarding access with try/catch has to catch Exception itself; the same holds for every
        /// property below.
        /// </summary>
        public Applicant Applicant
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public DateTime CommenceDate
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public string ContactPerson
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public string ContactPhone
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public DateTime ReplyDeadline
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public bool ReplyStatus
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public string ReplyResult
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public string OtherInfo
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }

        public string Remark
        {
            get
            {
                throw new Exception("To be supplied");
            }
            set
            {
                throw new Exception("To be supplied");
            }
        }
    }
}
