namespace Kingdee.Erp.Base.Workflow.Enactment.Tools
{
    /// <summary>
    /// Summary description for EmailTool.
    /// </summary>
    public class EmailTool
    {
        /// <summary>
        /// Has no members. Constructing it has no effect.
        /// </summary>
        public EmailTool()
        {
        }
    }
}
