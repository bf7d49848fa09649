/*
 * Plain record of one process definition: its source document and package, identity and inner
 * version, counts of transitions, activities and instances, publication status, authorship,
 * validity dates and Duration-based timings.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    using System;

    public class ProcessDefInfo
    {
        public int TransitionCount;
        public int ActivityCount;
        public int InnerVersion;
        public int InstanceCount;
        public int DocumentHashCode;
        public string DocumentId;
        public string PackageId;
        public string PackageName;
        public string ProcessId;
        public string ProcessName;
        /// <summary>
        /// When unset, this reads as UnderRevision, whose value is 0.
        /// </summary>
        public PublicationStatus PublicationStatus;
        public DateTime CreationDate;
        public string Description;
        public string Version;
        public string Author;
        public string Responsible;
        public DateTime ValidFromDate;
        public DateTime ValidToDate;
        public string Classification;
        public string OrgModelReference;
        /// <summary>
        /// The Duration fields stay null until they are assigned.
        /// </summary>
        public Duration Duration;
        public int Cost;
        public Duration WorkingTime;
        public Duration WaitingTime;
        public string Documentation;
        public string Icon;
    }
}
