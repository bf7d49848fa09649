/*
 * Represents one personal training application by its Guid alone. Every property read goes through
 * PersonalApplyDBInfo and every write through PersonalApplyDBUpdate, so values are never held in
 * the object. Instances come from GetPersonalApply, which refuses the empty Guid, or from
 * AddPersonalApply, which creates the record first. DeletePersonalApply reads the linked project
 * and asks HasUsing, which queries four data-access classes, whether the project's ID goes with
 * the delete call. GetPersonalActivityList passes a data-layer result for one employee into a
 * PersonalApplyCollection.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem {
    /// <summary>
    /// Wraps an application ID only; each property makes its own database round trip, reading or
    /// writing one field.
    /// </summary>
    public class PersonalApply {
        /// <summary>
        /// Set once in the private constructor and never changed afterwards.
        /// </summary>
        private Guid m_id;

        /// <summary>
        /// Private, so callers get instances only through GetPersonalApply or AddPersonalApply.
        /// </summary>
        private PersonalApply(Guid id) {
            this.m_id = id;
        }

        public Guid ID {
            get {
                return this.m_id;
            }
        }

        /// <summary>
        /// Returns null when the application has no project stored.
        /// </summary>
        public ActivityBase Project {
            get {
                // Each read makes one lookup for the project ID, plus a call to
                // ActivityBase.GetActivityBase when the ID is not empty.
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                System.Guid pId = db.GetProject(this.m_id);
                if (pId == System.Guid.Empty) {
                    return null;
                }
                return Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem.ActivityBase.GetActivityBase(pId);
            }
        }

        public DateTime StartTime {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                // Nothing is cached, so two reads of StartTime make two data-layer calls.
                return db.GetStartTime(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                // The value is passed on as given; StartTime and EndTime are not compared here.
                db.SetStartTime(this.m_id, value);
            }
        }

        public DateTime EndTime {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetEndTime(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetEndTime(this.m_id, value);
            }
        }

        public int PlanHours {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                // Reads go to the data layer each time, so a value set through another instance is
                // seen on the next read.
                return db.GetPlanHours(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetPlanHours(this.m_id, value);
            }
        }

        public decimal Cost {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetCost(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetCost(this.m_id, value);
            }
        }

        public string Address {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetAddress(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetAddress(this.m_id, value);
            }
        }

        public string Organ {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetOrgan(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetOrgan(this.m_id, value);
            }
        }

        public string ContactMode {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetContactMode(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetContactMode(this.m_id, value);
            }
        }

        public System.Guid ApplicantID {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                // The getter reads through GetApplicantID, while the setter writes through
                // SetApplicant.
                return db.GetApplicantID(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetApplicant(this.m_id, value);
            }
        }

        /// <summary>
        /// Builds a new Employee from the stored applicant ID on every read.
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee Applicant {
            get {
                // Each read costs one ApplicantID lookup first, and an empty stored ID is passed
                // to Employee as it is.
                return new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(this.ApplicantID);
            }
        }

        public DateTime ApplyTime {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetApplyTime(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetApplyTime(this.m_id, value);
            }
        }

        public string Memo {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return db.GetMemo(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetMemo(this.m_id, value);
            }
        }

        /// <summary>
        /// The status is stored as a short and converted to and from the Status enum. A stored
        /// value with no matching member still converts, as a bare number.
        /// </summary>
        public Status Status {
            get {
                DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
                return (Status)Enum.ToObject(typeof(Status), db.GetStatus(this.m_id));
            }
            set {
                DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
                db.SetStatus(this.m_id, (short)value);
            }
        }
        /// <summary>
        /// Returns null for an empty ID. Otherwise it only wraps the ID and does not check that a
        /// matching row exists.
        /// </summary>
        public static PersonalApply GetPersonalApply(Guid id) {
            // Callers must check for null, because the empty Guid is the only case turned down.
            if (id == System.Guid.Empty) {
                return null;
            }
            return new PersonalApply(id);
        }


        /// <summary>
        /// Returns null when the data layer hands back an empty ID.
        /// </summary>
        public static PersonalApply AddPersonalApply(string subject, Guid categoryid) {
            DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
            // The data layer creates the record from the subject and category and returns its new
            // ID.
            Guid id = db.AddPersonalApply(subject, categoryid);
            if (id != System.Guid.Empty) {
                return PersonalApply.GetPersonalApply(id);
            }
            return null;
        }

        /// <summary>
        /// Reads the application's project first. If that project is still in use elsewhere, only
        /// the application is deleted; otherwise the project ID is passed as well.
        /// </summary>
        public static void DeletePersonalApply(Guid id) {
            // The id must not be Guid.Empty: GetPersonalApply then returns null, and reading
            // ap.Project on the next lines throws NullReferenceException.
            PersonalApply ap = PersonalApply.GetPersonalApply(id);
            DataAccess.TrainingSystemDB.PersonalApplyDBUpdate db = new DataAccess.TrainingSystemDB.PersonalApplyDBUpdate();
            // Each ap.Project read is a fresh lookup, so the project is fetched up to three times.
            // The || skips HasUsing when there is no project.
            if (ap.Project == null || PersonalApply.HasUsing(ap.Project.ID)) {
                db.DeletePersonalApply(id);
            }
            else {
                // Reached only when a project exists and none of the four checks in HasUsing finds
                // it.
                db.DeletePersonalApply(id, ap.Project.ID);
            }
        }

        /// <summary>
        /// Checks the training system, program activities, requirement activities and plan
        /// activities in that order, and stops at the first one that refers to the project.
        /// </summary>
        protected static bool HasUsing(System.Guid projectid) {
            // Each step builds its own data-access object, so after a hit the later queries are
            // never run.
            DataAccess.TrainingSystemDB.TrainingSystemDBInfo ts = new DataAccess.TrainingSystemDB.TrainingSystemDBInfo();
            if (ts.HasProject(projectid)) {
                return true;
            }
            DataAccess.TrainingSystemDB.TrainingProgramActivityDBInfo tp = new DataAccess.TrainingSystemDB.TrainingProgramActivityDBInfo();
            if (tp.HasProject(projectid)) {
                return true;
            }
            DataAccess.TrainingSystemDB.TrainingRequirementActivityDBInfo tr = new DataAccess.TrainingSystemDB.TrainingRequirementActivityDBInfo();
            if (tr.HasProject(projectid)) {
                return true;
            }
            DataAccess.TrainingSystemDB.TrainingPlanActivityDBInfo tpl = new DataAccess.TrainingSystemDB.TrainingPlanActivityDBInfo();
            if (tpl.HasProject(projectid)) {
                return true;
            }
            return false;
        }

        public static PersonalApplyCollection GetPersonalActivityList(System.Guid empid) {
            DataAccess.TrainingSystemDB.PersonalApplyDBInfo db = new DataAccess.TrainingSystemDB.PersonalApplyDBInfo();
            // Every row yields a new wrapper, so a repeated ID appears twice in the collection,
            // and a row with an empty ID adds a null entry.
            return new PersonalApplyCollection(db.GetPersonalActivityList(empid));
        }

    }
}
