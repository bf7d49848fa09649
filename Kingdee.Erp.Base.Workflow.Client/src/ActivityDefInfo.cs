/*
 * Holds the description of one activity definition as public fields: the document, package and
 * parent process it belongs to, its type and conditions, how it starts and finishes, and its cost
 * and timings. Nothing is computed here, and every field keeps its language default until it is
 * assigned.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public class ActivityDefInfo
    {
        public string DocumentId;
        public int DocumentHashCode;
        public string ActivityUniqueId;
        public string ActivityDefId;
        public string ActivityDefName;
        public string PackageId;
        public string PackageName;
        public string ParentProcessDefUniqueId;
        public string ParentProcessDefId;
        public string ParentProcessName;
        public int ParentProcessDefVersion;
        public string SubProcessDefId;
        public string ActivityDefType;
        public string Description;
        public string Characteristic;
        public string Instantiation;
        /// <summary>
        /// An unset mode reads as Automatic, because that member has the value 0.
        /// </summary>
        public AutomationMode StartMode;
        public AutomationMode FinishMode;
        public string[] Abilities;
        public int Priority;
        public string Implemenation;
        public string Binding;
        public string WorkflowImplementation;
        public string PreCondition;
        public string PostCondition;
        public Duration Duration;
        public int Cost;
        public Duration WorkingTime;
        public Duration WaitingTime;
        public string Documentation;
        public string Icon;
    }
}
