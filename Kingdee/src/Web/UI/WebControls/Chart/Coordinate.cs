/*
 * Lays out and paints the axis frame of a chart. Callers set the chart type, value ranges, series
 * counts, category names, fonts and which optional axes to show, then call Locate. Locate measures
 * captions and labels to work out the margins, the plot origin and the corner points, and builds
 * the X, Y, optional Z and extra top or right axes. Draw relies on the axes Locate built and
 * renders them with background panels, grid lines, tick marks and captions into a new bitmap.
 * Chart kinds are told apart by substring tests on the ChartType name ("Per", "Bar", "Splot",
 * "Area"), and bar charts swap axis roles so categories run up the left side and values run across
 * the bottom. The plot size yH and xW and the corner points are state shared by Locate, Draw,
 * DrawZero and the origin properties.
 */
using System;
using System.Drawing;
namespace Kingdee.Web.UI.WebControls.Chart
{
    public class Coordinate
    {
        #region attribute
        private Axis _x;//左下角x轴
        private Axis _ex;//右上角额外x轴
        private Axis _ey;//右上角额外y轴
        private AxisY _y;//左下角y轴
        private AxisZ _z;//左下角z轴
        private float _width;
        private float _height;
        /// <summary>
        /// Set by Locate to the bottom-left corner of the plot area in bitmap coordinates; every
        /// corner point and axis end is offset from it.
        /// </summary>
        private PointF _zero;//原点
        private PointF _Zero;
        private PointF yTop;//y轴顶点
        private PointF xRight;//x轴右端
        private PointF zEnd;//z轴终点
        /// <summary>
        /// The extra top and right axes both end at this corner.
        /// </summary>
        private PointF rTop;//右顶点
        private Font _fx;
        private Font _fy;
        private Font _fz;
        #region 数据信息
        #region 左

        private double _Ymax;
        private double _Ymin;
        
        private double _Xmax;
        private double _Xmin;
        #endregion 
        #region 右

        private double _EXmax;
        private double _EXmin;
        
        private double _EYmax;
        private double _EYmin;
        #endregion
        #endregion 

        #region 构图成分,数据
        /// <summary>
        /// Locate divides the space between the margins by this count to size each category label
        /// slot. The constructor starts both series counts at 1.
        /// </summary>
        private float _sx;//系列x轴个数
        private float _sz;//系列z轴个数
        private float PI = 3.1415925f;//圆周率
        /// <summary>
        /// Set by Locate from the margins and shrunk for 3D depth; drawing, DrawZero and EZero
        /// reuse both values.
        /// </summary>
        private float yH;//y轴长
        private float xW;//x轴长
        private bool _is3d = false;//是否3d
        private bool _isbar = false;
        /// <summary>
        /// Selects percentage scaling (CalculatePerData) for the main Y axis in Locate.
        /// </summary>
        private bool _isper = false;
        private bool _usesub = false;//用副坐标系
        private bool _usetop = false;//用顶部坐标系
        private bool _useright = false;//用右坐标系
        #region 百分比
        private float _permax;
        private float _epermax;
        #endregion
        private ChartType _ct;//图形类型
        /// <summary>
        /// Chart type that governs the extra top or right axes, independent of _ct; it defaults to
        /// Bar.
        /// </summary>
        private ChartType _ect = ChartType.Bar;
        #region category
        private string[] _categorynames;//分类名
        #endregion category
        #endregion 

        #region 坐标参数
        /// <summary>
        /// Pen for grid lines, frame edges and the small 4-pixel tick marks.
        /// </summary>
        private Pen _backpen = new Pen(Color.Black, 1f);
        /// <summary>
        /// Fills the backdrop in 2D and the left and back walls in 3D.
        /// </summary>
        private KDBrush _backbrush=new KDBrush(BrushType.SolidBrush,SystemColors.ActiveBorder);
        /// <summary>
        /// Fills the floor panel of 3D charts.
        /// </summary>
        private KDBrush _basebrush = new KDBrush(BrushType.SolidBrush, SystemColors.ControlDark);
        private Point _pos = new Point(0, 0);
        #endregion

        #region caption
        private Caption _xca;
        private Caption _yca;
        #endregion
        #endregion

        #region constructor
        public Coordinate()
        {
            // All three fonts share one Font instance until they are replaced through the font
            // properties.
            _fx = _fy = _fz = new Font("Arial", 9f);
            _sx = _sz = 1f;
        }
        public Coordinate(float width, float height)
            : this()
        {
            _width = width;
            _height = height;
            // The X caption box starts at full width and half height, and the Y box at half width
            // and full height. Locate only calls Adjust and places a caption when its text is not
            // empty.
            _xca = new Caption((int)width, (int)height / 2);
            _yca = new Caption((int)width / 2, (int)height);
            _xca.StrFormat.Alignment = StringAlignment.Center;
            _yca.StrFormat.Alignment = StringAlignment.Center;
            // Y caption text is laid out vertically.
            _yca.StrFormat.FormatFlags = StringFormatFlags.DirectionVertical;
        }
        #endregion

