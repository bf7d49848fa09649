/*
 * Chart parts drawn with GDI+: a legend, category data and the X axis. Legend gathers series
 * through AddSeries. Adjust then measures the names, sizes the legend within its maximum size and
 * copies the entries to an array. Draw paints them into a new bitmap using that array and the grid
 * values Adjust sets, so Adjust must run first. Category draws its Entity list, and AxisX draws
 * its line plus one label per tick, along X or upward when IsBar is set, recording each tick in
 * Points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
namespace Kingdee.Web.UI.WebControls.Chart
{
	#region 图例类
	/// <summary>
	/// Legend 图例类
	/// </summary>
	public class Legend
	{
		private int _width = 0;
	    /// <summary>
	    /// 宽度属性
	    /// </summary>
	    public int Width
	    {
	        get { return _width; }
	        set
	        {
				// Setting the width also sets the maximum, so after Adjust assigns Width, any
				// later Adjust is bounded by that result and not by the constructor's limit.
				_width = value;
				_maxwidth = value;
			}
	    }
	    private int _height = 0;
	    /// <summary>
	    /// 高度属性
	    /// </summary>
	    public int Height
	    {
	        get { return _height; }
	        set
	        {
				// The same coupling applies to height: the maximum follows every assignment.
				_height = value;
				_maxheight = value;
			}
	    }
	    private int _maxheight = 100;
		private int _maxwidth = 100;
		/// <summary>
		/// Series in the order added; Adjust measures them in place and copies them to _sinfos,
		/// which Draw reads.
		/// </summary>
		ArrayList arrSeries = new ArrayList();
		private SeInfo[] _sinfos;
		internal SeInfo[] SeriesInfos
		{
			get { return _sinfos; }
			set { _sinfos = value; }
		}
		private Position _align = Position.Right;
		private Pen _borderstyle = new Pen(Color.Black,1);

	    /// <summary>
	    /// 图例的边框属性
	    /// </summary>
	    public Pen BorderStyle
	    {
	        get { return _borderstyle; }
	        set { _borderstyle = value; }
	    }

		private Font _fontstyle = new Font("Arial",9);
	    /// <summary>
	    /// 文字风格属性
	    /// </summary>
	    internal Font FontStyle
	    {
	        get { return _fontstyle; }
	        set { _fontstyle = value; }
	    }
	    private Color _fontcolor = Color.Black;
	    /// <summary>
	    /// 文字颜色
	    /// </summary>
	    public Color FontColor
	    {
	        get { return _fontcolor; }
	        set { _fontcolor = value; }
	    }
	    private Brush _backbrush;
	    /// <summary>
	    /// 图例的背景画刷属性
	    /// </summary>
	    public Brush BackBrush
	    {
	        get { return _backbrush; }
	        set { _backbrush = value; }
	    }
		private Point _pos = new Point(0,0);

		/// <summary>
		/// 图例的对齐方式属性
		/// </summary>
		public Position Align
		{
			get { return _align; }
			set { _align = value; }
		}
		internal int MaxHeight
		{
			get {return _maxheight;}
			set{ _maxheight = value;}
		}
		internal int MaxWidth
		{
			get {return _maxwidth;}
			set{ _maxwidth = value;}
		}
		internal Point Pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		/// <summary>
		/// Grid values for top and bottom layouts, set only by Adjust: columns per row, row count,
		/// height of one row and width of one entry.
		/// </summary>
		int MaxCol;
		int MaxRow;
		float perH;
		float MaxLen;
		/// <summary>
		/// 缺省构造函数
		/// </summary>
		public Legend()
		{
			_backbrush = new SolidBrush(Color.White);
		}
		/// <summary>
		/// These limits are what Adjust clamps the legend size to, until Width or Height is
		/// assigned.
		/// </summary>
		public Legend(int maxwidth,int maxheight):this()
		{
			_maxwidth = maxwidth;
			_maxheight = maxheight;
		}
		internal void AddSeries(string strSeName, ChartType ct,KDBrush b,Pen p,int index)
		{
			arrSeries.Add(new SeInfo(strSeName, ct,b,p,index));
		}
		internal Bitmap Draw()
		{
			// Width and Height come from Adjust; with no series a side legend gets height 0, and
			// Bitmap throws an ArgumentException for a zero size.
			Bitmap b = new Bitmap(Width, Height);
			Graphics g = Graphics.FromImage(b);
			g.FillRectangle(_backbrush, 0, 0, Width, Height);
			// The count comes from the list while entries are read from _sinfos, so they match
			// only if no series was added since the last Adjust.
			int count = arrSeries.Count;
			// Entries start 2 pixels below the top edge.
			float ys = 2;
			float xs = 0;
			float iconWidth = UseTool.GetStrSpace("■", FontStyle);
			float lineHeight = FontStyle.Height;

			if (Align == Position.Left || Align == Position.Right)
			{
				for(int i=0;i<count;i++)
				{
					SeInfo info = _sinfos[i];
					string strSE = info.SeName;
	
					PointF pfx = new PointF(iconWidth/2,ys+lineHeight/2);
					int n = 0;
					// Only series types whose enum name contains Splot or Break pass their Index
					// to DrawIcon; all others pass 0. Line and Curve types set DrawIcon's last
					// flag to true.
					if (info.SeType.ToString().IndexOf("Splot") != -1 || info.SeType.ToString().IndexOf("Break") != -1)
						n = info.Index;
					if (info.SeType.ToString().IndexOf("Line") != -1 || info.SeType.ToString().IndexOf("Curve") != -1)
						UseTool.DrawIcon(g,pfx,n,FontStyle,info.PenStyle,info.SeType,info.ForeBrush,true);
					else
						UseTool.DrawIcon(g,pfx,n,FontStyle,info.PenStyle,info.SeType,info.ForeBrush,false);
					// Text starts right after the icon, inside the box Adjust measured for this
					// entry.
					RectangleF rf = new RectangleF(iconWidth,ys,info.CS.Width-iconWidth/2,info.CS.Height);
					StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
					sf.LineAlignment = StringAlignment.Center;
					g.DrawString(strSE , FontStyle ,new SolidBrush(FontColor),rf,sf);

					// Entries stack by each one's own measured height.
					ys += info.CS.Height;
				}
			}
			else if (Align == Position.Bottom || Align == Position.Top)
			{
				int j = 0;
				while (j < count)
				{
					SeInfo info = _sinfos[j];
					// Entries fill a grid row by row: the column is j modulo MaxCol, and columns
					// are one longest-entry width plus 2 pixels apart. With MaxCol 3, entries 0 to
					// 2 share the first row and entry 3 starts the second.
					float cols = j%MaxCol;
					xs = cols * (MaxLen+2);
					PointF pfx = new PointF(xs+iconWidth/2,ys+lineHeight/2);
					int n = 0;
					if (info.SeType.ToString().IndexOf("Splot") != -1 || info.SeType.ToString().IndexOf("Break") != -1)
						n = info.Index;
                    if (info.SeType.ToString().IndexOf("Line") != -1 || info.SeType.ToString().IndexOf("Curve") != -1)
                        UseTool.DrawIcon(g, pfx, n, FontStyle, info.PenStyle, info.SeType, info.ForeBrush, true);
                    else
                        UseTool.DrawIcon(g, pfx, n, FontStyle, info.PenStyle, info.SeType, info.ForeBrush, false);
					RectangleF rf = new RectangleF(xs+iconWidth,ys,MaxLen,perH);
					StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
					g.DrawString(info.SeName, FontStyle ,new SolidBrush(FontColor),rf,sf);
					j++;
					// After every MaxCol entries, the next row starts one row height lower.
					if (j%MaxCol==0&&j>0)
					{
						ys += perH;
						xs = 0;
					}
				}
			}

			// Only the Graphics is released; the bitmap goes to the caller.
			g.Dispose();
			return b;
		}
		
		internal void Adjust()
		{
			int count = arrSeries.Count;
			// Every name is measured within the current maximum legend size.
			SizeF sf = new SizeF(_maxwidth,_maxheight);
			System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
			float maxw = 0;
			float totalh = 0;
			// A side legend is one column: its width is the widest name plus icon and its height
			// the sum of all heights. Each measured size is stored on its entry for Draw.
			if (Align == Position.Left || Align == Position.Right)
			{
				for(int i=0;i<count;i++)
				{
					SeInfo sinfo = (SeInfo)arrSeries[i];
					string strname = sinfo.SeName + "■";
					CommentSize cs = UseTool.GetCS(strname,FontStyle,sf,stringFormat);
					if (maxw < cs.Width)
						maxw = cs.Width;
					totalh += cs.Height;
					((SeInfo)arrSeries[i]).CS = cs;
				}
			}
			else if (Align == Position.Bottom || Align == Position.Top)
			{
				// Top and bottom legends size every cell by the name with the most characters,
				// plus the icon.
				string strmax = this.GetMaxStr();
				CommentSize cs = UseTool.GetCS(strmax+"■",FontStyle,sf,stringFormat);
				maxw = cs.Width;
				// Columns are the largest count up to 4 whose total width plus 5 still fits. With
				// a 60-wide cell and a limit of 200, 65, 125 and 185 fit but 245 does not, so cols
				// is 3. If none fit it is raised to 1, and it never exceeds the entry count.
				int cols = 4;
				for (int i=1;i<5;i++)
				{
					if (maxw*i + 5 > _maxwidth)
					{
						cols = i-1;
						break;
					}
				}
				if (cols == 0)
					cols = 1;
				if (cols > count)
					cols = count;
				maxw = maxw * cols;
				MaxLen = cs.Width;
				MaxCol = cols;
				// Rows round up: 7 entries in 3 columns need 3 rows.
				MaxRow = (int)Math.Ceiling(count/(double)cols);
				totalh = cs.Height*MaxRow;
				perH = cs.Height;
			}
			
			// Ten pixels of padding are added before both sides are clamped to the maximum.
			maxw += 10;
			if ( maxw > _maxwidth)
				maxw = _maxwidth;
			if ( totalh > _maxheight)
				totalh = _maxheight;
			Width = (int)maxw;
			Height = (int)totalh;
			
			// The copy to the array comes last, after each entry's size is stored.
			pChangeToArray();
		}
		private void pChangeToArray()
		{
			int count = arrSeries.Count;
			_sinfos = new SeInfo[count];
			for (int i=0; i<count; i++)
			{
				_sinfos[i] = (SeInfo)arrSeries[i];
			}
		}
		/// <summary>
		/// Compares character counts, not drawn widths. On a tie the first name wins, and an empty
		/// list gives an empty string.
		/// </summary>
		private string GetMaxStr()
		{
			string longest = "";
			for (int i=0; i<arrSeries.Count; i++)
			{
				string seName = ((SeInfo)arrSeries[i]).SeName;
				if ( seName.Length > longest.Length)
					longest = seName;
			}
			return longest;
		}
	}
		#region series类
	public class SeInfo
	{
		public string SeName;
		public ChartType SeType;
		public KDBrush ForeBrush;
		/// <summary>
		/// Starts empty; Adjust fills it for side legends, and Draw uses it there for the text box.
		/// </summary>
		public CommentSize CS;
		public Pen PenStyle;
		public int Index;
		public SeInfo(string sename,ChartType ct,KDBrush b,Pen p,int index)
		{
			SeName = sename;
			SeType = ct;
			ForeBrush = b;
			CS = new CommentSize();
			PenStyle = p;
			Index = index;
		}
	}
	#endregion
	#endregion
	#region 元数据类
	/// <summary>
	/// Category 元数据类
	/// </summary>
	public class Category
	{
		private BrushType _btype;
	    /// <summary>
	    /// 图例的画布类型
	    /// </summary>
	    public BrushType BType
	    {
	        get { return _btype; }
	        set { _btype = value; }
	    }

	    private ChartType _ctype;
	    /// <summary>
	    /// 图形类型属性
	    /// </summary>
	    public ChartType CType
	    {
	        get { return _ctype; }
	        set { _ctype = value; }
	    }
	    private Pen _penstyle = new Pen(Color.Black, 9);
	    /// <summary>
	    /// 画笔风格属性
	    /// </summary>
	    public Pen PenStyle
	    {
	        get { return _penstyle; }
	        set { _penstyle = value; }
	    }
	    private int _index;
	    /// <summary>
	    /// 图例的序数属性
	    /// </summary>
	    public int Index
	    {
	        get { return _index; }
	        set { _index = value; }
	    }
	    private float _zdis;
	    /// <summary>
	    /// 图例的Z值属性
	    /// </summary>
	    public float ZDis
	    {
	        get { return _zdis; }
	        set { _zdis = value; }
	    }
	    private float _totalcount;
	    /// <summary>
	    /// 图例的计数属性
	    /// </summary>
	    public float TotalCount
	    {
	        get { return _totalcount; }
	        set { _totalcount = value; }
	    }
	    private Color _fcolor = Color.Orange;
	    /// <summary>
	    /// 图例的填充颜色属性
	    /// </summary>
	    public Color FillColor
	    {
	        get { return _fcolor; }
	        set { _fcolor = value; }
	    }
	    private Color _tcolor = Color.White;
	    /// <summary>
	    /// 图例中的目标填充颜色属性
	    /// </summary>
	    public Color ToColor
	    {
	        get { return _tcolor; }
	        set { _tcolor = value; }
	    }
	    private float _fmax;
	    /// <summary>
	    /// 图例中的最大值
	    /// </summary>
	    public float Max
	    {
	        get { return _fmax; }
	        set { _fmax = value; }
	    }
	    private float _fmin;
	    /// <summary>
	    /// 图例中的最小值
	    /// </summary>
	    public float Min
	    {
	        get { return _fmin; }
	        set { _fmin = value; }
	    }
	    private string _name;
	    /// <summary>
	    /// 图例的名称
	    /// </summary>
	    public string Name
	    {
	        get { return _name; }
	        set { _name = value; }
	    }
	    private ArrayList arrs = new ArrayList();
	    /// <summary>
	    /// 图例中的实例集属性
	    /// </summary>
	    public ArrayList Entities
	    {
	        get { return arrs; }
	        set { arrs = value; }
	    }
	    private bool _is3d;
	    /// <summary>
	    /// 图例是否3d
	    /// </summary>
	    public bool Is3D
	    {
	        get { return _is3d; }
	        set { _is3d = value; }
	    }
		/// <summary>
		/// 缺省构造函数
		/// </summary>
		public Category()
		{
		}

		/// <summary>
		/// 绘制
		/// </summary>
		/// <param name="g"></param>
		public void Draw(Graphics g)
		{
			// Every item must be an Entity. They are drawn in list order, so later ones paint over
			// earlier ones.
			for (int i=0; i<arrs.Count; i++)
			{
				Entity e = (Entity)this.arrs[i];
				e.Draw(g);
			}
		}
		/// <summary>
		/// Each read builds a new brush from FillColor. Only SolidBrush is handled, so any other
		/// BType gives null.
		/// </summary>
		public Brush SeriesBrush
		{
			get 
			{
				return GetBrush();
			}
		}
		private Brush GetBrush()
		{
			Brush b = null;
			switch(BType)
			{
				case BrushType.SolidBrush:
					b = new SolidBrush(FillColor);
					break;
			}
			return b;
		}
	}
	#endregion
	#region 轴类
	/// <summary>
	/// Axis 轴类
	/// </summary>
	public abstract class Axis
	{
		protected float _x1;
		protected float _y1;
		protected float _x2;
		protected float _y2;

		protected double _maxnum;
	    /// <summary>
	    /// Axis maxnum属性
	    /// </summary>
	    internal double MaxNumber
		{
			get { return _maxnum; }
			set { _maxnum = value; }
		}

		protected float _maxlen;
		protected double d;
		protected double inrnum;

		protected int iPartNum;	//分段数
		protected Position _align = Position.Center;

		/// <summary>
		/// 对齐方式
		/// </summary>
		public Position Align
		{
			get { return _align; }
			set { _align = value; }
		}
		protected float _dis;
		/// <summary>
		/// 每个数据坐标之间的距离
		/// </summary>
		internal virtual float Dis
		{
			// The base returns 0 and ignores assignment; AxisX overrides the getter.
			get { return 0;}
			set {}
		}

		protected bool _drawopp;	//是否绘制另一侧 （X or Y）
		
		internal Font FontStyle = new Font("Arial",9);
		/// <summary>
		/// 轴文字颜色属性
		/// </summary>
		public Color FontColor = Color.Black;
	    /// <summary>
	    /// 绘制轴的画笔属性
	    /// </summary>
	    public Pen PenStyle = new Pen(Color.Black, 1);
	    /// <summary>
		/// 构造函数（PointF,PointF）
		/// </summary>
		public Axis(PointF sPoint,PointF ePoint)
		{
			_x1 = sPoint.X;
			_y1 = sPoint.Y;
			_x2 = ePoint.X;
			_y2 = ePoint.Y;
			// The axis length is the straight distance between the end points: from (0,0) to
			// (30,40) it is 50.
			_maxlen = (float)Math.Sqrt((_x1-_x2)*(_x1-_x2)+(_y1-_y2)*(_y1-_y2));
			_p_start = sPoint;
			_p_end = ePoint;
		}

		/// <summary>
		/// 构造函数(float,float,float,float)
		/// </summary>
		public Axis(float x1,float y1,float x2,float y2)
		{
			_x1 = x1;
			_y1 = y1;
			_x2 = x2;
			_y2 = y2;
			_maxlen = (float)Math.Sqrt((_x1-_x2)*(_x1-_x2)+(_y1-_y2)*(_y1-_y2));
			_p_start = new PointF(x1,y1);
			_p_end = new PointF(x2,y2);
		}

	    internal bool DrawOpp
	    {
	        get { return _drawopp; }
	        set { _drawopp = value; }
	    }
	    /// <summary>
	    /// Filled by AxisX drawing, one point per tick.
	    /// </summary>
	    internal PointF[] Points;
	    /// <summary>
	    /// Switches AxisX.DrawPart to ticks running upward from the start point.
	    /// </summary>
	    internal bool IsBar;
	    protected PointF _p_start;
		/// <summary>
		/// 轴的起始点
		/// </summary>
		internal PointF StartPoint
		{
			get
			{
				return _p_start;
			}
			set
			{
				_p_start = value;
			}
		}

		protected PointF _p_end;
		/// <summary>
		/// 轴的终点
		/// </summary>
		internal PointF EndPoint
		{
			get
			{
				return _p_end;
			}
			set
			{
				_p_end = value;
			}
		}

		internal abstract void Draw(Graphics g);
	}

	/// <summary>
	/// AxisX X轴
	/// </summary>
	public class AxisX : Axis
	{
		private bool _isarea;
	    /// <summary>
	    /// AxisX ISArea属性
	    /// </summary>
	    internal bool IsArea
	    {
	        get { return _isarea; }
	        set { _isarea = value; }
	    }

	    /// <summary>
	    /// 图例布局
	    /// </summary>
	    internal override float Dis
		{
			get 
			{ 
					// Spacing of one tick is the axis length divided by MaxNumber, so 300 over 6
					// gives 50.
					return (float)(_maxlen/MaxNumber);
			}
		}

		private string[] _categorynames;
	    /// <summary>
	    /// AxisX 图例名称属性
	    /// </summary>
	    internal string[] CategoryNames
	    {
	        get
	        {
	            return _categorynames;
	        }
	        set
	        {
	            _categorynames = value;
	        }
	    }
	    private CommentSize _cs;
	    /// <summary>
	    /// CSize属性
	    /// </summary>
	    internal CommentSize CSize
	    {
	        get { return _cs; }
	        set { _cs = value; }
	    }
	    /// <summary>
		/// 构造函数(PointF,PointF);
		/// </summary>
		public AxisX(PointF sPoint,PointF ePoint):base(sPoint,ePoint)
		{
		}

		/// <summary>
		/// 构造函数（float,float,float,float）
		/// </summary>
		public AxisX(float x1,float y1,float x2,float y2):base(x1,y1,x2,y2)
		{

		}
		
		internal float Width
		{
			get
			{
				return _maxlen;
			}
		}

		/// <summary>
		/// 绘制
		/// </summary>
		internal override void Draw(Graphics g)
		{
			//线
			g.DrawLine(this.PenStyle,_x1,_y1,_x2,_y2);

			DrawPart(g);
		}
		/// <summary>
		/// 画坐标和值
		/// </summary>
		/// <param name="g"></param>
		private void DrawPart(Graphics g)
		{
			// Ticks split the whole axis length into MaxNumber equal slots; Points is rebuilt on
			// every draw with one entry per tick.
			float dis = (float)(this.Width/this.MaxNumber);
			Points = new PointF[(int)MaxNumber];
			float strhei = FontStyle.Height;
			if (!IsBar)
			{
                // Tick i sits at the right end of slot i, so with length 300 and 6 slots the ticks
                // fall at 50, 100 and so on up to 300 past the start.
                for (int i = 1; i <= MaxNumber; i++)
                {
                    float len = dis * i;
                    float x1 = _x1 + len;
                    float y1 = _y1;
                    Points[i - 1] = new PointF(x1, y1);
                    float strwid = UseTool.GetStrSpace(i.ToString(), FontStyle);

                    //绘制坐标轴下面线的数值

                    if (!_drawopp)
                    {
                        //绘制图例
                        string strname = _categorynames[i - 1];
                        // The label box starts at the slot's left edge and is at least one slot
                        // wide.
                        float gwid = _cs.Width > dis ? _cs.Width : dis;
                        RectangleF rft = new RectangleF(x1 - dis, y1 + 5, gwid, _cs.Height);
                        // This is the StringFormat object held by CSize, so setting Alignment here
                        // changes it for later labels and for every other reader of CSize.
                        System.Drawing.StringFormat sf = _cs.SFormat;
                        switch (Align)
                        {
                            case Position.Left:
                                sf.Alignment = StringAlignment.Near;
                                rft = new RectangleF(x1 - dis - _cs.Width / 2, y1 + 5, gwid, _cs.Height);
                                break;
                            case Position.Right:
                                sf.Alignment = StringAlignment.Far;
                                rft = new RectangleF(x1 - _cs.Width / 2, y1 + 5, gwid, _cs.Height);
                                break;
                        }
                        g.DrawString(strname, FontStyle, new SolidBrush(FontColor), rft, sf);
                    }
                    else
                    {
                        // In opposite mode the numbers 1 to MaxNumber go above the line, at the
                        // slot's start, middle or end by Align; any other Align draws nothing.
                        switch (Align)
                        {
                            case Position.Left:
                                g.DrawString(i.ToString(), FontStyle, new SolidBrush(FontColor), x1 - dis - strwid / 2, y1 - strhei - 5);
                                break;
                            case Position.Center:
                                g.DrawString(i.ToString(), FontStyle, new SolidBrush(FontColor), x1 - dis / 2 - strwid / 2, y1 - strhei - 5);
                                break;
                            case Position.Right:
                                g.DrawString(i.ToString(), FontStyle, new SolidBrush(FontColor), x1 - strwid / 2, y1 - strhei - 5);
                                break;
                        }
                    }
                }
                // Area charts get one more label at the axis end: either the name at index
                // MaxNumber, so CategoryNames then needs MaxNumber + 1 entries, or the number
                // MaxNumber + 1.
                if (IsArea)
				{
					double dgg = this.MaxNumber + 1;
					float wid = UseTool.GetStrSpace(dgg.ToString(),FontStyle);
					float x1 = _x2-wid/2;
					if (!_drawopp)
					{ 
					string strname = _categorynames[(int)MaxNumber];
					float gwid = _cs.Width > dis ? _cs.Width : dis;
											
					StringFormat sf = _cs.SFormat;
					sf.Alignment = StringAlignment.Near;
		
					RectangleF rft = new RectangleF(_x2-_cs.Width/2,_y1 + 5,gwid,_cs.Height);
					g.DrawString(strname,FontStyle,new SolidBrush(this.FontColor),rft,sf);
					}
					else
						g.DrawString((MaxNumber + 1).ToString(),FontStyle,new SolidBrush(FontColor),x1,_y1 - strhei - 5);
				}
			}
			else
			{
				// Bar layout moves up from the start point one spacing per tick, with category
				// labels in a box that ends 2 pixels left of the axis.
				for(int i=1; i<=this.MaxNumber; i++)
				{
					float x1 = _x1;
					float y1 = _y1 - i*dis;
					float wid = UseTool.GetStrSpace(i.ToString(),FontStyle);
					Points[i-1] = new PointF(x1,y1);
					if (!_drawopp)
					{
						string strname = _categorynames[i-1];
						float gwid = _cs.Height;						

						StringFormat sf = _cs.SFormat;
		
						RectangleF rft = new RectangleF(x1 - 2 - _cs.Width,y1 + dis/2 - gwid/2,_cs.Width,gwid);
						// Left centres a label on the slot's lower edge, Center on the slot middle
						// and Right on the tick itself.
						switch(Align)
						{
							case Position.Left:
								rft = new RectangleF(x1 - 2 - _cs.Width,y1 + dis - gwid/2,_cs.Width,gwid);
								break;
							case Position.Center:
								rft = new RectangleF(x1 - 2 - _cs.Width,y1 + dis/2 - gwid/2,_cs.Width,gwid);
								break;
							case Position.Right:
								rft = new RectangleF(x1 - 2 - _cs.Width,y1- gwid/2,_cs.Width,gwid);
								break;
						}
						
						g.DrawString(strname,FontStyle,new SolidBrush(FontColor),rft,sf);
					}
					else
					{
						switch(Align)
						{
							case Position.Left:
								g.DrawString(i.ToString(),FontStyle,new SolidBrush(FontColor),x1 + 2 ,y1 + dis - strhei/2);
								break;
							case Position.Center:
								g.DrawString(i.ToString(),FontStyle,new SolidBrush(FontColor),x1 + 2 ,y1 + dis/2 - strhei/2);
								break;
							case Position.Right:
								g.DrawString(i.ToString(),FontStyle,new SolidBrush(FontColor),x1 + 2 ,y1 - strhei/2);
								break;
						}
					}
				}
			}
		}
	
		/// <summary>
		/// 获得角度
		/// </summary>
		/// <returns></returns>
		private double GetAngle()
		{
			// Gives the slope in radians between 0 and pi/2, ignoring direction; a vertical axis
			// of nonzero length divides to infinity and yields pi/2.
			double ag = 0;
			double jc = Math.Abs(_y2-_y1);	//高度
			double dc = Math.Abs(_x2-_x1);	//长
			ag = Math.Atan(jc/dc);
			return ag;			
		}
	}
	#endregion
}
