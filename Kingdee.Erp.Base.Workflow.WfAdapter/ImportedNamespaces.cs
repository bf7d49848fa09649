// Namespaces that BOSAssemblyAdapter imports (`using ...;`) and that no assembly in the tree declares.
// Declaring them here lets the given using lines stand as written (as Kingdee/ImportedNamespaces.cs does for part 020).
namespace Kingdee.Erp.Base.Workflow.Database { }
namespace Kingdee.Erp.Base.Workflow.WfMessage { }