        #region property
        #region
        public Point Pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        public Caption XCaption
        {
            get { return _xca; }
            set { _xca = value; }
        }
        public Caption YCaption
        {
            get { return _yca; }
            set { _yca = value; }
        }
        #endregion
        #region param
        public Pen BackPen
        {
            get { return _backpen; }
            set { _backpen = value; }
        }
        public KDBrush BackBrush
        {
            get { return _backbrush; }
            set { _backbrush = value; }
        }
        public KDBrush BaseBrush
        {
            get { return _basebrush; }
            set { _basebrush = value; }
        }
        #endregion param

        #region 构图成分
        //图形类型
        internal ChartType CT
        {
            set
            {
                // The IsPer and IsBar flags are only raised here, never lowered. A later type
                // without Per or Bar in its name leaves them as they were unless IsPer or IsBar is
                // written directly.
                _ct = value;
                if (_ct.ToString().IndexOf("Per") != -1)
                {
                    _isper = true;
                }
                if (_ct.ToString().IndexOf("Bar") != -1)
                {
                    _isbar = true;

                }
            }
            get { return _ct; }
        }
        #region 百分比
        internal float PerMax
        {
            set { _permax = value; }
            get { return _permax; }
        }
        internal float EPerMax
        {
            set { _epermax = value; }
            get { return _epermax; }
        }
        internal bool IsPer
        {
            set { _isper = value; }
            get { return _isper; }
        }
        internal bool IsBar
        {
            set { _isbar = value; }
            get { return _isbar; }
        }
        #endregion
        //use sub
        public bool UseSub
        {
            set { _usesub = value; }
            get { return _usesub; }
        }
        internal float GraduationX
        {
            get
            {
                // For category charts the graduation length is the plot width. For Splot types X
                // is a numeric AxisY, so its ZCD is used instead.
                if (_ct.ToString().IndexOf("Splot") == -1)
                {
                    return xW;
                }
                else
                {
                    return ((AxisY)X).ZCD;
                }
            }
        }
        internal float GraduationY
        {
            get
            {
                // Needs Locate to have built Y; Y stays null before that.
                return Y.ZCD;

            }
        }
        internal float GraduationFY
        {
            get
            {
                // FCD of the main Y axis, the companion of ZCD in GraduationY.
                return Y.FCD;

            }
        }
        internal float EGraduationX
        {
            get
            {
                return xW;
            }
        }
        internal float EGraduationY
        {
            get
            {
                float f = 0;
                // For a Bar extra type the numeric scale sits on the top axis ExtenX; otherwise it
                // sits on the right axis ExtenY. The cast picks whichever of the two Locate built
                // as an AxisY.
                if (_ect.ToString().IndexOf("Bar") == -1)
                {
                    f = ((AxisY)ExtenY).ZCD;
                }
                else
                {
                    f = ((AxisY)ExtenX).ZCD;
                }
                return f;

            }
        }
        internal float EGraduationFY
        {
            get
            {
                // Same choice of axis as EGraduationY, returning FCD instead of ZCD.
                float f = 0;
                if (_ect.ToString().IndexOf("Bar") == -1)
                {
                    f = ((AxisY)ExtenY).FCD;
                }
                else
                {
                    f = ((AxisY)ExtenX).FCD;
                }
                return f;

            }
        }
        //是否3d
        internal bool Is3D
        {
            get { return _is3d; }
            set { _is3d = value; }
        }
        #region 数值范围
        internal double YMaxNum
        {
            set { _Ymax = value; }
            get { return _Ymax; }
        }
        internal double YMinNum
        {
            set { _Ymin = value; }
            get { return _Ymin; }
        }
        internal double XMaxNum
        {
            set { _Xmax = value; }
            get { return _Xmax; }
        }
        internal double XMinNum
        {
            set { _Xmin = value; }
            get { return _Xmin; }
        }
        internal double EXMaxNum
        {
            set { _EXmax = value; }
            get { return _EXmax; }
        }
        internal double EXMinNum
        {
            set { _EXmin = value; }
            get { return _EXmin; }
        }
        internal double EYMaxNum
        {
            set { _EYmax = value; }
            get { return _EYmax; }
        }
        internal double EYMinNum
        {
            set { _EYmin = value; }
            get { return _EYmin; }
        }
        #endregion 数值范围
        internal float SeriesX
        {
            set { _sx = value; }
            get { return _sx; }
        }
        internal float SeriesZ
        {
            set { _sz = value; }
            get { return _sz; }
        }
        internal string[] CategoryNames
        {
            set { _categorynames = value; }
            get { return _categorynames; }
        }
        #endregion 构图成分

