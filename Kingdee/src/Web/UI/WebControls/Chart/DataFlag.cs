/*
 * Builds and draws a chart data label. GetInfo joins the fields whose Show flags are set,
 * separated by _separator. Draw measures that text in a box about six characters wide and grows
 * _width and _height to fit it. It then moves the label from _pos by offsets chosen from
 * substrings of the chart type name ("_Pile", "Bar", "Pie", "Splot", "BreakLine") and from the
 * sign of the value. Finally it fills the optional background and draws the text with the
 * foreground brush.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
namespace Kingdee.Web.UI.WebControls.Chart
{
    public class DataFlag
    {
        private string _seriesname;       //系列名称
        private string _categoryname;     //种类名称
        private string _valuename;        //数值
        private string _per;              //百分比

        private string _blebsize;         //气泡大小(x轴,y轴,气泡大小)
        private int _width;               //宽度
        private int _height;              //高度
        private bool _showbsize;          //是否显示气泡大小

        private bool _showper;            //显示百分比
        private bool _showcname;          //种类名称
        private bool _showsname;          //系列名称
        private bool _showvname;          //显示数值

        private PointF _pos;              //坐标位置
        private Pen _penstyle = new Pen(Color.Black,1f);           //线条样式
        private Font _fontstyle = new Font("Arial", 9f);           //字体样式

        private KDBrush _backbrush;            //背景画笔
        private KDBrush _forebrush = new KDBrush(BrushType.SolidBrush,Color.Black);//前景画笔
        /// <summary>
        /// The default is a one-character full-width comma. GetInfo removes exactly one trailing
        /// character from the joined text.
        /// </summary>
        private string _separator = "，";    
        
        public DataFlag()
        {}
        
        public DataFlag(int width,int height)
        {
            _width = width;
            _height = height;
        }
        /// <summary>
        /// 分隔符
        /// </summary>
        public string Separator
        {
            get{return _separator;}
            set{_separator = value;}
        }
        /// <summary>
        /// 线条样式
        /// </summary>
        public Pen PenStyle
        {
            set { _penstyle = value; }
            get { return _penstyle; }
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
        /// 背景画笔,如果这个值为空,不绘制背景
        /// </summary>
        public KDBrush BackBrush
        {
            set { _backbrush = value; }
            get { return _backbrush; }
        }
        /// <summary>
        /// 前景画笔
        /// </summary>
        public KDBrush ForeBrush
        {
            set { _forebrush = value; }
            get { return _forebrush; }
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
        /// 宽度
        /// </summary>
        public int Width
        {
            set { _width = value; }
            get { return _width; }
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
        /// 系列名称
        /// </summary>
        public string SeriesName
        {
            set { _seriesname = value; }
            get { return _seriesname; }
        }
        /// <summary>
        /// 种类名称
        /// </summary>
        public string CategoryName
        {
            set { _categoryname = value; }
            get { return _categoryname; }
        }
        /// <summary>
        /// 数值名称
        /// </summary>
        public string ValueName
        {
            set { _valuename = value; }
            get { return _valuename; }
        }
        /// <summary>
        /// 百分比
        /// </summary>
        public string Percent
        {
            set { _per = value; }
            get { return _per; }
        }
        /// <summary>
        ///气泡大小名称
        /// </summary>
        public string BlebSize
        {
            set { _blebsize = value; }
            get { return _blebsize; }
        }
        /// <summary>
        /// 是否显示系列名称
        /// </summary>
        public bool ShowSName
        {
            set { _showsname = value; }
            get { return _showsname; }
        }
        /// <summary>
        /// 是否显示种类名称
        /// </summary>
        public bool ShowCName
        {
            set { _showcname = value; }
            get { return _showcname; }
        }
        /// <summary>
        /// 是否显示数值
        /// </summary>
        public bool ShowVName
        {
            set { _showvname = value; }
            get { return _showvname; }
        }
        /// <summary>
        /// 是否显示百分比
        /// </summary>
        public bool ShowPer
        {
            set { _showper = value; }
            get { return _showper; }
        }
        /// <summary>
        /// 是否显示气泡大小
        /// </summary>
        public bool ShowBSize
        {
            set { _showbsize = value; }
            get { return _showbsize; }
        }
        //内部绘制
        internal void Draw(System.Drawing.Graphics g,float enWidth, ChartType ct, double data)
        {
            // If no Show flag is set, info is "", so the line count below is 0 and the layout box
            // has zero height.
            string info = GetInfo();
            Font f = FontStyle;

            //以1个字符的宽度的6倍为每行最大宽度
            float sw = (UseTool.GetStrSpace("1", f) * 6);

            //行数=文字个数/每行字数
            int linage = (int)Math.Ceiling(info.Length / 6d);

            // For example, 14 characters give Math.Ceiling(14/6d) = 3 lines, so the box is six "1"
            // widths wide and three font heights tall.
            SizeF size = new SizeF(sw, f.Height * linage);
            // The text is centred within the box, and NoClip lets the text extend past the
            // measuring box.
            StringFormat format = new StringFormat(StringFormatFlags.NoClip);
            format.Alignment = StringAlignment.Center;

            //取得文字大小
            CommentSize cs = UseTool.GetCS(info, f, size, format);
            float sw2 = cs.Width;
            float sh2 = cs.Height;

            //自动调整数据项的宽度和高度
            if (_width < sw2)
            {
                // The size only grows, never shrinks. The cast truncates, so a measured 40.7 gives
                // 40.
                _width = (int)sw2;
            }
            if (Height < sh2)
            {
                _height = (int)sh2;
            }

            //最终绘制位置的调整
            string ctn = ct.ToString();
            // x starts at the horizontal centre of the element of width enWidth. Below, zy is
            // added to x and zx to y.
            float x = _pos.X + enWidth/2;
            float y = _pos.Y;

            // The default offset centres the label horizontally and puts its bottom at _pos.Y.
            float zy = -sw2 / 2;
            float zx = -sh2;

            if (data <0 && (ctn.IndexOf("Bar") == -1))
            {
                // For a negative value on a chart type that is not a bar, the label's top sits at
                // the point instead of above it.
                zx = 0;
            }

            // This branch comes after the negative check and resets both offsets, so stacked
            // charts ignore the value's sign.
            if (ctn.IndexOf("_Pile") != -1)  //堆积图形
            {
                //柱类( 数据项的左下角--柱体的左下角)
                zy = -sw2 / 2; 
                // Stacked columns centre the label on the point both across and down.
                zx = -sh2 / 2;

                //条类(数据项的左下角--条形左下角)
                if (ctn.IndexOf("Bar") != -1)
                {
                    //数据项右下角--条形左下角
                    zy = -enWidth / 2 - sw2 / 2 ;
                    // Stacked bars shift the label left by half the element width and centre it
                    // vertically within the bar's thickness.
                    zx = enWidth/2-sh2/2;
                }
            }
            else if (ctn.IndexOf("Bar") != -1 && ctn.IndexOf("_Pile") == -1)
            {
                //数据项中线--条形中线
                zy = 2;
                // Unstacked bars centre the label vertically on the bar and place it 2 px to the
                // right of the point.
                zx = enWidth / 2 - sh2 / 2;
                if (data < 0)
                {
                    // For a negative bar the label moves to the left of the point by its full
                    // width plus 2 px.
                    zy = -sw2 - 2;
                }
            }
            else if (ctn.IndexOf("Pie") != -1) //饼图
            {
                // Pie labels cancel the half-width shift, so x returns to _pos.X, and y stays at
                // _pos.Y.
                zy = -enWidth / 2;
                zx = 0;
            }
            else if (ctn.IndexOf("Splot") != -1 || ctn.IndexOf("BreakLine") != -1)
            {
                zy = 0;
                // Scatter and broken-line labels keep their top-left corner at the element centre,
                // at _pos.Y.
                zx = 0;
            }

            // Apply the chosen offsets. For example, in the default case with _pos (100, 50),
            // enWidth 20 and text 40 × 14, the label starts at (90, 36).
            x += zy;
            y += zx;

            //绘制数据项背景
            Rectangle rt = new Rectangle((int)x, (int)y,_width,_height);

            // The background uses the possibly grown _width and _height, while the text rectangle
            // uses the measured size, so the background can be larger than the text.
            if (BackBrush != null)
            {
                _backbrush.GPath.Reset();
                _backbrush.GPath.AddRectangle(rt);


                g.FillRectangle(BackBrush.NBrush,rt);
            }
            
            //绘制数据项的文本部分
            RectangleF rtf = new RectangleF(x, y,cs.Width,cs.Height);
            // As with the background, the foreground brush's path is reset to the text rectangle
            // before its NBrush is used.
            _forebrush.GPath.Reset();
            _forebrush.GPath.AddRectangle(rtf);
            g.DrawString(info, FontStyle, ForeBrush.NBrush, rtf, format);
        }

        //根据系列,种类,数值等组织需要显示的数据项
        public string GetInfo()
        {
            string info = "";
            // Fields are always joined in this order: category, percent, series, value, bubble
            // size. For example, with only ShowCName and ShowVName set, "A" and "12" give "A，12，",
            // which is trimmed to "A，12".
            if (ShowCName)
            {
                info += (CategoryName + _separator);
            }
            if (ShowPer)
            {
                info += (Percent + _separator);
            }
            if (ShowSName)
            {
                info += (SeriesName + _separator);
            }
            if (ShowVName)
            {
                info += (ValueName + _separator);
            }
            if (ShowBSize)
            {
                info += (BlebSize + _separator);
            }
            // This trims the separator left after the last field. The check skips the trim when no
            // field was added.
            if (info != "")
            {
                info = info.Substring(0, info.Length - 1);
            }
            return info;
        }
    }
}
