/*
 * Resolves workflow participant definitions into lists of concrete people. GetResource dispatches
 * on ParticipantType to helpers, each of which asks WorkflowRuntime.Adapter for Person objects and
 * wraps each one in a WfResource inside a WfResourceCollection. There are two GetResource
 * overloads: one works from a running activity instance, and the other works from a process
 * instance when no activity exists yet. Relation participants take one of several reference
 * sources: a fixed person id, the performer positions of the latest instance of a referenced
 * activity, an acting position kept in the HTTP session or process context, or a process variable
 * holding a string or Guid id. GetResourceIdList and the ById helpers reduce the people they find
 * to lists of key or id values, and the class itself keeps no per-call state.
 */
namespace Kingdee.Erp.Base.Workflow.Enactment
{
	using System;
	using System.Collections;
    using System.Web;
	using Kingdee.Erp.Base.Workflow.Model;
	using Kingdee.Erp.Base.Workflow.Common;

	/// <summary>
	/// WfResourceManager 有关资源的包括取操作者资源、资源转换等。
	/// </summary>
	public class WfResourceManager
	{
		/// <summary>
		/// Every member is static, so an instance created here carries no state of its own.
		/// </summary>
		public WfResourceManager()
		{
		}

		public static readonly string ModuleName = typeof(WfResourceManager).FullName;

		#region GetResource
		/// <summary>
		/// Uses contextActivity only for Relation participants, where it supplies the process
		/// definition, the container process, the context data and the initiator. Employee yields
		/// zero or one resource, position and org-unit types yield one resource per person the
		/// adapter returns, and any other ParticipantType throws a plain Exception.
		/// </summary>
		public static WfResourceCollection GetResource(Participant participant, WfActivity contextActivity)
		{
			// A null participant fails here with NullReferenceException, before any adapter call.
			ParticipantType pType = participant.ParticipantType;
			switch (pType)
			{
				case ParticipantType.Employee:
					return GetHumanResource(participant);
				case ParticipantType.PositionHolders:
					return GetPositionHolders(participant);
				case ParticipantType.Relation:
					return GetRelationResource(participant,contextActivity);
				// The three org-unit kinds share one helper, which reads ParticipantType again to
				// choose between the whole subtree, direct members only and principals.
				case ParticipantType.OrgUnit:
				case ParticipantType.OrgUnitPrincipal:
				case ParticipantType.OrgUnitMembers:
					return GetOrgUnitResource(participant);
				default:
					throw new Exception("TODO");
			}
		}

        /// <summary>
        /// Same dispatch as the activity overload, for callers that only have the process instance.
        /// Relation participants are resolved against the process itself, and its
        /// PerformerByRelation and ReferenceByActivity branches behave differently; see the
        /// WfProcess overload of GetRelationResource.
        /// </summary>
        public static WfResourceCollection GetResource(Participant participant, WfProcess wfProcess)
        {
            ParticipantType pType = participant.ParticipantType;
            switch (pType)
            {
                case ParticipantType.Employee:
                    return GetHumanResource(participant);
                case ParticipantType.PositionHolders:
                    return GetPositionHolders(participant);
                case ParticipantType.Relation:
                    return GetRelationResource(participant, wfProcess);
                case ParticipantType.OrgUnit:
                case ParticipantType.OrgUnitPrincipal:
                case ParticipantType.OrgUnitMembers:
                    return GetOrgUnitResource(participant);
                default:
                    throw new Exception("TODO");
            }
        }

