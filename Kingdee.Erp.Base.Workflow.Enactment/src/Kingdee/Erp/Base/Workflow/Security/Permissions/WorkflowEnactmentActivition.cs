/*
 * Lists enactment operations on processes, activities, resources and assignments, each with a
 * fixed numeric code.
 */
namespace Kingdee.Erp.Base.Workflow.Security.Permissions
{
	public enum WorkflowEnactmentActivition
	{
		CreateProcess = 0,
		CreateActivity = 1,
		CreateResource = 2,
		CreateAssignment = 4,
		ChangeProcess = 8,
		ChangeActivity = 0xf,
		DeleteProcess = 0x10,
		DeleteActivity = 0x20,
		DeleteResource = 0x40,
		DeleteAssignment = 0x80
	}
}
