/*
 * Holds an operation and the object it applies to as two public strings, set directly or through
 * the two-argument constructor.
 */
namespace Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem
{
    public class LogMessage
    {
        public string m_operation;
        public string m_operationObject;

        public LogMessage()
        {
        }

        public LogMessage(string operation, string operationObject)
        {
            m_operation = operation;
            m_operationObject = operationObject;
        }
    }
    
}