		/// <summary>
		/// 根据Participant获取参与者ID列表。
		/// </summary>
		/// <param name="participant"></param>
		/// <returns></returns>
		public static ArrayList GetResourceIdList(Participant participant)
		{
			// Collects resources first and then reduces them to their Key values. No activity or
			// process is passed in, so Relation participants are accepted only with the TheObject
			// reference type, and every other reference type throws.
			WfResourceCollection resources;
			ParticipantType pType = participant.ParticipantType;

			switch(pType)
			{
				case ParticipantType.Employee:
					resources = GetHumanResource(participant);
					break;
				case ParticipantType.OrgUnit:
				case ParticipantType.OrgUnitPrincipal:
				case ParticipantType.OrgUnitMembers:
					resources = GetOrgUnitResource(participant);
					break;
				case ParticipantType.PositionHolders:
					resources = GetPositionHolders(participant);
					break;
				case ParticipantType.Relation:
					// Starts empty, so a null result from GetRelationTargetResourceList leaves an
					// empty list rather than a null that would fail at resources.Count below.
					resources = new WfResourceCollection();
					RelationType rt = participant.RelationType;
					RelationRefercenceType  rrct = participant.RefercenceType;
					string refId = participant.RefercenceObjectId;
					if (rrct == RelationRefercenceType.TheObject)
					{
						WfResourceCollection wrc = GetRelationTargetResourceList(refId,rt);
						if (wrc != null)
							resources.AddRange(wrc);
					}
					else{
						throw new Exception("Not supported.");
					}
					break;
				default:
					throw new Exception("Not supported.");
			}

			// One Key per resource, in collection order; this loop removes no duplicates, so a
			// person found twice appears twice.
			ArrayList al = new ArrayList(resources.Count);
			foreach(WfResource resource in resources)
			{
				al.Add(resource.Key);
			}
			return al;
		}
        #endregion

        #region Employee

        /// <summary>
        /// Employee
        /// </summary>
        /// <param name="participant"></param>
        /// <returns></returns>
        private static WfResourceCollection GetHumanResource(Participant participant)
        {
            // For Employee participants, ParterId holds the employee id itself.
            string refEmployeeId = participant.ParterId;
            WfResource resource = GetEmployeeResourceInternal(refEmployeeId);

            // Returns an empty collection, not null, when the adapter finds no person for the id.
            WfResourceCollection resourceList = new WfResourceCollection();
            if (resource != null)
                resourceList.Add(resource);
            return resourceList;
        }

        /// <summary>
        /// Employee
        /// </summary>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        public static WfResource GetEmployeeResourceInternal(string resourceId)
        {
            // Returns null when the adapter has no person for the id; GetHumanResource turns that
            // null into an empty collection.
            WfResource resource = null;
            Person  person = WorkflowRuntime.Adapter.GetPerson(resourceId);
            if (person != null)
            {
                resource = new WfResource(person);
            }
            return resource;
        }
        #endregion

