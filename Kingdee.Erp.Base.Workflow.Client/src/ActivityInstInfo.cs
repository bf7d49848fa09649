/*
 * Plain record of one activity instance, with its state, its process instance and definitions, its
 * package, page URL and process initiator.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    using System;

    public class ActivityInstInfo
    {
        public string Key;
        public string Name;
        public string State;
        /// <summary>
        /// Each DateTime field reads as DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime LastStateTime;
        public string ProcessInstId;
        public string ActivityDefId;
        public string ActivityDefName;
        public string ProcessDefId;
        public string ProcessDefName;
        public string PackageId;
        public string PackageName;
        public string PageUrl;
        public DateTime CreationTime;
        public string ProcessDefInnerVersion;
        public string ProcessInitiatorId;
        public string ProcessInitiatorName;
        public DateTime ProcessCreationTime;
    }
}