        #region 坐标轴
        /// <summary>
        /// 水平主刻度X轴
        /// </summary>
        public Axis X
        {
            set { _x = value; }
            get { return _x; }
        }
        /// <summary>
        /// 垂直主刻度Y轴
        /// </summary>
        public AxisY Y
        {
            set { _y = value; }
            get { return _y; }
        }
        /// <summary>
        /// 主刻度Z轴
        /// 
        /// </summary>
        public AxisZ Z
        {
            get { return _z; }
            set { _z = value; }
        }
        /// <summary>
        /// 显示在正上方的X轴
        /// </summary>
        public Axis ExtenX
        {
            get { return _ex; }
            set { _ex = value; }
        }
        /// <summary>
        /// 显示在最右侧的y轴
        /// </summary>
        public Axis ExtenY
        {
            set { _ey = value; }
            get { return _ey; }
        }
        /// <summary>
        /// 显示在正上方的X轴
        /// </summary>
        internal bool UseTop
        {
            get { return _usetop; }
            set { _usetop = value; }
        }
        /// <summary>
        /// 显示在最右侧的y轴
        /// </summary>
        internal bool UseRight
        {
            set { _useright = value; }
            get { return _useright; }
        }
        #endregion 坐标轴

        #region 坐标大小
        /// <summary>
        /// 坐标的宽
        /// </summary>
        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// 坐标的高
        /// </summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }
        #endregion

        #region 其它
        internal PointF Zero
        {
            set
            {
                _Zero = value;
            }
            get
            {
                // Category charts use Y.Zero directly. Splot charts have two numeric axes, so the
                // origin takes X from the X axis zero and Y from the Y axis zero.
                if (_ct.ToString().IndexOf("Splot") == -1)
                {
                    return Y.Zero;
                }
                else
                {
                    // Splot branch: the point where both numeric zero values meet.
                    PointF z = Y.Zero;
                    return new PointF(((AxisY)X).Zero.X, z.Y);
                }
            }
        }
        /// <summary>
        /// 坐标的原点
        /// </summary>
        internal PointF EZero
        {
            // Writes the same _Zero field as the Zero setter; neither getter reads it.
            set
            {
                _Zero = value;
            }
            get
            {
                // For types other than Splot and Bar, the right axis zero is moved left by xW onto
                // the left edge, or Y.Zero is used when there is no right axis. For Splot, the
                // height comes from the right (or main) Y zero and the X from the top axis start
                // point. For Bar, the top axis zero is moved down by yH onto the bottom edge.
                PointF p = new PointF(0f, 0f);
                if (_ect.ToString().IndexOf("Splot") == -1 && _ect.ToString().IndexOf("Bar") == -1)
                {
                    AxisY ay = (AxisY)ExtenY;
                    if (ay != null)
                    {
                        PointF py = ay.Zero;
                        p = new PointF(py.X - xW, ay.Zero.Y);
                    }
                    else
                    {
                        p = Y.Zero;
                    }
                }
                else
                    if (_ect.ToString().IndexOf("Splot") != -1)
                    {
                        AxisY ay = (AxisY)ExtenY;
                        float f1 = 0;
                        if (ay != null)
                        {
                            PointF py = ay.Zero;
                            f1 = py.Y;
                        }
                        else
                        {
                            PointF py = Y.Zero;
                            f1 = py.Y;
                        }
                        // Splot needs ExtenX to be an AxisX here.
                        float f2 = ((AxisX) ExtenX).StartPoint.X;
                        p = new PointF(f2 , f1);
                    }
                    else if (_ect.ToString().IndexOf("Bar") != -1 )
                    {
                        PointF py = ((AxisY)ExtenX).Zero;
                        // The Bar top axis lies along the upper edge, so adding yH brings its zero
                        // down to the bottom of the plot.
                        p = new PointF(py.X, ((AxisY)ExtenX).Zero.Y + yH);
                    }
                return p;
            }
        }

        internal Font FontX
        {
            set { _fx = value; }
            get { return _fx; }
        }
        internal Font FontY
        {
            set { _fy = value; }
            get { return _fy; }
        }
        internal Font FontZ
        {
            set { _fz = value; }
            get { return _fz; }
        }
        internal ChartType ExtenType
        {
            set { _ect = value; }
            get { return _ect; }
        }
        #endregion
        #endregion property

