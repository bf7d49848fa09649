// Namespaces that the files import and that hold no type here: the maker's platform libraries and
// the DevExpress error provider, whose types these files don't call, and the client's own
// Interface namespace.
namespace Kingdee.K3.Core.MFC.Permission { }
namespace Kingdee.K3.HR.ClientCommon.Interface { }
namespace Kingdee.K3.Core.MFC.Log { }
namespace DevExpress.XtraEditors.DXErrorProvider { }