        #region Relation
        /// <summary>
        /// 根据关系类型获取参与者。
        /// </summary>
        /// <param name="participant">参与者定义。</param>
        /// <returns>用户资源列表。</returns>
        private static WfResourceCollection GetRelationResource(Participant participant, WfActivity contextActivity)
        {
            // Every branch appends to this list, so a missing reference value reaches callers as
            // an empty list, not as null.
            WfResourceCollection resourceList = new WfResourceCollection();

            RelationType relationType = participant.RelationType;

            RelationRefercenceType refercenceType = participant.RefercenceType;

            string refereceneceObjId = participant.RefercenceObjectId;


            // RefercenceObjectId is used directly as the source person id of the relation.
            if (refercenceType == RelationRefercenceType.TheObject) // 参照的目标为一个对象，于是取这个对象的关系对象列表。
            {
                WfResourceCollection prt = GetRelationTargetResourceList(refereceneceObjId, relationType);
                if (prt != null)
                    resourceList.AddRange(prt);
            }
            else // 参照到上个节点的一个角色(Participant)或者流程的Context Data,得到这个Participant或者Context Data的关系对象。
            {
                if (refercenceType == RelationRefercenceType.ReferenceByActivity)
                {
                    // For ReferenceByActivity, RefercenceObjectId names an activity definition,
                    // which is looked up in the definition of the context activity's process.
                    Kingdee.Erp.Base.Workflow.Model.Activity currentActivity = contextActivity.Definition.Process.GetActivity(refereceneceObjId);
                    // One definition can have several instances in the container process, and only
                    // the last one in the returned collection counts. For example, with instances
                    // A1 and A2 of the same step, only the positions of A2 are used as relation
                    // sources.
                    WfActivityCollection  currentAcs = contextActivity.Container.GetActivitiesWithDefinition(currentActivity);
                    // Throws a plain Exception when the referenced activity has no instance in
                    // this process yet.
                    if( currentAcs.Count<1 )
                    {
                        throw new Exception("TODO");
                    }
                    string[] pList = currentAcs[currentAcs.Count-1].GetPerformerPosList();  //这里取的是执行本环节的岗位,currentAcs为该节点&is last index
                    // Each performer position is a separate relation source, and all results are
                    // appended, so a person related to two of the positions is added twice.
                    foreach (string posId in pList)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceListByPos(posId, relationType);
                        if (wrc != null)
                        {
                            resourceList.AddRange(wrc);
                        }
                    }
                }
                else if (refercenceType == RelationRefercenceType.PerformerByRelation)
                {
                    WfResourceCollection responeResources = null;
                    object posObj = null;
                    // The acting position comes from the web session when an HTTP request is
                    // current, and from the process context otherwise, under the same key in both
                    // cases. Code running outside a request must therefore put the position id
                    // into the process context before resolving.
                    if (HttpContext.Current != null)
                    {
                        posObj = HttpContext.Current.Session["workflowperformerpositionid"];
                    }
                    else 
                    {
                        posObj = contextActivity.ProcessContext["workflowperformerpositionid"];
                    }
                    if (posObj != null)
                    {
                        // Compares the enum member name as text. For a relation named Self, the
                        // process initiator is the source even when a position is known; every
                        // other relation resolves from the position.
                        if ("Self" == relationType.ToString())
                        {
                            string initiatorId = contextActivity.Container.InitiatorId;
                            responeResources = GetRelationTargetResourceList(initiatorId, relationType);
                        }
                        else
                        {
                            // The stored value must be a string; any other type throws
                            // InvalidCastException at this cast.
                            responeResources = GetRelationTargetResourceListByPos((string)posObj, relationType);
                        }
                    }
                    else
                    {
                        // With no position recorded, the initiator is the relation source for
                        // every relation type.
                        string initiatorId = contextActivity.Container.InitiatorId;
                        responeResources = GetRelationTargetResourceList(initiatorId, relationType);
                    }
                    if (responeResources != null)
                        resourceList.AddRange(responeResources);
                }

                else if (refercenceType == RelationRefercenceType.ReferenceByVariable)
                {
                    // 指定流程变量包含了这个对象，先从流程变量中获得此对象。
                    string variableKey = participant.RefercenceObjectId;
                    // For ReferenceByVariable, RefercenceObjectId is the name of a process
                    // variable whose value is a person id. A missing or null variable gives an
                    // empty list rather than an error.
                    object refObjectVariable = contextActivity.Container.ProcessContext[variableKey];
                    if (refObjectVariable == null)
                        return resourceList;
                    //没有取到流程变量的值

                    if (refObjectVariable is string)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceList((string)refObjectVariable, relationType);
                        if (wrc != null)
                            resourceList.AddRange(wrc);
                    }
                    else if (refObjectVariable is Guid)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceList((refObjectVariable.ToString()), relationType);
                        if (wrc != null)
                            resourceList.AddRange(wrc);
                    }
                    else {
                        throw new Exception("TODO");
                    }
                }
                else if (refercenceType == RelationRefercenceType.ReferenceByVariableByPos)
                {
                    // 指定流程变量通过岗位获得实际的参与者
                    string variableKey = participant.RefercenceObjectId;
                    // For ReferenceByVariableByPos, the variable lookup is the same, but the value
                    // is treated as a position id and resolved through the position-based adapter
                    // call.
                    object refObjectVariable = contextActivity.Container.ProcessContext[variableKey];
                    if (refObjectVariable == null)
                        return resourceList;
					//没有取到流程变量的值，一方面通过流程启动那会自动带入流程变量，另一方面暂时取不到当前明细的值

                    if (refObjectVariable is string)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceListByPos((string)refObjectVariable, relationType);
                        if (wrc != null)
                            resourceList.AddRange(wrc);
                    }
                    else if (refObjectVariable is Guid)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceListByPos((refObjectVariable.ToString()), relationType);
                        if (wrc != null)
                            resourceList.AddRange(wrc);
                    }
                    else {
                        throw new Exception("TODO");
                    }
                }
                else
                {
                    // Any other RelationRefercenceType throws.
                    throw new Exception("TODO");
                }
            }
            return resourceList;
        }
        /// <summary>
        /// 在创建流程实例的时候根据必须的流程实例仿真
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="wfProcess"></param>
        /// <returns></returns>
        private static WfResourceCollection GetRelationResource(Participant participant,WfProcess wfProcess)
        {
            // Mirrors the activity overload, but reads the definition, activity instances, context
            // data and initiator directly from the process instance.
            WfResourceCollection resourceList = new WfResourceCollection();

            RelationType relationType = participant.RelationType;

            RelationRefercenceType refercenceType = participant.RefercenceType;

            string refereceneceObjId = participant.RefercenceObjectId;

            if (refercenceType == RelationRefercenceType.TheObject) // 参照的目标为一个对象，于是取这个对象的关系对象列表。
            {
                WfResourceCollection prt = GetRelationTargetResourceList(refereceneceObjId, relationType);
                if (prt != null)
                    resourceList.AddRange(prt);
            }
            else // 参照到上个节点的一个角色(Participant)或者流程的Context Data,得到这个Participant或者Context Data的关系对象。
            {
                if (refercenceType == RelationRefercenceType.ReferenceByActivity)
                {
                    Kingdee.Erp.Base.Workflow.Model.Activity currentActivity = wfProcess.Definition.GetActivity(refereceneceObjId);
                    WfActivityCollection currentAcs = wfProcess.GetActivitiesWithDefinition(currentActivity);
                    if (currentAcs.Count < 1)
                    {
                        throw new Exception("TODO");
                    }
                    // Unlike the activity overload, positions come from
                    // GetPerformerListByAssignmentAssigned rather than GetPerformerPosList; the
                    // last instance is still the one used.
                    string[] pList = currentAcs[currentAcs.Count - 1].GetPerformerListByAssignmentAssigned();
                    foreach (string posId in pList)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceListByPos(posId, relationType);
                        if (wrc != null)
                        {
                            resourceList.AddRange(wrc);
                        }
                    }
                }
                else if (refercenceType == RelationRefercenceType.PerformerByRelation)
                {
                    WfResourceCollection responeResources = null;
                    object posObj = null ; 
                    if (HttpContext.Current != null)
                    {
                        posObj = HttpContext.Current.Session["workflowperformerpositionid"];
                    }
                    else
                    {
                        posObj = wfProcess.ProcessContext["workflowperformerpositionid"];
                    }
                    if (posObj != null)
                    {
                        // There is no Self check here, so whenever a position is stored, every
                        // relation type, Self included, is resolved from that position.
                        responeResources = GetRelationTargetResourceListByPos((string)posObj, relationType);
                    }
                    else
                    {
                        // With no stored position, the process initiator is the relation source.
                        string initiatorId = wfProcess.InitiatorId;
                        responeResources = GetRelationTargetResourceList(initiatorId, relationType);
                    }
                    if (responeResources != null)
                        resourceList.AddRange(responeResources);
                }
                else if (refercenceType == RelationRefercenceType.ReferenceByVariable)
                {
                    // 指定流程变量包含了这个对象，先从流程变量中获得此对象。
                    string variableKey = participant.RefercenceObjectId;
                    // A null or missing variable returns the empty list; a string or Guid value
                    // becomes a person id, and any other type throws.
                    object refObjectVariable = wfProcess.ProcessContext[variableKey];
                    if (refObjectVariable == null)
                        return resourceList;

                    if (refObjectVariable is string)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceList((string)refObjectVariable, relationType);
                        if (wrc != null)
                            resourceList.AddRange(wrc);
                    }
                    else if (refObjectVariable is Guid)
                    {
                        WfResourceCollection wrc = GetRelationTargetResourceList((refObjectVariable.ToString()), relationType);
                        if (wrc != null)
                            resourceList.AddRange(wrc);
                    }
                    else
                    {
                        throw new Exception("TODO");
                    }
                }
				else if (refercenceType == RelationRefercenceType.ReferenceByVariableByPos)
				{
					// 指定流程变量包含了这个对象，先从流程变量中获得此对象。
					string variableKey = participant.RefercenceObjectId;
					// Same handling as the variable branch above, except that the value is treated
					// as a position id.
					object refObjectVariable = wfProcess.ProcessContext[variableKey];
					if (refObjectVariable == null)
						return resourceList;

					if (refObjectVariable is string)
					{
						WfResourceCollection wrc = GetRelationTargetResourceListByPos((string)refObjectVariable, relationType);
						if (wrc != null)
							resourceList.AddRange(wrc);
					}
					else if (refObjectVariable is Guid)
					{
						WfResourceCollection wrc = GetRelationTargetResourceListByPos((refObjectVariable.ToString()), relationType);
						if (wrc != null)
							resourceList.AddRange(wrc);
					}
					else {
						throw new Exception("TODO");
					}
				}
                else
                {
                    // Any other reference type throws.
                    throw new Exception("TODO");
                }
            }
            return resourceList;
        }

        /// <summary>
        /// 根据“被关的人员Id”和“关系类型”，获得关系对象。
        /// </summary>
        /// <param name="refEmployeeId">被关系的人员Id.</param>
        /// <returns></returns>
        private static WfResourceCollection GetRelationTargetResourceList(string refEmployeeId, RelationType relationType)
        {
            // A null id throws ArgumentNullException; an empty string is passed on to the adapter
            // unchanged.
            if (refEmployeeId == null) throw new ArgumentNullException("refEmployeeId");

            // The relation type is sent as its enum member name, so renaming an enum member
            // changes the key the adapter receives.
            Person [] persons = WorkflowRuntime.Adapter.GetRelationTargetPersonList(refEmployeeId, relationType.ToString());
            // A null adapter result is returned as null, not as an empty collection; every caller
            // checks for null before AddRange.
            if (persons == null)
                return null;

            WfResourceCollection resourceList = new WfResourceCollection();
            foreach(Person person in persons)
            {
                WfResource resource = new WfResource(person);
                resourceList.Add(resource);
            }
            return resourceList;
        }

        /// <summary>
        /// 根据“被关的岗位Id”和“关系类型”，获得关系对象。
        /// </summary>
        /// <param name="refPosId">被关系的岗位Id.</param>
        /// <returns></returns>
        private static WfResourceCollection GetRelationTargetResourceListByPos(string refPosId, RelationType relationType)
        {
            // Position-based counterpart of GetRelationTargetResourceList, with the same
            // null-argument and null-result handling.
            if (refPosId == null)
                throw new ArgumentNullException("refPosId");

            Person[] persons = WorkflowRuntime.Adapter.GetRelationTargetPersonListByPos(refPosId, relationType.ToString());
            if (persons == null)
                return null;

            WfResourceCollection resourceList = new WfResourceCollection();
            foreach (Person person in persons)
            {
                WfResource resource = new WfResource(person);
                resourceList.Add(resource);
            }
            return resourceList;
        }
        #endregion

        #region OrgUnit
        /// <summary>
        /// Returns plain person ids of an org unit's members; includeSubOrgUnit chooses between the
        /// whole subtree and direct members only. A null or empty id throws ArgumentNullException.
        /// </summary>
        internal static ArrayList GetOrgUnitResourceIdListById(string orgUnitId, bool includeSubOrgUnit)
        {
            if (orgUnitId == null || orgUnitId.Length == 0)
                throw new ArgumentNullException("participant");

            Person[] personList = WorkflowRuntime.Adapter.GetOrgMembers(orgUnitId, includeSubOrgUnit);

            ArrayList resourceIdList = new ArrayList();
            foreach (Person person in personList)
            {
                resourceIdList.Add(person.Id);
            }
            return resourceIdList;
        }

        /// <summary>
        /// Returns person ids of the org unit's principals; the adapter returns an array, so there
        /// can be more than one.
        /// </summary>
        internal static ArrayList GetOrgUnitPrincipalResourceIdById(string orgUnitId)
        {
            if (orgUnitId == null || orgUnitId.Length == 0)
                throw new ArgumentNullException("participant");

            Person[] personList = WorkflowRuntime.Adapter.GetOrgPrincipal(orgUnitId);

            ArrayList resourceIdList = new ArrayList();
            foreach (Person person in personList)
            {
                resourceIdList.Add(person.Id);
            }
            return resourceIdList;
        }

        /// <summary>
        /// Builds the resource list for all three org-unit participant kinds, taking the org unit
        /// id from ParterId.
        /// </summary>
        private static WfResourceCollection GetOrgUnitResource(Participant participant)
        {
            if (participant == null)
                throw new ArgumentNullException("participant");

            string orgUnitId = participant.ParterId;
            Person[] orgUsers;
            // OrgUnit passes true to include sub-units, OrgUnitMembers passes false for direct
            // members only, and OrgUnitPrincipal asks for principals. The else branch is reached
            // only if another type is passed in directly, since GetResource routes only these
            // three here.
            if (participant.ParticipantType == ParticipantType.OrgUnit)
            {
                orgUsers = WorkflowRuntime.Adapter.GetOrgMembers(orgUnitId, true);
            }
            else if (participant.ParticipantType == ParticipantType.OrgUnitMembers)
            {
                orgUsers = WorkflowRuntime.Adapter.GetOrgMembers(orgUnitId, false);
            }
            else if (participant.ParticipantType == ParticipantType.OrgUnitPrincipal)
            {
                orgUsers = WorkflowRuntime.Adapter.GetOrgPrincipal(orgUnitId);
            }
            else
            {
                throw new Exception("TODO");
            }

            // A null adapter result is treated as no persons, so callers always receive a
            // collection, possibly empty.
            if (orgUsers == null)
                orgUsers = new Person[0];

            WfResourceCollection resourceList = new WfResourceCollection();
            foreach (Person person in orgUsers)
            {
                WfResource resource = new WfResource(person);
                resourceList.Add(resource);
            }

            return resourceList;
        }
        #endregion

        #region Position
        /// <summary>
        /// Returns person ids of the holders of a position; a null or empty id throws
        /// ArgumentNullException.
        /// </summary>
        public static ArrayList GetPositionResourceIdListById(string positionId)
        {
            if (positionId == null || positionId.Length == 0)
                throw new ArgumentNullException("participant");

            Person[] personList = WorkflowRuntime.Adapter.GetPositionHolders(positionId);

            ArrayList resourceIdList = new ArrayList();
            foreach (Person person in personList)
            {
                resourceIdList.Add(person.Id);
            }
            return resourceIdList;
        }

        /// <summary>
        /// Resolves a PositionHolders participant, reading the position id from ParterId and
        /// wrapping each holder in a WfResource.
        /// </summary>
        private static WfResourceCollection GetPositionHolders(Participant participant)
        {
            if (participant == null)
                throw new ArgumentNullException("participant");

            string positionId = participant.ParterId;
            // Each returned holder becomes one resource, in the order the adapter returns them.
            Person[] persons = WorkflowRuntime.Adapter.GetPositionHolders(positionId);
            WfResourceCollection resourceList = new WfResourceCollection();
            foreach (Person person in persons)
            {
                WfResource resource = new WfResource(person);
                resourceList.Add(resource);
            }
            return resourceList;
        }
        #endregion
    }
}