        #region Method
        /// <summary>
        /// 定位坐标轴.
        /// </summary>
        internal void Locate()
        {
            // Room for the X caption below the plot (xh) and the Y caption left of it (yw). Both
            // stay 0 when the caption text is empty.
            float xh = 0;//x轴的高
            float yw = 0;
            if (_xca.Info != "")
            {
                _xca.Adjust();
                // The X caption is centred horizontally, 5 pixels above the bottom edge. The Y
                // caption sits 5 pixels from the left, centred vertically.
                _xca.Position = new PointF(_width / 2 - _xca.Width / 2, _height - _xca.Height - 5);
                xh = _xca.Height;
            }
            if (_yca.Info != "")
            {
                _yca.Adjust();
                _yca.Position = new PointF(5, _height / 2 - _yca.Height / 2);
                yw = _yca.Width;
            }
            float fx = FontX.Height;
            float bx = fx * 2 / 3;
            float fy = FontY.Height;
            float by = fy * 2 / 3;
            float fz = FontZ.Height;
            float bz = fz * 2 / 3;

            // The left margin fits the widest Y label, taken as the maximum value plus a percent
            // sign, plus 15 pixels and the Y caption width.
            float dx = 15 + yw + UseTool.GetStrSpace(_Ymax.ToString() + "%", FontY);
            // The right margin dz fits the Z series count label. Only dz is initialised in this
            // declaration; dy is set on the next line.
            float dy, dz = 15 + UseTool.GetStrSpace(_sz.ToString(), FontZ);
            // Top margin is half a Y-font height plus 5.
            dy = 5 + fy / 2;
            // Bottom margin is one X-font line plus the X caption and 15. Non-bar category charts
            // replace it below with the measured label height.
            float ux = 15 + xh + fx;
            CommentSize cs = new CommentSize();
            // Category charts (not Splot) need CategoryNames set. An empty array leaves the
            // longest name empty.
            if (_ct.ToString().IndexOf("Splot") == -1)
            {
                string longstr = "";
                for (int i = 0; i < _categorynames.Length; i++)
                {
                    if (_categorynames[i].Length > longstr.Length)
                    {
                        longstr = _categorynames[i];
                    }
                }

                if (!IsBar)
                {
                    // Each category gets an equal share of the width between the margins. For
                    // example, width 400, dx 60, dz 30 and SeriesX 5 give 62 pixels. The longest
                    // label is wrapped into that slot to find how tall the bottom margin must be.
                    float w = (_width - dx - dz) / SeriesX;
                    float h = _height / 2;
                    SizeF s = new SizeF(w, h);
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.NoClip;
                    cs = UseTool.GetCS(longstr, FontX, s, sf);
                    ux = 15 + xh + cs.Height;
                }
                else
                {
                    // Bars list categories up the left side. The slot is a share of the plot
                    // height, the label is measured vertically, and its width replaces the left
                    // margin dx.
                    float w = _width / 2;
                    float h = (_height - dy-ux) / SeriesX;
                    SizeF s = new SizeF(w, h);
                    StringFormat sf = new StringFormat();
                    sf.Alignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.DirectionVertical;
                    cs = UseTool.GetCS(longstr, FontX, s, sf);
                    dx = 10 + yw + cs.Width;
                }
            }
            // A secondary Y scale is only allowed when no 3D, top or right axis is in use. It
            // needs room for value labels on the right, or for bars one X-font line on top.
            if (_usesub && !Is3D && !_usetop && !_useright)
            {
                
                if (!IsBar)
                {
                    dz += UseTool.GetStrSpace(_Ymax.ToString() + "%", FontY);
                }
                else
                {
                    dy += fx;
                }
            }
            // Extra top and right axes are 2D only, and each adds its own label room.
            if (_usetop && !Is3D)
            {
                dy += fx;
            }
            if (_useright && !Is3D)
            {
                dz += UseTool.GetStrSpace(_EYmax.ToString() + "%", FontY);
            }
            // Plot size is what remains after the margins. With height 300, dy 12 and ux 40 it is
            // 248 high; with width 400, dx 60 and dz 30 it is 310 wide.
            yH = Height - dy - ux;
            xW = Width - dx - dz;

            float zh = 0;
            // With the numbers above, the origin is (60, 260).
            _zero = new PointF(dx, dy + yH);
            if (_is3d)
            {
                // 3D depth is one twenty-fifth of the height, set back along a 45-degree diagonal.
                // The front face shrinks by about 0.707 of that depth in each direction: height
                // 300 gives zh 12 and a shrink of about 8.5.
                zh = Height / 25;
                yH -= (float)Math.Sin(PI / 4) * zh;
                xW -= (float)Math.Cos(PI / 4) * zh;
            }
            // Corners are derived after the 3D shrink so that they match the final plot size.
            yTop = new PointF(_zero.X, _zero.Y - yH);
            xRight = new PointF(_zero.X + xW, _zero.Y);
            rTop = new PointF(_zero.X + xW, _zero.Y - yH);

            if (!IsBar)
            {
                // Category charts: X runs along the bottom and Y runs up the left side.
                X = new AxisX(_zero, xRight);
                Y = new AxisY(_zero, yTop);
                if (_is3d)
                {
                    float disZ = Height / 25;
                    // With several Z series, each series gets Height/10 of depth. For example,
                    // height 300 and 3 series give 90, and its 45-degree share of about 63.6 is
                    // taken off both the width and the height. The axes are rebuilt from the moved
                    // corners, and that share becomes the depth offset zh.
                    if (SeriesZ > 1)
                    {
                        disZ = Height / 10;
                        float lenZ = disZ * SeriesZ;
                        float l = lenZ * (float)System.Math.Sin(PI / 4);
                        yH -= l;
                        xW -= l;
                        xRight.X = _zero.X + xW;
                        yTop.Y = _zero.Y - yH;
                        X = new AxisX(_zero, xRight);
                        Y = new AxisY(_zero, yTop);
                        zh = l;
                    }
                    // The Z axis runs diagonally up and to the right from the end of the X axis,
                    // offset by zh in both directions.
                    zEnd = new PointF(xRight.X + zh, xRight.Y - zh);
                    Z = new AxisZ(xRight, zEnd);
                    Z.FontStyle = FontZ;
                    Z.MaxNumber = SeriesZ;
                    Z.Dis = disZ;
                }
                // Scatter (Splot) types replace X with a numeric axis so that both axes carry
                // value ranges.
                if (_ct.ToString().IndexOf("Splot") != -1)
                {
                    X = new AxisY(_zero, xRight);
                }
                X.FontStyle = FontX;
                Y.FontStyle = FontY;
                // On a category axis MaxNumber holds the category count. Splot overwrites it just
                // below with the numeric X range, which must be set before CalculateData runs.
                X.MaxNumber = SeriesX;
                if (_ct.ToString().IndexOf("Splot") != -1)
                {
                    ((AxisY)X).MaxNumber = XMaxNum;
                    ((AxisY)X).MinNumber = XMinNum;
                    ((AxisY)X).IsBar = true;
                    Y.NeedAdd = true;
                }
                Y.MaxNumber = YMaxNum;
                Y.MinNumber = YMinNum;
                Y.PerMax = PerMax;
                // Area charts align X points to the left and reduce the count by one: 5 categories
                // give MaxNumber 4.
                if (_ct.ToString().IndexOf("Area") != -1)
                {
                    X.Align = Position.Left;
                    ((AxisX)X).IsArea=true;
                    X.MaxNumber -= 1;
                }
            }
            else //bar
            {
                // Bars reverse the axes: X runs up the left side and Y runs along the bottom.
                X = new AxisX(_zero, yTop);//bar类型，x轴对应y轴，表示系列
                Y = new AxisY(_zero, xRight);//bar类型，y轴反映数值，对应x轴


                // 3D bars reuse zh from the earlier Height/25 shrink as their depth. Unlike the
                // category branch, several Z series do not deepen it here.
                if (_is3d)
                {
                    float disZ = Height / 25;
                    zEnd = new PointF(xRight.X + zh, xRight.Y - zh);
                    Z = new AxisZ(xRight, zEnd);
                    Z.FontStyle = FontZ;
                    Z.MaxNumber = SeriesZ;
                    Z.Dis = disZ;
                }
                X.FontStyle = FontX;
                Y.FontStyle = FontY;
                X.MaxNumber = SeriesX;

                Y.MaxNumber = YMaxNum;
                Y.MinNumber = YMinNum;
                Y.PerMax = PerMax;
                X.IsBar = true;
                Y.IsBar = true;
            }

            // The measured category label size is passed to the X axis. For non-Splot charts X is
            // always built as an AxisX, so the cast holds.
            if (_ct.ToString().IndexOf("Splot") == -1)
            {
                ((AxisX)X).CSize = cs;
            }

            if (_usesub && !Is3D && !_usetop && !_useright)
            {
                // The secondary scale is given the opposite edge: the right end of the plot, or
                // for bars its top.
                Y.UseSub = true;//y轴用副轴
                Y.XEnd = xRight;//副轴监听水平长
                if (IsBar)
                {
                    Y.XEnd = yTop; //bar类型的y轴
                }
            }
            // Scales are computed only after their ranges and PerMax are set. Percentage charts
            // use CalculatePerData, and Splot also scales its numeric X axis.
            if (!IsPer)
            {
                Y.CalculateData();
                if (_ct.ToString().IndexOf("Splot") != -1)
                {
                    ((AxisY)X).CalculateData();
                }
            }
            else
            {
                Y.IsPer = true;
                Y.CalculatePerData();
            }
            if (_usetop && !Is3D)
            {
                // The top axis spans the upper edge from yTop to rTop and is a category axis with
                // SeriesX entries by default.
                ExtenX = new AxisX(yTop, rTop);
                ExtenX.MaxNumber = SeriesX;
                if (_ect.ToString().IndexOf("Area") != -1)
                {
                    ExtenX.Align = Position.Left;
                    ((AxisX)ExtenX).IsArea = true;
                    ExtenX.MaxNumber -= 1;
                }
                // For a Bar extra type, the top axis is rebuilt as a numeric scale over the EX
                // range, using percent or plain calculation depending on the type name.
                if (_ect.ToString().IndexOf("Bar") != -1)
                {
                    ExtenX = new AxisY(yTop, rTop);
                    ExtenX.MaxNumber = _EXmax;
                    ((AxisY)ExtenX).MinNumber = _EXmin;
                    ((AxisY)ExtenX).PerMax = _epermax;
                    if (_ect.ToString().IndexOf("Per") != -1)
                    {
                        ((AxisY)ExtenX).IsPer = true;
                        ((AxisY)ExtenX).PerMax = _epermax;
                        ((AxisY)ExtenX).CalculatePerData();
                    }
                    else
                    {
                        ((AxisY)ExtenX).CalculateData();
                    }
                    ((AxisY)ExtenX).IsBar = true;
                }
                ExtenX.FontStyle = FontX;
                ExtenX.DrawOpp = true;
            }
            if (_useright && !Is3D)
            {
                // The right axis spans the right edge from xRight to rTop. It is numeric over the
                // EY range unless the extra type is Bar, in which case it becomes a category axis
                // with SeriesX entries.
                ExtenY = new AxisY(xRight, rTop);
                if (_ect.ToString().IndexOf("Bar") == -1)
                {
                    ExtenY.MaxNumber = _EYmax;
                    ((AxisY)ExtenY).MinNumber = _EYmin;
                    if (_ect.ToString().IndexOf("Per") != -1)
                    {
                        ((AxisY)ExtenY).IsPer = true;
                        ((AxisY)ExtenY).PerMax = _epermax;
                        ((AxisY)ExtenY).CalculatePerData();
                    }
                    else
                    {
                        ((AxisY)ExtenY).CalculateData();
                    }
                }
                else
                {
                    ExtenY = new AxisX(xRight, rTop);
                    ExtenY.MaxNumber = SeriesX;
                    ((AxisX)ExtenY).IsBar = true;
                }
                ExtenY.FontStyle = FontY;
                ExtenY.DrawOpp = true;
            }
        }

