using System;
using System.IO;
using System.Web.UI;

namespace Kingdee.ERP.Web.UI.WebControls
{
    /// <summary>
    /// 树控件：即 Kingdee.Web.UI.WebControls.KDTreeView，另可指定展开/折叠按钮的图片（ExpImage、ColImage，
    /// 相对 ImagesPath）。
    /// </summary>
    [ToolboxData("<{0}:KDTreeView runat=server></{0}:KDTreeView>")]
    public class KDTreeView : Kingdee.Web.UI.WebControls.KDTreeView
    {
        private const string DefaultExpImage = "treeview_button_open.gif";
        private const string DefaultColImage = "treeview_button_close.gif";
        private string __expImage = DefaultExpImage;
        private string __colImage = DefaultColImage;

        /// <summary>展开状态按钮的图片</summary>
        public string ExpImage
        {
            get { return __expImage; }
            set { __expImage = value; }
        }

        /// <summary>折叠状态按钮的图片</summary>
        public string ColImage
        {
            get { return __colImage; }
            set { __colImage = value; }
        }

        /// <summary>
        /// 按基类呈现后，把默认的展开/折叠图片换成 ExpImage/ColImage。
        /// </summary>
        protected override void Render(HtmlTextWriter output)
        {
            StringWriter sw = new StringWriter();
            base.Render(new HtmlTextWriter(sw));
            string html = sw.ToString()
                .Replace(this.ImagesPath + DefaultExpImage, this.ImagesPath + "\u0001")
                .Replace(this.ImagesPath + DefaultColImage, this.ImagesPath + ColImage)
                .Replace(this.ImagesPath + "\u0001", this.ImagesPath + ExpImage);
            output.Write(html);
        }
    }
}
