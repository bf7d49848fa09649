/*
 * Holds one activity definition's identifiers with an instance's state and creation time;
 * WfClient.GetActivityDefArray returns arrays of it.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    using System;

    public class ActivityDefState
    {
        public string ActivityDefUniqueId;
        public string ActivityDefId;
        public string ActivityDefName;
        public string ActivityInstId;
        public string State;
        public DateTime CreationTime;
        public string tranId;
    }
}