        /// <summary>
        /// 生成图片.
        /// </summary>
        internal Bitmap Draw()
        {
            // The bitmap is padded in each direction by twice the back pen width, truncated to an
            // integer.
            int add = (int)BackPen.Width *2;
            Bitmap bit = new Bitmap((int)Width + add, (int)Height + add);
            // The caller owns the returned Bitmap.
            Graphics g = Graphics.FromImage(bit);
            // Locate must run first, because these axes are the ones it builds.
            _x.Draw(g);
            _y.Draw(g);
            if (_is3d)
            {
                _z.Draw(g);
            }
            // Panels and grid are painted after the axes. For category charts, AddOtherLines
            // redraws the X and Y lines at its end so the fills do not cover them.
            AddOtherLines(g);
            if (_useright)//绘画额外y轴
            {
                ExtenY.Draw(g);
                pDrawRight(g);
            }
            if (_usetop)//绘画额外x轴
            {
                ExtenX.Draw(g);
                pDrawTop(g);
            }
            DrawCaption(g);
            g.Dispose();
            return bit;
        }
        /// <summary>
        /// Draws zero reference lines when a value range crosses zero, shifted by pos through
        /// UseTool.AbsoluteP. It uses the axes and corners from Locate.
        /// </summary>
        internal void DrawZero(Graphics g,PointF pos)
        {
            // Nothing is drawn unless the Y minimum or the X minimum is negative.
            if (Y.MinNumber < 0 || _Xmin<0 )
            {
                PointF p = UseTool.AbsoluteP(pos, Zero);
                if (!IsBar)
                {
                    // A horizontal zero line runs from the zero point to the end of the X axis,
                    // with 4-pixel ticks pointing up at each X point.
                    PointF p1 = new PointF(X.EndPoint.X + pos.X, p.Y);
                    g.DrawLine(BackPen, p, p1);
                    for (int i = 0; i < X.Points.Length; i++)
                    {
                        PointF p2 = X.Points[i];
                        p2 = UseTool.AbsoluteP(pos, p2);
                        PointF p22 = new PointF(p2.X, p.Y);
                        PointF p3 = new PointF(p2.X, p.Y - 4);
                        g.DrawLine(BackPen, p22, p3);
                    }
                    if (_is3d)
                    {
                        // In 3D the zero line continues to the back corner, raised by the Y step
                        // height times NegPart.
                        float ydis = _y.Dis*_y.NegPart;

                        PointF p2 =new PointF(zEnd.X, zEnd.Y - ydis);
                        p2 = UseTool.AbsoluteP(pos, p2);
                        g.DrawLine(BackPen, p1, p2);
                    }
                    // A vertical line at the zero point's X spans the whole Y axis.
                    PointF p4 = new PointF(p.X, Y.StartPoint.Y + pos.Y);
                    PointF p5 = new PointF(p.X, Y.EndPoint.Y + pos.Y);
                    g.DrawLine(BackPen, p4, p5);
                }
                else
                {
                    // For bars the zero line is vertical and yH tall, with 4-pixel ticks pointing
                    // right at each category point.
                    PointF p2 = new PointF(p.X,p.Y - yH);
                    g.DrawLine(BackPen, p, p2);
                    for (int i = 0; i < X.Points.Length; i++)
                    {
                        PointF p22 = X.Points[i];
                        p22 = UseTool.AbsoluteP(pos, p22);
                        PointF p11 = new PointF(p.X, p22.Y);
                        PointF p3 = new PointF(p.X + 4, p22.Y);
                        g.DrawLine(BackPen, p11, p3);
                    }
                    if (_is3d)
                    {
                        float ydis = _y.Dis * _y.NegPart;
                        PointF p3 = new PointF(zEnd.X- _y.Height+ydis, zEnd.Y - ((AxisX)_x).Width);
                        p3 =UseTool.AbsoluteP(pos,p3);
                        g.DrawLine(BackPen, p2, p3);
                    }
                }
            }
        }
        #region 绘图
        private void DrawCaption(Graphics g)
        {
            if (_xca.Info != "")
            {
                _xca.Draw(g);
            }
            if (_yca.Info != "")
            {
                _yca.Draw(g);
            }
        }
        /// <summary>
        /// Paints the backdrop or 3D walls and floor, the grid lines and the ticks around the axes.
        /// Each filled shape is also added to its brush's GPath, and the 3D panels and the 2D bar
        /// backdrop reset that path first.
        /// </summary>
        private void AddOtherLines(Graphics g)
        {
            if (!IsBar)
            {
                if (!_is3d)//2d
                {
                    float xEnd = xRight.X;
                    // The backdrop reaches up to the last Y grid point rather than to yTop.
                    PointF p = new PointF(xEnd, Y.Points[Y.Points.Length - 1].Y);
                    PointF[] v = new PointF[] { _zero, xRight, p, yTop };
                    _backbrush.GPath.AddPolygon(v);
                    g.FillPolygon(BackBrush.NBrush, v);

                    // One grid line per Y point runs across to the right edge, followed by 4-pixel
                    // upward ticks on each X point and a closing right border.
                    for (int i = 0; i < Y.Points.Length; i++)
                    {
                        PointF pp = new PointF(xEnd, Y.Points[i].Y);
                        g.DrawLine(BackPen, Y.Points[i], pp);
                    }
                    for (int i = 0; i < X.Points.Length; i++)
                    {
                        PointF pp = new PointF(X.Points[i].X, X.Points[i].Y - 4);
                        g.DrawLine(X.PenStyle, X.Points[i], pp);
                    }
                    g.DrawLine(BackPen, xRight, p);
                }
                else if (_is3d)
                {
                    // 3D walls: p is the back-left floor corner (zEnd shifted left by the plot
                    // width), pz sits above it, and pw is the top of the back-right edge.
                    PointF p = new PointF(zEnd.X - xW, zEnd.Y);
                    PointF pz = new PointF(p.X, p.Y - yH);
                    PointF pw = new PointF(zEnd.X, pz.Y);
                    // With several Z series, the back corner is rebuilt from the origin along the
                    // same diagonal as xRight to zEnd. dis is the length of that diagonal and h
                    // its angle, which is negative because zEnd lies higher on screen.
                    float dis = UseTool.TDistance(xRight, zEnd);
                    double h = Math.Asin((zEnd.Y - xRight.Y) / dis);
                    if (SeriesZ > 1)
                    {
                        p = new PointF(_zero.X + dis * (float)Math.Cos(h), _zero.Y + dis * (float)Math.Sin(h));
                        pz = new PointF(p.X, p.Y - yH);
                        pw = new PointF(zEnd.X, zEnd.Y - yH);
                    }
                    // The left wall and back wall use BackBrush; the floor uses BaseBrush.
                    PointF[] zcenter = new PointF[] { _zero, p, pz, yTop };
                    PointF[] zback = new PointF[] { p, pz, pw, zEnd };
                    PointF[] zbase = new PointF[] { _zero, p, zEnd, xRight };
                    this._backbrush.GPath.Reset();
                    this._backbrush.GPath.AddPolygon(zcenter);
                    g.FillPolygon(BackBrush.NBrush, zcenter);
                    this._backbrush.GPath.Reset();
                    this._backbrush.GPath.AddPolygon(zback);
                    g.FillPolygon(BackBrush.NBrush, zback);
                    this._basebrush.GPath.Reset();
                    this._basebrush.GPath.AddPolygon(zbase);
                    g.FillPolygon(BaseBrush.NBrush, zbase);

                    // yn is the pixel spacing between Y grid steps: the axis height divided by the
                    // number of steps. Height 200, Max 100 and IncreaseNum 20 give 5 steps of 40;
                    // with MinNumber -20 the range is 120, giving 6 steps of about 33.3.
                    float yn = (float)(Y.Height / (Y.Max / Y.IncreaseNum));
                    if (Y.MinNumber < 0)
                    {
                        yn = (float)(Y.Height / ((Y.Max - Y.MinNumber) / Y.IncreaseNum));
                    }
                    // Each grid line runs from a Y tick across the left wall to its back edge and
                    // then along the back wall, and a 4-pixel tick points into the plot.
                    for (int i = 0; i < Y.Points.Length; i++)
                    {
                        PointF xp = new PointF(p.X, p.Y - i * yn);
                        PointF zp = new PointF(zEnd.X, zEnd.Y - i * yn);
                        PointF wp = new PointF(Y.Points[i].X + 4, Y.Points[i].Y);
                        g.DrawLine(BackPen, Y.Points[i], xp);
                        g.DrawLine(BackPen, xp, zp);
                        g.DrawLine(BackPen, Y.Points[i], wp);
                    }
                    for (int i = 0; i < X.Points.Length; i++)
                    {
                        PointF xp = new PointF(X.Points[i].X, X.Points[i].Y - 4);
                        g.DrawLine(X.PenStyle, X.Points[i], xp);
                    }
                    for (int i = 0; i < Z.Points.Length; i++)
                    {
                        PointF zp = new PointF(Z.Points[i].X, Z.Points[i].Y - 4);
                        g.DrawLine(Z.PenStyle, Z.Points[i], zp);
                    }
                    // Outlines the back edge of the left wall, the floor edges and the back-right
                    // vertical.
                    g.DrawLine(BackPen, _zero, p);
                    g.DrawLine(BackPen, p, pz);
                    g.DrawLine(BackPen, p, zEnd);
                    g.DrawLine(BackPen, zEnd, pw);
                    g.DrawLine(Z.PenStyle, xRight, zEnd);
                }
                // Redraws the main axis lines over the fills.
                g.DrawLine(X.PenStyle, _zero, xRight);
                g.DrawLine(Y.PenStyle, _zero, yTop);
            }
            else
            {
                if (!_is3d)//2d
                {
                    // Bar 2D: grid lines run vertically from each value point up to the top edge,
                    // and category ticks point right.
                    float xEnd = yTop.Y;
                    PointF p = new PointF(Y.Points[Y.Points.Length - 1].X, xEnd);
                    PointF[] v = new PointF[] { _zero, xRight, p, yTop };
                    _backbrush.GPath.Reset();
                    _backbrush.GPath.AddPolygon(v);
                    g.FillPolygon(BackBrush.NBrush, v);
                    for (int i = 0; i < Y.Points.Length; i++)
                    {
                        PointF pp = new PointF(Y.Points[i].X, xEnd);
                        g.DrawLine(BackPen, Y.Points[i], pp);
                    }
                    for (int i = 0; i < X.Points.Length; i++)
                    {
                        PointF pp = new PointF(X.Points[i].X + 4, X.Points[i].Y);
                        g.DrawLine(X.PenStyle, X.Points[i], pp);
                    }
                    g.DrawLine(BackPen, _zero, yTop);
                    g.DrawLine(BackPen, yTop, p);
                }
                else
                {
                    // Bar 3D uses the same walls and floor, with the value grid stepped
                    // horizontally by yn along the floor and up the back wall.
                    PointF p = new PointF(zEnd.X - xW, zEnd.Y);
                    PointF pz = new PointF(p.X, p.Y - yH);
                    PointF pw = new PointF(zEnd.X, zEnd.Y - yH);
                    PointF[] zcenter = new PointF[] { _zero, yTop, pz, p };
                    PointF[] zback = new PointF[] { pz, pw, zEnd, p };
                    PointF[] zbase = new PointF[] { _zero, xRight, zEnd, p };
                    
                    this._backbrush.GPath.Reset();
                    this._backbrush.GPath.AddPolygon(zcenter);
                    g.FillPolygon(BackBrush.NBrush, zcenter);
                    this._backbrush.GPath.Reset();
                    this._backbrush.GPath.AddPolygon(zback);
                    g.FillPolygon(BackBrush.NBrush, zback);
                    this._basebrush.GPath.Reset();
                    this._basebrush.GPath.AddPolygon(zbase);
                    g.FillPolygon(BaseBrush.NBrush, zbase);


                    float yn = (float)(Y.Height / (Y.Max / Y.IncreaseNum));
                    if (Y.MinNumber < 0)
                    {
                        yn = (float)(Y.Height / ((Y.Max - Y.MinNumber) / Y.IncreaseNum));
                    }
                    for (int i = 0; i < Y.Points.Length; i++)
                    {
                        PointF xp = new PointF(p.X + i * yn, p.Y);
                        PointF zp = new PointF(pz.X + i * yn, pz.Y);
                        PointF wp = new PointF(Y.Points[i].X , Y.Points[i].Y- 4);
                        g.DrawLine(BackPen, Y.Points[i], xp);
                        g.DrawLine(BackPen, xp, zp);
                        g.DrawLine(BackPen, Y.Points[i], wp);
                    }
                    for (int i = 0; i < X.Points.Length; i++)
                    {
                        PointF xp = new PointF(_zero.X + 4, X.Points[i].Y);
                        g.DrawLine(BackPen, X.Points[i], xp);
                    }
                    g.DrawLine(BackPen, _zero, yTop);
                    g.DrawLine(BackPen, yTop, pz);
                    g.DrawLine(BackPen, pz, p);
                    g.DrawLine(BackPen, pz, pw);
                }
            }
        }

        /// <summary>
        /// Adds 4-pixel ticks pointing left into the plot at each point of the right axis.
        /// </summary>
        private void pDrawRight(Graphics g)
        {
            PointF[] ss = this.ExtenY.Points;
            PointF[] pp = ss;
            for (int i = 0; i < pp.Length; i++)
            {
                PointF mmmp = pp[i];
                PointF endPos = new PointF(mmmp.X - 4, mmmp.Y);
                g.DrawLine(this.BackPen, mmmp, endPos);
            }
        }
        /// <summary>
        /// Adds 4-pixel ticks pointing down into the plot at each point of the top axis.
        /// </summary>
        private void pDrawTop(Graphics g)
        {
            PointF[] ss = this.ExtenX.Points;
            PointF[] pp = ss;
            for (int i = 0; i < pp.Length; i++)
            {
                PointF mmmp = pp[i];
                PointF endPos = new PointF(mmmp.X, mmmp.Y+4);
                g.DrawLine(this.BackPen, mmmp, endPos);
            }
        }
        #endregion
        #endregion
    }
}
