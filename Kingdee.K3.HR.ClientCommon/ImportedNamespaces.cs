// Namespaces that the files import and that hold no type here: the maker's platform libraries and
// DevExpress's filter criteria, whose types these files don't call, and the client's own
// Interface namespace.
namespace Kingdee.K3.Core.MFC.Permission { }
namespace Kingdee.K3.HR.ClientCommon.Interface { }
namespace Kingdee.K3.Core.MFC.Log { }
namespace DevExpress.Data.Filtering { }
namespace Kingdee.K3.FIN.Core { }
namespace Kingdee.K3.FIN.Proxy.Assistant { }
namespace Kingdee.K3.Core.MFG { }
namespace Kingdee.K3.HR.ClientCommon.Permissions { }
namespace Kingdee.K3.HR.ClientCommon.DynamicForm { }
namespace Kingdee.K3.HR.ClientCommon.DynamicForm.Permissions { }
namespace Kingdee.K3.HR.ClientCommon.Authen { }
namespace Kingdee.K3.Core.SMT.PMS { }
namespace Kingdee.K3.HR.HRControl.Property { }
namespace Kingdee.K3.HR.HRControl.UserControl { }
namespace Kingdee.K3.HR.Common.BusinessInterface { }
namespace Kingdee.K3.HR.Common.Exceptions { }
namespace Kingdee.K3.HR.Common.Reports { }
namespace Kingdee.K3.HR.ClientCommon.BusinessProxy { }
namespace Kingdee.Controls { }
namespace Kingdee.K3.HR.Common.Model.Form { }
