using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.Web.Resources.PelbeRels2007;
namespace Kingdee.Web.UI.WebControls
{
    /// <summary>
    /// Display mode choices for a tab strip.
    /// </summary>
    public enum ModelType { DefineTabStrip, MainTabStrip, NormalTabStrip }
}
