/*
 * Represents a code-access permission whose only state is whether it is unrestricted. The
 * constructor maps a PermissionState to that flag, Copy rebuilds an equal instance from it, and
 * IsUnrestricted reports it.
 */
using System;
using System.Security.Permissions;
using System.Security;

namespace Kingdee.Erp.Base.Workflow.Security.Permissions
{
    public sealed class WorkflowPermission : CodeAccessPermission, IUnrestrictedPermission
    {
        private bool _unrestricted;

        public WorkflowPermission(PermissionState state)
        {
            // Any state other than Unrestricted, such as None, yields a restricted permission.
            if (state == PermissionState.Unrestricted)
                this._unrestricted = true;
            else
                this._unrestricted = false;
        }

        public override System.Security.IPermission Copy()
        {
            // Maps the flag back to a PermissionState, so the copy reports the same IsUnrestricted
            // value as the original.
            return new WorkflowPermission(_unrestricted ? PermissionState.Unrestricted : PermissionState.None);

        }
        public override System.Security.IPermission Intersect(System.Security.IPermission target)
        {
            // Intersecting with null gives null, the empty permission.
            if (target == null)
                return null;
            throw new System.Exception("TODO");
        }
        public override System.Security.IPermission Union(System.Security.IPermission other)
        {
            // Union with null is just an independent copy of this permission.
            if (other == null)
                return Copy();
            throw new System.Exception("TODO");
        }

        public override bool IsSubsetOf(System.Security.IPermission target)
        {
            throw new System.Exception("TODO");
        }

        public bool IsUnrestricted()
        {
            return _unrestricted;
        }

        public override void FromXml(System.Security.SecurityElement esd)
        {
            throw new System.Exception("TODO");

        }

        public override SecurityElement ToXml()
        {
            throw new System.Exception("TODO");
        }
    }
    public enum WorkflowEnactmentActivition
    {
        CreateProcess = 0,
        CreateActivity = 1,
        CreateResource = 2,
        CreateAssignment = 4,
        ChangeProcess = 8,
        ChangeActivity = 15,
        DeleteProcess = 16,
        DeleteActivity = 32,
        DeleteResource = 64,
        DeleteAssignment = 128,
    }
}
