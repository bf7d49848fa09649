/*
 * Holds one chart caption: its text, font, colour, position, size, an optional background brush
 * and a StringFormat. Adjust measures the text with UseTool.GetCS, using the current width and
 * height as bounds, and then replaces them with the measured size rounded up. Draw fills the
 * background rectangle, if a brush is set, and then draws the text inside the same rectangle. Both
 * methods read the same _sf, so text is measured and drawn with one format. Calling Adjust before
 * Draw makes the box fit the text.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
namespace Kingdee.Web.UI.WebControls.Chart
{
    public class Caption
    {
        private int _width;                                         //宽度
        private int _height;                                        //高度
        private KDBrush _backbrush;                                      //背景色
        private Color _fontcolor = Color.Black;                     //字体颜色
        private Font _fontstyle = new Font("Arial",12f);            //字体样式
        private PointF _pos = new PointF(0, 0);                     //位置
        private string _strinfo = "";                               //输出字符串
        /// <summary>
        /// Adjust and Draw share this format, so the measured size matches the laid-out text.
        /// </summary>
        private StringFormat _sf = new StringFormat();       //字符串格式

        public Caption()
        { }
        public Caption(int width,int height)
        {
            _width = width;
            _height = height;
        }
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            set{_width = value;}
            get{return _width;}
        }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height
        {
            set { _height = value; }
            get { return _height; }
        }
        /// <summary>
        /// 背景色
        /// </summary>
        public KDBrush BackBrush
        {
            set { _backbrush = value; }
            get { return _backbrush; }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color FontColor
        {
            set { _fontcolor = value; }
            get { return _fontcolor; }
        }
        /// <summary>
        /// 字体样式
        /// </summary>
        public Font FontStyle
        {
            set { _fontstyle = value; }
            get { return _fontstyle; }
        }
        /// <summary>
        /// 位置
        /// </summary>
        public PointF Position
        {
            set { _pos = value; }
            get { return _pos; }
        }
        /// <summary>
        /// 字符串
        /// </summary>
        public string Info
        {
            set { _strinfo = value; }
            get { return _strinfo; }
        }
        internal StringFormat StrFormat
        {
            set { _sf = value; }
            get { return _sf; }
        }
        //调整文字区域为最佳
        internal void Adjust()
        {
            // The current width and height are the layout bounds for measuring, so a caption's
            // earlier size limits the measured size.
            SizeF size = new SizeF(_width, _height);
            CommentSize cs = UseTool.GetCS(_strinfo, _fontstyle, size, _sf);

            // Rounding up keeps the box no smaller than the text. For example, a measured 57.2 ×
            // 13.6 becomes 58 × 14.
            Width = (int)Math.Ceiling(cs.Width);
            Height = (int)Math.Ceiling(cs.Height);
        }
        internal void Draw(System.Drawing.Graphics g)
        {
            RectangleF rt = new RectangleF(_pos, new SizeF(_width, _height));
            // The background is optional. With a null brush only the text is drawn.
            if (_backbrush != null)
            {
                // The brush's path is cleared and set to this caption's rectangle before its
                // NBrush is used for the fill.
                _backbrush.GPath.Reset();
                _backbrush.GPath.AddRectangle(rt);

                g.FillRectangle(_backbrush.NBrush, rt);
            }
            // The text is laid out within the same rectangle as the background, using the shared
            // _sf.
            g.DrawString(_strinfo, _fontstyle, new SolidBrush(_fontcolor), rt, _sf);
        }
    }
}
