/*
 * A web control whose whole output is its Text string, written straight into the page.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.Drawing.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace Kingdee.Web.UI.WebControls
{
	[
		ToolboxData("<{0}:InnerFrame runat=server></{0}:InnerFrame>"),
		DefaultProperty("Text")
	]
	public class InnerFrame : System.Web.UI.WebControls.WebControl
	{
	
		private string text;
		#region 自定义属性
		[
		Bindable(true), 
		Category("Appearance"), 
		DefaultValue("")
		]
		public string Text
		{
			get
			{				
				return text;
			}
			set
			{
				this.text = value;
			}
		}
		#endregion

		/// <summary>
		/// Overriding Render skips the base begin and end tags, so no span or style attributes
		/// surround the text.
		/// </summary>
		protected override void Render( HtmlTextWriter output)
		{
			output.Write(this.Text);

		}
	}
}
