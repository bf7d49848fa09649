/*
 * Builds a chart image from a two-dimensional object array. The constructor parses the array into
 * labels and numbers, and creates the legend, the Sharp2D plot and the caption. The caller then
 * runs InitLegend, InitCoordinate and InitSharp in that order. InitLegend lays out the caption and
 * legend and, for non-Pie types, creates the Coordinate. InitCoordinate copies the plot's ranges
 * into the axes and places them. InitSharp feeds the axis geometry back into the plot. Draw,
 * reached through SaveToMemory or SaveToFile, then layers all parts onto one bitmap.
 */
namespace Kingdee.Web.UI.WebControls.Chart
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using System.IO;

	public class Chart
	{
		private int _width;
		private int _height;
		private Sharp2D _sharp;
		private Coordinate _coor;
		private Legend _leg;
		private Caption _capt;
		private ChartType _ct;
		private KDBrush _backbrush;
		/// <summary>
		/// Series names (arrSName) and category names (arrCName) come from the input's header
		/// cells, or are generated when the array has no string headers.
		/// </summary>
		private string[] arrSName,arrCName;
		private double[,] arrNum;
		/// <summary>
		/// Plot area size worked out by InitLegend. It is used as the Coordinate size, or as the
		/// Sharp2D size for Pie types.
		/// </summary>
		private float swidth,sheight;
		private Font _fontstyle=new Font("Arial",12f),_fontx=new Font("Arial",12f),_fonty=new Font("Arial",12f),_fontz=new Font("Arial",12f),_fontl=new Font("Arial",12f),_fontt=new Font("Arial",12f);
		private bool bFLisStr;
		private bool bFCisStr;
		private BrushType _bbt=BrushType.LinearGradientBrush;

		/// <summary>
		/// The caption built inside InitChart is replaced here by one that is half the chart
		/// height.
		/// </summary>
		public Chart(int width,int height,ChartType ct,ref object[,] arrObj)
		{
			_width = width;
			_height = height;
			_ct = ct;
			InitChart(ref arrObj);
			_capt = new Caption(width,(int)(height/2));

		}
		#region property
		public int Width
		{
			get{return _width;}
			set{_width = value;}
		}

		public int Height
		{
			get{return _height;}
			set{_height = value;}
		}

		public KDBrush BackBrush
		{
			get{return _backbrush;}
			set{_backbrush = value;}
		}

		public ChartType ChartType
		{
			get{return _ct;}
			set{_ct = value;}
		}

		public Sharp2D Sharp
		{
			get{return _sharp;}
		}

		public Coordinate Coordinate
		{
			get{return _coor;}
		}

		public Legend Legend
		{
			get{return _leg;}
		}
		public Caption TopCaption
		{
			get{return _capt;}
		}

		public Font FontStyle
		{
			get{return _fontstyle;}
			// Setting the common font also overwrites the axis, legend and caption fonts, so set
			// any one of those after this to keep it.
			set{_fontstyle = value;_fontx=value;_fonty=value;_fontz=value;_fontl=value;_fontt=value;}
		}

		public Font XFont
		{
			get{return _fontx;}
			set{_fontx = value;}
		}

		public Font YFont
		{
			get{return _fonty;}
			set{_fonty = value;}
		}

		public Font ZFont
		{
			get{return _fontz;}
			set{_fontz = value;}
		}

		public Font LegendFont
		{
			get{return _fontl;}
			set{	_fontl = value;}
		}

		public Font TopCaptionFont
		{
			get{return _fontt;}
			set{	_fontt = value;}
		}

		public BrushType BaseBrushType
		{
			get{return _bbt;}
			// The brush type is stamped onto the series only inside InitChart, during
			// construction, so changing it afterwards leaves existing series unchanged.
			set{_bbt = value;}
		}
		#endregion

		#region 初始化Legend,Sharp2D,Coordinate

		public void InitLegend()
		{
			// Chart types are detected by substrings of the enum name ("Pie", "Bar", "Layer",
			// "Splot", "Per") throughout this class.
			_sharp.Check();
			if(_ct.ToString().IndexOf("Pie")==-1)
			{
				if(_sharp.MSeries!=null)
				{
					InsertToLegend(_sharp.MSeries);
				}
				if(_sharp.ESeries!=null)
				{
					InsertToLegend(_sharp.ESeries);
				}
			}
			else
			{
				// A pie legend lists categories of a single series rather than one entry per
				// series.
				if(_sharp.MSeries!=null)
				{
					InsertToLeg(_sharp.MSeries[0]);
				}
				else
				{
					InsertToLeg(_sharp.ESeries[0]);
				}
			}

			_leg.FontStyle=_fontl;

			int x = 0;
			int y = 0;
			int height = 0;
			// When caption text is present, the reserved top band is the caption height plus 5,
			// and the caption is centred horizontally at y = 10.
			if(_capt.Info!="")
			{
				_capt.FontStyle=_fontt;
				_capt.Adjust();
				height=_capt.Height+5;
				x=(_width-_capt.Width)/2;
				y=10;
				_capt.Position=new PointF(x,y);

			}
			Position pos = _leg.Align;
			// Only Align values 0, 2, 3 and 5 set a layout. Any other value leaves swidth, sheight
			// and the plot position unchanged.
			if((int)pos>=0 && (int)pos<=5)
			{
				switch((int)pos)
				{
					// Legend at the left, centred vertically, with the plot to its right. For
					// example, a chart 500 wide with a legend 120 wide gives swidth = 500 - 10 -
					// 120 = 370, and the plot starts at x = 130.
					case 0:

						_leg.Adjust();
						swidth=Width-10-_leg.Width;
						sheight=Height-height;
						x=5;
						y=(_height-_leg.Height)/2;
						_leg.Pos=new Point(x,y);

						x=_leg.Width+10;
						y=height;
						_sharp.Pos=new Point(x,y);

						break;

					// Mirror of case 0: the legend goes at the right edge and the plot starts at x
					// = 5.
					case 2:
						_leg.Adjust();
						swidth=Width-10-_leg.Width;
						sheight=Height-height;
						x=_width - _leg.Width-10;
						y=(_height-_leg.Height)/2;
						_leg.Pos=new Point(x,y);

						x=5;
						y=height;
						_sharp.Pos=new Point(x,y);
						break;
					// The legend spans the full width above the plot. It gets half the chart
					// height as a limit before Adjust sizes it, and the plot height loses the
					// legend height.
					case 3:
						_leg.Width=_width;
						_leg.Height=(int)(_height/2);
						_leg.Adjust();
						sheight = Height - height - _leg.Height;
						swidth=_width;
						x=(_width-_leg.Width)/2;
						y=height+5;
						_leg.Pos=new Point(x,y);

						x=10;
						y=height+_leg.Height;
						_sharp.Pos=new Point(x,y);
						break;
					// Same sizing as case 3, but the legend sits at the bottom, 10 pixels above
					// the lower edge.
					case 5:
						_leg.Width=_width;
						_leg.Height=(int)(_height/2);
						_leg.Adjust();
						sheight = Height-height-_leg.Height;
						swidth=_width;
						x=(_width-_leg.Width)/2;
						y=(int)(_height-_leg.Height-10);
						_leg.Pos=new Point(x,y);

						x=10;
						y=(int)(height-5);
						_sharp.Pos=new Point(x,y);
						break;
				}
			}

			// Only non-Pie charts get a Coordinate. Everything later checks _coor against null or
			// rechecks the type for that reason.
			if(_ct.ToString().IndexOf("Pie")==-1)
			{
				_coor   = new Coordinate(swidth,sheight);
				_coor.Pos = _sharp.Pos;
				_coor.FontX = _fontx;
				_coor.FontY = _fonty;
				_coor.FontZ = _fontz;
			}
		}

		/// <summary>
		/// Needs InitLegend first, since _coor is created there.
		/// </summary>
		public void InitCoordinate()
		{
			if(_ct.ToString().IndexOf("Pie")==-1)
			{
				_coor.CT  = _ct;
				_coor.YMaxNum   = _sharp.MaxNum;
				_coor.YMinNum = _sharp.MinNum;
				_coor.XMaxNum = _sharp.XMaxNum;
				_coor.XMinNum = _sharp.XMinNum;
				_coor.PerMax = _sharp.PerMax;
				_coor.Is3D = _sharp.Is3D;
				if(_ct.ToString().IndexOf("Bar")!=-1)
				{
					_coor.IsBar = true;
				}
				_coor.SeriesX = _sharp.CategoryCount;
				_coor.SeriesZ = 1;
				// Layered types, Area_Default_3D and BreakLine_3D stack series along Z; all others use a
				// single Z slot.
				if(_ct.ToString().IndexOf("Layer")!=-1 || _ct==ChartType.Area_Default_3D || _ct==ChartType.BreakLine_3D)
				{
					_coor.SeriesZ = _sharp.SeriesCount;
				}
			
				_coor.ExtenType = _sharp.ExtenType;
				string strType = _sharp.ExtenType.ToString();
				if(_sharp.UseTop)
				{
					_coor.UseTop = true;
					_coor.EXMaxNum = _sharp.EXMaxNum;
					_coor.EXMinNum= _sharp.EXMinNum;
					_coor.EPerMax=_sharp.EPerMax;
				}

				if(_sharp.UseRight)
				{
					_coor.UseRight=true;
					_coor.EPerMax = _sharp.EPerMax;
					_coor.EYMaxNum = _sharp.EMaxNum;
					_coor.EYMinNum=_sharp.EMinNum;
				}

				// Scatter-type (Splot) charts get no category names.
				if(_ct.ToString().IndexOf("Splot") == -1)
				{
					_coor.CategoryNames=arrCName;
				}

				// Locate places the axes. Y.IsPer and the X axis names are set after it, on the
				// axes it leaves in place.
				_coor.Locate();

				if(_ct.ToString().IndexOf("Per")!=-1)
				{
					_coor.Y.IsPer = true;
				}

				if(_ct.ToString().IndexOf("Splot") == -1)
				{
					((AxisX)(object)_coor.X).CategoryNames=arrCName;
				}
			}
		}

		/// <summary>
		/// Needs InitCoordinate first, so that the Coordinate's size, graduations and axis ranges
		/// are final before they are copied back into the plot.
		/// </summary>
		public void InitSharp()
		{
			if(_ct.ToString().IndexOf("Pie")==-1)
			{
				_sharp.Width = _coor.Width;
				_sharp.Height = _coor.Height;
				_sharp.GraduationX = _coor.GraduationX;
				_sharp.GraduationY = _coor.GraduationY;
				_sharp.GraduationFY = _coor.GraduationFY;
				_sharp.MaxNum = _coor.Y.Max;
				_sharp.MinNum = _coor.Y.Min;
				_sharp.Zero = _coor.Zero;
				_sharp.DX = _coor.X.Dis;
				if(_coor.Is3D)
				{
					_sharp.DZ  =_coor.Z.Dis;
				}
				// For Splot types, the X axis is cast to AxisY and its numeric maximum becomes the
				// plot's X maximum.
				if(_ct.ToString().IndexOf("Splot") != -1)
				{
					_sharp.XMaxNum = ((AxisY)(object)_coor.X).Max;
				}
				if(_sharp.UseTop)
				{
					_sharp.EZero=_coor.EZero;
					_sharp.EGraduationX = _coor.EGraduationX;
					_sharp.EGraduationY=_coor.GraduationY;
					_sharp.EGraduationFY = _coor.GraduationFY;
					_sharp.EMaxNum = _coor.Y.Max;
					_sharp.EMinNum=_coor.Y.Min;
					_sharp.EDX=_coor.ExtenX.Dis;
					if(_sharp.ExtenType.ToString().IndexOf("Bar")!=-1)
					{
						_sharp.EXMaxNum = ((AxisY)(object)_coor.ExtenX).Max;
					}
				}

				if(_sharp.UseRight)
				{
					_sharp.EGraduationY=_coor.EGraduationY;
					_sharp.EGraduationFY = _coor.EGraduationFY;
					// A non-bar extension reads its range from the right axis as an AxisY. A bar
					// extension uses MaxNumber, a zero minimum and the axis spacing instead.
					if(_sharp.ExtenType.ToString().IndexOf("Bar")==-1)
					{
						_sharp.EMaxNum = ((AxisY)(object)_coor.ExtenY).Max;
						_sharp.EMinNum=((AxisY)(object)_coor.ExtenY).Min;
					}
					else
					{
						_sharp.EMaxNum=_coor.ExtenY.MaxNumber;
						_sharp.EMinNum=0;
						_sharp.EDX=_coor.ExtenY.Dis;
					}
				}
			}
			else
			{
				_sharp.Width = swidth;
				_sharp.Height = sheight;
			}

			// Analysis runs last, once the plot has all its geometry, for both Pie and non-Pie
			// types.
			_sharp.Analysis();
		}
		#endregion

		/// <summary>
		/// 存图片到字节流
		/// </summary>
		public MemoryStream SaveToMemory(ImageFormat imgf)
		{
			Bitmap img = Draw();
			MemoryStream ms = new MemoryStream();
			// After saving, the stream's position sits at the end of the image, so a reader must
			// rewind or use ToArray.
			img.Save(ms,imgf);
			return ms;
		}
		/// <summary>
		/// 存图片到文件
		/// </summary>
		/// <param name="strfile">路径</param>
		public bool SaveToFile(string strfile,ImageFormat imgf)
		{
			bool bR = true;
			try
			{
				Bitmap img = Draw();
				img.Save(strfile,imgf);
				return bR;
			}
			catch
			{
				bR = false;
			}
			return bR;
		}


		#region 插入图象区域函数
		/// <summary>
		/// Adds one legend entry per category. Each entry has a colour from ColorIndex(i) and the
		/// brush type of the given series. Names are "系列n" unless the first row held strings.
		/// </summary>
		private void InsertToLeg(Series arr)
		{
			Pen pen = new Pen(Color.Black,1);
			ChartType ct = ChartType.Pie;
			for(int i=0; i<arrCName.Length; i++)
			{
				string strname = "系列"+(i+1).ToString();
				if(bFLisStr)
				{
					strname = arrCName[i];
				}
				KDBrush  brush = new KDBrush(arr.NBrush.BType,UseTool.ColorIndex(i));
				_leg.AddSeries(strname,ct,brush,pen,0);
			}

		}

	
		/// <summary>
		/// Adds one legend entry per series, in array order, reusing each series' own pen, brush,
		/// type and name.
		/// </summary>
		private void  InsertToLegend(Series[] arr)
		{
			int index = 0;
			foreach(Series s in arr)
			{
				Pen pen = s.PenStyle;
				KDBrush brush = s.NBrush;
				ChartType ct = s.CType;
				string strname = s.Name;
					
				_leg.AddSeries(strname,ct,brush,pen,index);
				index++;
			}

		}

		
		
		#endregion

		#region 初始化图
		/// <summary>
		/// Parses the input array. If the last cell of row 0 is a string, row 0 holds category
		/// names. If the last cell of column 0 is a string, column 0 holds series names. For
		/// example, a 3x4 array with both headers gives 2 series by 3 categories. Cells that do not
		/// parse as double become 0.
		/// </summary>
		private void InitChart(ref object[,] arrObj)
		{
		
			try
			{
					int rows = arrObj.GetLength(0);		//行限定符
					int cols = arrObj.GetLength(1);		//列限定符

					if(cols > 1 && arrObj[0,cols-1] is string)
					{
						bFLisStr = true;
					}

					if(rows > 1 && arrObj[rows-1,0] is string)
					{
						bFCisStr = true;
					}
		
					int idr =0;
					int idc = 0;

					if(bFLisStr)
						idr = 1;
					if(bFCisStr)
						idc = 1;

					int rrows = rows - idr;
					int rcols = cols - idc;

					arrSName = new string[rrows];
					arrCName = new string[rcols];

					if(!bFCisStr)
					{
						for(int i=1;i<=rrows;i++)
						{
							arrSName[i-1] = "系列"+ i.ToString();
						}
					}
		
					if(!bFLisStr)
					{
						for(int i=1;i<=rcols;i++)
						{
							arrCName[i-1] = i.ToString();
						}
					}

					if(bFLisStr)
					{
						for(int i=0; i<rcols; i++)
							arrCName[i] = arrObj[0,i+idc].ToString();
					}

					if(bFCisStr)
					{
						for(int j=0; j<rrows; j++)
							arrSName[j] = arrObj[j+idr,0].ToString();
					}

					arrNum = new double[rrows,rcols];

					for(int i=0; i<rrows; i++)
					{
						for(int j=0; j<rcols; j++)
						{
							double value = 0;
							object objV = arrObj[i+idr,j+idc];
							try
							{
								value = double.Parse(objV.ToString());
							}
							catch
							{

							}
							arrNum[i,j] = value;
						}
					}
					// The legend starts at two fifths of the chart width: 500 gives 200.
					_leg = new Legend((int)(Width*2/5),Height);
	
					_sharp = new Sharp2D(_ct,ref arrNum);
					_sharp.CategoryNames = arrCName;
					int n = 0;
					// For Splot types with more than one data row, series names are read starting
					// from the second data row.
					if(_ct.ToString().IndexOf("Splot") != -1 && rrows > 1)
					{
						n = 1;
					}

					for(int i=0; i<_sharp.MSeries.Length; i++)
					{
						_sharp.MSeries[i].Name = arrSName[i+n];
					}
					_capt = new Caption(_width ,_height);
					foreach(Series f in _sharp.MSeries)
					{
						f.NBrush.BType = _bbt;
					}
			}
			catch
			{
				// Any failure in parsing or construction is rethrown to the constructor's caller.
				Bitmap m_bigmap = new Bitmap(_width,_height);
				Graphics gr = Graphics.FromImage(m_bigmap);
				Rectangle rt = new Rectangle(0,0,_width,_height);
				string strValue="数据太大，请在大数据后加\".0\"";
				StringFormat sf=new StringFormat(StringFormatFlags.NoClip);
				sf.Alignment=StringAlignment.Center;
				gr.DrawString(strValue,new Font("Arial",24),new System.Drawing.SolidBrush(Color.Red),rt,sf);
				throw;
			}
		}
		#endregion

		#region 画图
		
		internal Bitmap Draw()
		{
			// Pie charts are adjusted at draw time, since InitSharp gave them only the plot size.
			if(_ct.ToString().IndexOf("Pie") != -1)
			{
				_sharp.Adjust();
			}
		

			Bitmap bigmap = new Bitmap(_width,_height);
			Graphics gr = Graphics.FromImage(bigmap);
			Rectangle rt = new Rectangle(0,0,_width,_height);
			if(_backbrush==null)
			{
				gr.Clear(Color.White);
			}
			else
			{
				// The background brush path is reset to the full chart rectangle before filling.
				_backbrush.GPath.Reset();
				_backbrush.GPath.AddRectangle(new Rectangle(0,0,_width,_height));
				gr.FillRectangle(_backbrush.NBrush,rt);
			}
			gr.CompositingQuality = CompositingQuality.HighQuality;
			gr.SmoothingMode = SmoothingMode.Default;
			
			// Layers are drawn in this order: background, legend and its border, caption, axes,
			// plot. The zero line goes last so that it stays on top of the plot.
			Bitmap legendmap = _leg.Draw();
			gr.DrawImage(legendmap,_leg.Pos);
			gr.DrawRectangle(_leg.BorderStyle,_leg.Pos.X, _leg.Pos.Y, _leg.Width, _leg.Height);

			if(_capt!=null)
			{
				_capt.Draw(gr);
			}

			if(_coor!=null)
			{
				Bitmap coormap = _coor.Draw();
				gr.DrawImage(coormap,_coor.Pos);
			}

			Bitmap sharpmap = _sharp.Draw();
			gr.DrawImage(sharpmap,_sharp.Pos);			
			if(_coor!=null)
			{
				_coor.DrawZero(gr,_coor.Pos);
			}
			gr.Dispose();

			return bigmap;
		}

		#endregion

	}
}
