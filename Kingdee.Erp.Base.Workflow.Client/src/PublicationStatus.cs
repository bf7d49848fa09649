/*
 * Publication states; an unset value 0 means UnderRevision.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    public enum PublicationStatus
    {
        Released = 1,
        UnderRevision = 0,
        UnderTest = 2
    }
}
