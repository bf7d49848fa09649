// Points the System.EnterpriseServices names that the program's classes use at the stand-in in
// stubs/EnterpriseServices; aliases win over the imported namespace. The attributes
// (Transaction, AutoComplete, ...) stay the framework's: the stand-in reads AutoComplete.
// Transactions: System.Web.Util.Transactions, whose InvokeTransacted Mono does not run.
global using ServicedComponent = Stubs.EnterpriseServices.ServicedComponent;
global using ContextUtil = Stubs.EnterpriseServices.ContextUtil;
global using Transactions = Stubs.EnterpriseServices.Transactions;
