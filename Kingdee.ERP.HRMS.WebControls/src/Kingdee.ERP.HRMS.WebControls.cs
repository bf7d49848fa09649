/*
 * Defines an exception adding nothing to Exception, and a class with no members.
 */
using System;

namespace Kingdee.ERP.HRMS.WebControls {
    public class NotSaveException : Exception {
        public NotSaveException() {}
    }
    
    public class ToolbarItemCollection {
        public ToolbarItemCollection() {}
    }
}
