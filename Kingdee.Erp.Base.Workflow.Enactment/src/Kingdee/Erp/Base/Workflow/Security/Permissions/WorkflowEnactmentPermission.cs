/*
 * Code access permission for workflow enactment. It holds a single flag: whether it was created
 * unrestricted, which IsUnrestricted reports.
 */
using System;
using System.Security;
using System.Security.Permissions;
namespace Kingdee.Erp.Base.Workflow.Security.Permissions
{

	// Permission class
	// Derived from standard permission classes.
	// Implements IUnrestrictedPermission.

	public sealed class WorkflowEnactmentPermission : CodeAccessPermission, IUnrestrictedPermission
	{
		private bool _unrestricted;
		public WorkflowEnactmentPermission(PermissionState state)
		{
			// Any state other than Unrestricted, such as PermissionState.None, gives a restricted
			// permission.
			if(state == PermissionState.Unrestricted)
			{
				_unrestricted = true;
			}
			else
			{
				_unrestricted = false;
			}
		}
		

		public override IPermission Copy()
		{
			IPermission wfPermission = new WorkflowEnactmentPermission (PermissionState.None);
			return wfPermission;
		}

		override public IPermission Intersect(IPermission target)
		{
			// Intersecting with null yields null, because nothing is shared.
			if(target == null)
			{
				return null;
			}
			else
			{
				throw new Exception("TODO");
			}
		}

		override public IPermission Union(IPermission other)
		{
			// A union with null is just a copy of this permission, as returned by Copy.
			if(other == null)
			{
				return Copy();
			}
			else
			{
				throw new Exception("TODO");
			}
		}

		override public bool IsSubsetOf(IPermission target)
		{
			throw new Exception("TODO");
		}

		/***********************************************
		 * IUnrestrictedPermission interface definitions
		 */

		public bool IsUnrestricted()
		{
			return _unrestricted;
		}

		/******************************************
		 * ISecurityEncodable interface definitions
		 */

		public override void FromXml(SecurityElement esd)
		{
			throw new Exception("TODO");
		}

		public override SecurityElement ToXml()
		{
			throw new Exception("TODO");
		}

	}
}
