// Namespaces that the files import and that hold no type here (the maker's platform libraries
// whose types these files don't call).
namespace Kingdee.K3.Core.MFC.Permission { }
namespace Kingdee.K3.HR.ClientCommon.Interface { }
namespace Kingdee.K3.Core.MFC.Log { }
