// Namespaces that the chart files import (`using ...;`) and from which they use no type; .NET has
// none of that name (System.Design.dll holds System.Web.UI.Design). Declaring it here lets the given
// using line stand as written.
namespace System.Web.Design { }
