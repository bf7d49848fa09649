/*
 * Turns a rectangular table of numbers into a chart bitmap, with rows as series and columns as
 * categories. The constructor copies the rows into Series objects. Check moves eligible series
 * into a second, extension set and computes value ranges and per-category sums. Analysis then
 * builds one Entity per cell, with its size and screen position, through a type-specific Init
 * method. Draw paints the series and then their labels. Analysis reads scale values such as Zero,
 * DX, the graduations and the value written through MaxNum, which only their setters fill, so
 * these must be set before it runs; the useExten flag decides whether the base or the extension
 * set of those values is used.
 */
namespace Kingdee.Web.UI.WebControls.Chart
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Drawing.Imaging;

	/// <summary>
	/// Sharp2d 构成图象的方法集
	/// </summary>
	public class Sharp2D
	{

		float _width=10;
		float _height=10;
		int _scount=0;
		int _ccount=0;
		bool _is3d=false;
		bool _isbar=false;
		/// <summary>
		/// Base series as a mutable list; ChangeToArray mirrors it into arrSe, which the Init and
		/// draw code read.
		/// </summary>
		ArrayList arrs=new ArrayList();
		/// <summary>
		/// Extension series moved here by Check; ChangeToArray mirrors it into arrESe.
		/// </summary>
		ArrayList arres=new ArrayList();
		/// <summary>
		/// Entity grid indexed [series row, category]; extension entities go in the rows after the
		/// base series.
		/// </summary>
		Entity[,] arre;
		Category[] arrc;
		Series[] arrSe;
		Series[] arrESe;
		Point _pos=new Point(0,0);
		PointF _zero=new PointF(0,0);
		PointF _ezero=new PointF(0,0);
		Font _basefont=new Font("Arial",12f);
		ChartType _ct=new ChartType();
		ChartType _ect=new ChartType();
		/// <summary>
		/// Data range found by Calculate; both start at 0, so the range always includes zero.
		/// </summary>
		double fMax=0;
		double fMin=0;
		/// <summary>
		/// Scale maximum written through the MaxNum setter; GetProprietyValue hands it to the Init
		/// methods as the divisor for heights.
		/// </summary>
		double fnMax=0;
		double fnMin=0;
		/// <summary>
		/// Horizontal step between categories, supplied by the caller through DX.
		/// </summary>
		float _dx=0;
		float _dz=0;
		float _edx=0;
		double fXMax=0;
		double fXMin=0;
		bool _usetop=false;
		bool _useright=false;
		double efMax=0;
		double efMin=0;
		double efnMax=0;
		double efnMin=0;
		double efXMax=0;
		double efXMin=0;
		/// <summary>
		/// Used only to turn degrees into radians for Sin and Cos.
		/// </summary>
		float PI=3.1415925f;
		/// <summary>
		/// Pie slices split by end angle and sorted by InitPie, which sets their draw order in
		/// pDrawPie.
		/// </summary>
		ArrayList arrLeft=new ArrayList();
		ArrayList arrRight=new ArrayList();
		float _egraduationx=0;
		float _egraduationy=0;
		float _egraduationfy=0;
		float _sangle=360;
		float _zoom=(1f);
		string[] _categorynames;
		int iRows=0;
		int iCols=0;
		/// <summary>
		/// Data rows and columns; for scatter charts, row 0 holds the x values.
		/// </summary>
		double[,] arrFT;
		/// <summary>
		/// Per-category sum of absolute values, used as the denominator for percent stacks.
		/// </summary>
		double[] arrMax;
		/// <summary>
		/// Per-category sum of non-negative values, which is the top of a positive stack.
		/// </summary>
		double[] arrMaxZ;
		/// <summary>
		/// Per-category sum of negative values, which is the bottom of a negative stack.
		/// </summary>
		double[] arrMaxF;
		double[] arrEMax;
		double[] arrEMaxZ;
		double[] arrEMaxF;
		float _graduationx=0;
		float _graduationy=0;
		float _graduationfy=0;
		float _permax=0;
		float _epermax=0;
		/// <summary>
		/// Largest slice offset, half the smaller image side minus 5; split pies move each slice
		/// out by a fifth of it.
		/// </summary>
		float OffsetMax=0;
		/// <summary>
		/// Set once Zoom is assigned; it stops InitPie from adding the split-pie offset.
		/// </summary>
		bool hasset=false;
		/// <summary>
		/// Set by pAnalysis when it builds the extension type, so GetProprietyValue returns
		/// extension scales from then on.
		/// </summary>
		bool useExten=false;
		/// <summary>
		/// Set before the second DrawSeries pass so pDrawBreak and pDrawSplot pick arrESe instead
		/// of arrSe.
		/// </summary>
		bool drawNext=false;

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="ct">图表类型</param>
		/// <param name="indata">数据数组</param>
		public Sharp2D(ChartType ct,ref double[,] indata)
		{
			// _ct must be set before InitSeries and Check3DInSeries, which both read
			// BaseChartType. ExtenType starts equal to the base type until Check takes it from the
			// first extension series.
			_ct=ct;
			_ect=ct;
			this.InitSeries(ref indata);
			// Bar orientation is detected from the enum name, so any type whose name contains Bar
			// counts.
			if(ct.ToString().IndexOf("Bar")!=-1)
				_isbar=true;
			// Names containing 3D, Column, Taper or Pyramid count as 3D, so Column_Default is
			// treated as 3D here.
			_is3d=this.Check3DInSeries();
		}

		#region 各属性
		/// <summary>
		/// 放大倍数
		/// </summary>
		public float Zoom
		{
			get{return _zoom;}
			set
			{
				// Values outside (0,1] are ignored. Analysis reads hasset, so Zoom must be set
				// before Analysis to suppress the split offset.
				if(value>0 && value<=1)
				{
					_zoom=value;
					hasset=true;
				}
			}
		}

		/// <summary>
		/// 起始角度
		/// </summary>
		public float StartAngle
		{
			get{return _sangle;}
			// Values outside 0..360 are ignored; InitPie adds the angle to every slice.
			set{if(value>=0 && value<=360){_sangle=value;}}
		}

		internal Font BaseFont
		{
			get{return _basefont;}
			set{_basefont=value;}
		}

		internal string[] CategoryNames
		{
			get{return _categorynames;}
			set{_categorynames=value;}
		}

		/// <summary>
		/// Largest share of a category's absolute total that is negative, in percent-stack charts;
		/// it is filled by Calculate.
		/// </summary>
		internal float PerMax
		{
			get{return _permax;}
		}

		internal float EPerMax
		{
			get{return _epermax;}
		}

		internal bool IsBar
		{
			get{return _isbar;}
			set{_isbar=value;}
		}

		internal float GraduationX
		{
			get{return _graduationx;}
			set{_graduationx=value;}
		}

		internal float GraduationY
		{
			get{return _graduationy;}
			set{_graduationy=value;}
		}

		internal float GraduationFY
		{
			get{return _graduationfy;}
			set{_graduationfy=value;}
		}

		internal float EGraduationX
		{
			get{return _egraduationx;}
			set{_egraduationx=value;}
		}

		internal float EGraduationY
		{
			get{return _egraduationy;}
			set{_egraduationy=value;}
		}

		internal float EGraduationFY
		{
			get{return _egraduationfy;}
			set{_egraduationfy=value;}
		}

		internal float EDX
		{
			get{return _edx;}
			set{_edx=value;}
		}

		internal float DX
		{
			get{return _dx;}
			set{_dx=value;}
		}

		internal float DZ
		{
			get{return _dz;}
			set{_dz=value;}
		}

		/// <summary>
		/// 图象宽度值
		/// </summary>
		public float Width
		{
			get{return _width;}
			set{_width=value;}
		}

		/// <summary>
		/// 图象高度值
		/// </summary>
		public float Height
		{
			get{return _height;}
			set{_height=value;}
		}

		internal bool Is3D
		{
			get{return _is3d;}
			set{_is3d=value;}
		}

		/// <summary>
		/// 基础系列
		/// </summary>
		public Series[] MSeries
		{
			get{return arrSe;}
			set{arrSe=value;}
		}

		/// <summary>
		/// 扩展系列
		/// </summary>
		public Series[] ESeries
		{
			get{return arrESe;}
			set{arrESe=value;}
		}

		/// <summary>
		/// 实体
		/// </summary>
		public Entity[,] Entities
		{
			get{return arre;}
			set{arre=value;}
		}


		internal PointF Zero
		{
			get{return _zero;}
			set{_zero=value;}
		}

		internal PointF EZero
		{
			get{return _ezero;}
			set{_ezero=value;}
		}

		/// <summary>
		/// 图象类型
		/// </summary>
		internal ChartType BaseChartType
		{
			get{return _ct;}
			set{_ct=value;}
		}
		
		/// <summary>
		/// 扩展图象类型
		/// </summary>
		internal ChartType ExtenType
		{
			get{return _ect;}
			set{_ect=value;}
		}


		/// <summary>
		/// 系列数
		/// </summary>
		public int SeriesCount
		{
			get{return _scount;}
			set{_scount=value;}
		}

		
		/// <summary>
		/// 种类数
		/// </summary>
		public int CategoryCount
		{
			get{return _ccount;}
			set{_ccount=value;}
		}

		/// <summary>
		/// The getter returns the data maximum from Calculate, but the setter writes fnMax, the
		/// scale divisor. Reading after writing therefore does not return the written value.
		/// </summary>
		internal double MaxNum
		{
			get{return fMax;}
			set{fnMax=value;}
		}

		internal double MinNum
		{
			get{
				// 3D stacked area charts draw negative values flipped to positive in
				// InitArea_Pile, so their minimum is reported as 0.
				if(_ct==ChartType.Area_Pile_3D || _ct==ChartType.Area_Pile_Per_3D)
					return 0;
				else
					return fMin;
			}
			set{fnMin=value;}
		}

		internal double XMaxNum
		{
			get{return fXMax;}
			set{fXMax=value;}
		}

		internal double XMinNum
		{
			get{return fXMin;}
			set{fXMin=value;}
		}

		/// <summary>
		/// Same split as MaxNum: the getter returns the extension data maximum and the setter
		/// writes efnMax.
		/// </summary>
		internal double EMaxNum
		{
			get{return efMax;}
			set{efnMax=value;}
		}

		internal double EMinNum
		{
			get{return efMin;}
			set{efnMin=value;}
		}

		internal double EXMaxNum
		{
			get{return efXMax;}
			set{efXMax=value;}
		}

		internal double EXMinNum
		{
			get{return efXMin;}
			set{efXMin=value;}
		}
	
		internal bool UseTop
		{
			get{return _usetop;}
			set{_usetop=value;}
		}

		internal bool UseRight
		{
			get{return _useright;}
			set{_useright=value;}
		}

		/// <summary>
		/// 起始坐标
		/// </summary>
		public Point Pos
		{
			get{return _pos;}
			set{_pos=value;}
		}
		#endregion

		#region 公有方法

		/// <summary>
		/// 生成正式图象
		/// </summary>
		/// <returns>图象</returns>
		internal Bitmap Draw()
		{
			// Width and Height are truncated to int for the bitmap size.
			Bitmap bmp=new Bitmap((int)Width,(int)Height);
			Graphics g=Graphics.FromImage(bmp);
			string base2d=BaseChartType.ToString();
			//AA
			g.CompositingMode=System.Drawing.Drawing2D.CompositingMode.SourceCopy;
			g.CompositingQuality=System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.Default;

			// Base series are drawn first, so extension shapes paint over them. drawNext switches
			// pDrawBreak and pDrawSplot to the extension array.
			DrawSeries(g,BaseChartType);
			if(arres.Count>0)
			{
				drawNext=true;
				DrawSeries(g,ExtenType);
			}
			// Labels are drawn after all shapes so they stay on top.
			DrawFlag(g);
			g.Dispose();

			return bmp;
		}

		/// <summary>
		/// 分析数据
		/// </summary>
		internal void Analysis()
		{
			// Resets SeriesCount to the combined size of both sets after Check may have moved
			// series.
			this.SeriesCount=arrs.Count+arres.Count;
			// The base pass runs with useExten still false. The extension pass sets useExten, and
			// it stays set, so later scale lookups use the extension values.
			pAnalysis(BaseChartType);
			if(arres.Count>0)
				pAnalysis(ExtenType);
		}

		/// <summary>
		/// 检测
		/// </summary>
		internal void Check()
		{
			// In 2D, a series whose own type differs from the base and passes CheckType moves to
			// the extension set, but only if it matches the type of the first series already
			// moved. Any other series is reset to the base type. Example: with base
			// BreakLine_Default and series typed Area_Default, Area_Default and Splot_Curve, the
			// first two move and the third is reset.
			if(!Is3D)
			{
				// The loop works on a copy because Remove on arrs during enumeration of arrs
				// itself would throw.
				ArrayList clids=(ArrayList)arrs.Clone();
				foreach(object id in clids)
				{
					Series idata=(Series)id;
					
					//如果是3D类型系列，则全部进基础系列
					if(idata.CType!=BaseChartType && CheckType(idata.CType))
					{
						//看是否已经加入扩展系列
						if(arres.Count>0 && idata.CType!=((Series)arres[0]).CType)
							((Series)id).CType=BaseChartType;
						else
						{
							//检测
							arrs.Remove(idata);
							arres.Add(idata);
						}
					}
					else
						((Series)id).CType=BaseChartType;
				}
			}
			else
			{
				//归复一身
				pResume();
			}
			//基础计算
			Calculate();
		
			if(arres.Count>0)
			{
				// The extension type always comes from the first extension series; Check only
				// keeps series that share it.
				_ect=((Series)arres[0]).CType;
				string ext=ExtenType.ToString();
				//使用顶部扩展
				this._usetop=true;
				CalculateExten();
			
				// A right-hand axis is used when either type is Splot, Bar or Per, or when the
				// extension range exceeds the base range.
				if(CompareType(_ect,_ct) || efMax>fMax || efMin<fMin)
					this._useright=true;
			}
			// Rebuilds arrSe and arrESe so they match the lists after the moves.
			ChangeToArray();
		}

		/// <summary>
		/// 调整图象
		/// </summary>
		internal void Adjust()
		{
			// Lays out a pie: it sizes the ellipse, sets each slice's offset and size, and places
			// each label outside its slice. Only row 0 of Entities is read.
			string labelText="";
			Entity id;
			float w=0,h=0;
			Font f=this.BaseFont;
			StringFormat sf=new StringFormat();
			// Reference box for measuring labels: six widths of "A" wide and half that high.
			float es=UseTool.GetStrSpace("A",f)*6;
			SizeF sz=new SizeF(es,es/2);

			// w and h become the widest and tallest label; each measured size is stored on the
			// entity for the placement below.
			for(int ii=0;ii<this.iCols;ii++)
			{
				id=Entities[0,ii];
				if(id.ShowInfo)
				{
					labelText=id.DFlag.GetInfo();
					CommentSize cs=UseTool.GetCS(labelText,f,sz,sf);
					if(cs.Height>h)
						h=cs.Height;
					if(cs.Width>w)
						w=cs.Width;
					id.CSize=cs;
				}
			}

			// min is used only to derive han, the vertical depth of a 3D pie.
			float min=(float)System.Math.Min(Width,Height)*4/5;
			float han=0;
			if(this.Is3D)
				han=min/4;
			//计算不缩放情况下宽度与高度
			float half=(float)System.Math.Min(Width*2/5-w,Height*2/5-h);
			float ow=half*2;
			float oh=half*2;
			if(ow>20)
				ow-=10;
			if(oh>20)
				oh-=10;

			//考虑3维情况
			if(this.Is3D)
			{
				ow=Width*4/5-2*w;
				oh=Height*4/5-2*h-han;
			}

			//考虑缩放
			float width=ow*Zoom;
			float height=oh*Zoom;
			// Space freed by zooming, added to each slice's offset. Example: ow 190 at Zoom 0.5
			// gives width 95 and rsubmin 95.
			float rsubmin=(float)System.Math.Min(ow-width,oh-height);

			//更改Zero
			this.Zero=new PointF(this.Zero.X,this.Zero.Y-han/2);

			float nm=(float)System.Math.Min(this.Width,this.Height)/2;
			float ss=(float)System.Math.Min(width,height)*2/5;

			for(int i=0;i<iCols;i++)
			{
				id=Entities[0,i];
				id.Zero=this.Zero;
				// Unzoomed offsets are capped near the image edge. Zoomed offsets are capped by
				// the shrunken radius, and negative offsets are clamped to zero.
				if(_zoom==1 && id.Offset>nm-half-5)
					id.Offset=nm-half-8;
				float offset=id.Offset;
				id.Offset=id.Offset+rsubmin;
				if(_zoom!=1 && id.Offset>half-ss-5)
					id.Offset=half-ss-10;
				if(id.Offset<0)
					id.Offset=0;
				id.DY=han;
				id.Width=width;
				id.Height=height;

				// Mid-angle of the slice, brought into 0..360 because StartAngle can be negative.
				// Example: start -30, end 30 gives (0+360)%360 = 0.
				float angle=(id.StartAngle+(id.EndAngle-id.StartAngle)/2+360)%360;
				float zx=0,zy=0;
				float pw=id.CSize.Width;
				float ph=id.CSize.Height;
				// Angles run clockwise from straight up, so sin gives x and -cos gives y. The
				// anchor moves out from the centre by the slice offset.
				zx=id.Zero.X+(offset+rsubmin)*(float)Math.Sin(angle*this.PI/180);
				zy=id.Zero.Y-(offset+rsubmin)*(float)Math.Cos(angle*this.PI/180);
				//processing extends
				float ext=width*(float)Math.Sin(angle*this.PI/180)/2;
				float ext1=height*(float)Math.Cos(angle*this.PI/180)/2;
				zx+=ext;
				zy-=ext1;
				//processing 4 zones
				if(angle>=0 && angle<90)
				{
					zx-=10;
					zy-=5+ph;
				}
				else if(angle>=90 && angle<180)
				{
					zx+=5;
					zy+=5+han/4;
				}
				else if(angle>=180 && angle<270)
				{
					zx-=5+pw;
					zy+=ph/2;
				}
				else if(angle>=270 && angle<=360)
				{
					zx-=pw/2;
					zy-=ph;
				}
				id.DFlag.Position=new PointF(zx,zy);
			}
		}
		#endregion

		#region 初始化SERIES
		private void InitCube()
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			// Chooses base or extension scales, data sums and series, depending on useExten.
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);
			bool isbar=false;
			if(arr[0].CType.ToString().IndexOf("Bar")!=-1)
				isbar=true;
			// Each category slot holds one bar per series plus a gap of one bar width on each
			// side. Example: dx 60 with 3 series gives wid 12; series 0 starts at 12 and series 2
			// at 36 within the slot.
			float wid=dx/(arr.Length+2);

			float tz=this._dz/2;

			float zm=0;

			int inx=0;
			foreach(Series id in arr)
			{
				for(int ii=0;ii<iCols;ii++)
				{
					zm=ii*dx+wid*(inx+1);
					double d=arrFT[id.Index,ii];
					Entity ne=new Entity();
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					// Height is d/fmax*fbasez, so a negative value gives a negative height.
					ne.Height=GetHByNum(d,fmax,fbasez);
					ne.Index=inx*this.iCols+ii;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.IsBar=isbar;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.Width=wid;
					ne.ZValue=this._dz;
					ne.MaxWidth=wid*3/5;
					ne.MaxHeight=ne.Height;
					if(ne.Is3D)
						ne.Width=wid*3/5;
					#region Position
					// Columns take the top-left corner above the zero line. Bars compute the value
					// axis along y from pzero.Y, and the two coordinates are swapped into place
					// after the 3D shift.
					float px=pzero.X+zm;
					float py=pzero.Y-ne.Height;
					if(isbar)
					{
						px=pzero.Y-zm-ne.Width;
						py=pzero.X;
					}
					// The 3D shift moves the front face diagonally to make room for the depth.
					if(ne.Is3D)
					{
						if(!isbar)
						{
							py-=(float)System.Math.Sin(0.78539)*tz*3/2;
							px+=(float)System.Math.Cos(0.78539)*wid/2;
						}
						else
						{
							px-=(float)System.Math.Cos(0.78539)*tz*3/2;
							py+=(float)System.Math.Cos(0.78539)*wid/2;
						}
					}
					ne.Position=new PointF(px,py);

					if(isbar)
						ne.Position=new PointF(py,px);
					#endregion

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					// Bar labels go at the far end of the bar, not at its start.
					if(isbar)
						ne.DFlag.Position=new PointF(py+ne.Height,px);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					// Extension entities are stored after the base rows so both sets fit in one
					// grid.
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
				}
				inx++;
			}
		}

		private void InitCube_Pile(bool isPercent)
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);
			bool isbar=false;
			if(arr[0].CType.ToString().IndexOf("Bar")!=-1)
				isbar=true;
			// One stack per category, drawn in the middle third of its slot.
			float wid=dx/3;

			float tz=this._dz/2;

			int clen=this.arrFT.GetLength(0);
			int cclen=this.arrFT.GetLength(1);

			int inx=0;
			float zm=0;

			//正负数控制
			double[] prevalue=new double[cclen];
			double[] prevalue_minus=new double[cclen];

			foreach(Series id in arr)
			{
			
				for(int ii=0;ii<iCols;ii++)
				{
					zm=ii*dx+wid;
					double d=arrFT[id.Index,ii];
					// ph is the height already stacked on this value's side. cur is the whole
					// stack total on that side, and ht is the height of that total.
					float ph=GetHByNum(prevalue[ii],fmax,fbasez);
					double cur=carrMaxZ[ii];
					if(d<0)
					{	
						cur=carrMaxF[ii];
						ph=GetHByNum(prevalue_minus[ii],fmax,fbasez);
					}
					//计算Height
					float ht=GetHByNum(cur,fmax,fbasez);
					// Percent stacks scale each side against the sum of absolute values, so a
					// column with only positive values fills fbasez. Example: values 2 and 3 give
					// ht = fbasez, and the second segment's ph = 2/5 of it.
					if(isPercent && cur!=0)
					{
						ht=GetHByNum(cur,carrMax[ii],fbasez);
						if(d>=0)
							ph=(float)(prevalue[ii]/cur)*ht;
						else
							ph=(float)(prevalue_minus[ii]/cur)*ht;
					}

					//新实体
					Entity ne=new Entity();
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					// Each segment reaches from its own base to the top of the whole stack, and
					// later series, drawn afterward, cover the upper part. Example: values 2 and
					// 3, fmax 10, fbasez 100 give ht 50; heights are 50 and 30, and both share the
					// same top.
					ne.Height=ht-ph;
					ne.Index=inx*cclen+ii;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.IsBar=isbar;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.Width=wid;
					ne.ZValue=this._dz;
					
					//处理接合
					if(carrMaxZ[ii]>0 || ph!=0)
						ne.HasTop=false;
					if(ne.Is3D)
						ne.Width=wid/2;
					ne.MaxWidth=wid/2;
					//处理负值柱状颜色
					if(id.CType.ToString().IndexOf("Column")!=-1 && d<0 && !ne.HasTop)
					{
						if(ph!=0)
						{
							for(int fj=inx-1;fj>=0;fj--)
							{
								Entity fe=Entities[fj,ii];
								if(fe.Data<0)
								{
									ne.PriBrush=fe.ForeBrush;
									ne.PriPen=fe.PenStyle;
									break;
								}
							}
						}
						else
						{
							for(int fj=0;fj<inx;fj++)
							{
								Entity fe=Entities[fj,ii];
								if(fe.Data>0)
								{
									ne.PriBrush=fe.ForeBrush;
									ne.PriPen=fe.PenStyle;
									break;
								}
							}
						}
					}
					//Position处理
					float px=pzero.X+zm;
					float py=pzero.Y-ht;
					if(isbar)
					{
						px=pzero.Y-zm-ne.Width;
						py=pzero.X+ht-ne.Height;
					}
					if(ne.Is3D)
					{
						if(!isbar)
						{
							py-=(float)System.Math.Sin(PI/4)*tz*3/2;
							px+=(float)System.Math.Cos(PI/4)*wid/2;
						}
						else
						{
							px-=(float)System.Math.Cos(PI/4)*tz*3/2;
							py+=(float)System.Math.Cos(PI/4)*wid/2;
						}
					}
					ne.Position=new PointF(px,py);

					if(isbar)
						ne.Position=new PointF(py,px);
					#region 处理FlagPosition
					// The label sits at the middle of the segment. The bar branch guards against
					// cur being 0 before dividing.
					float nh=pzero.Y-GetHByNum(d,fmax,fbasez)/2-ph;
					if(isbar)
						nh=(float)(pzero.X+ht-ne.Height+(cur!=0?d/cur*ht/2:0));
					if(isPercent && cur!=0)
					{
						nh=(float)(pzero.Y-ph-d/cur*ht/2);
						if(isbar)
							nh=(float)(pzero.X+ht-ne.Height+d/cur*ht/2);
					}
					if(ne.Is3D)
					{
						nh-=(float)System.Math.Sin(0.78539)*tz*3/2;
						px+=(float)System.Math.Cos(0.78539)*wid/2;
					}
					#endregion


					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					ne.DFlag.Position=new PointF(px,nh);
					if(isbar)
						ne.DFlag.Position=new PointF(nh,px);
					arr[inx].Entities[ii]=ne;
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
					// Totals are updated only after the entity is placed, so ph always means the
					// series before this one.
					if(d>=0)
						prevalue[ii]+=d;
					else
						prevalue_minus[ii]+=d;
				}
				inx++;
			}
		}

		private void InitCube_Layer()
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);
			// Layered series share one slot position and are pushed back diagonally, one depth
			// step per series.
			float wid=dx/3;

			float tz=this._dz/2;

			int clen=this.arrFT.GetLength(0);
			int cclen=this.arrFT.GetLength(1);

			int inx=0;
			float zm=0;float zz=0;

			foreach(Series id in arr)
			{
			
				for(int ii=0;ii<iCols;ii++)
				{
					zm=ii*dx+wid;
					// Depth offset for this series: series 0 is in front and each later one sits
					// _dz further back.
					zz=inx*_dz;

					double d=arrFT[id.Index,ii];
					//新实体
					Entity ne=new Entity();
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					// Same formula as GetHByNum. Entities here are always 3D and go in row inx
					// with no extension offset.
					ne.Height=(float)(d/fmax)*fbasez;
					ne.Index=inx*cclen+ii;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=true;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;
					ne.Width=wid*3/5;
					ne.MaxWidth=wid*3/5;

					//Position处理
					float px=pzero.X+zm;
					float py=pzero.Y-ne.Height;

					//偏移Layer
					py-=(float)System.Math.Sin(PI/4)*(zz);
					py-=(float)System.Math.Sin(PI/4)*tz*3/2;
					px+=(float)System.Math.Cos(PI/4)*zz;


					ne.Position=new PointF(px,py);

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[inx,ii]=ne;
				}
				inx++;
			}
		}

		/// <summary>
		/// Bar, cylinder, pyramid and taper variants reuse the cube layouts; the Bar flag inside
		/// InitCube decides the orientation.
		/// </summary>
		private void InitBar()
		{
			InitCube();
		}

		private void InitBar_Pile(bool isPercent)
		{
			InitCube_Pile(isPercent);
		}

		private void InitColumn()
		{
			InitCube();
		}

		private void InitColumn_Layer()
		{
			InitCube_Layer();
		}

		private void InitColumn_Pile(bool isPercent)
		{
			InitCube_Pile(isPercent);
		}

		private void InitPyramid()
		{
			InitCube();
		}

		private void InitPyramid_Layer()
		{
			InitCube_Layer();
		}

		private void InitPyramid_Pile(bool isPercent)
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);
			bool isbar=false;
			if(arr[0].CType.ToString().IndexOf("Bar")!=-1)
				isbar=true;
			float wid=dx/3;

			float tz=this._dz/2;

			int clen=this.arrFT.GetLength(0);
			int cclen=this.arrFT.GetLength(1);

			int inx=0;
			float zm=0;

			//正负数控制
			double[] prevalue=new double[cclen];
			double[] prevalue_minus=new double[cclen];

			foreach(Series id in arr)
			{
			
				for(int ii=0;ii<iCols;ii++)
				{
					zm=ii*dx+wid;
					double d=arrFT[id.Index,ii];
					float ph=GetHByNum(prevalue[ii],fmax,fbasez);
					double cur=carrMaxZ[ii];
					if(d<0)
					{	
						cur=carrMaxF[ii];
						ph=GetHByNum(prevalue_minus[ii],fmax,fbasez);
					}
					//计算Height
					float ht=GetHByNum(cur,fmax,fbasez);

					// Fraction of the side's total not yet stacked below this segment, so each
					// higher segment is narrower. Example: cur 10 with 4 already stacked gives
					// mwid 0.6 and cwid = 0.3*wid.
					float mwid=cur!=0?(float)((cur-prevalue[ii])/cur):0;
					float cwid=mwid*wid/2;
					if(d<0)
					{
						mwid=(float)((cur-prevalue_minus[ii])/cur);
						cwid=mwid*wid/2;
					}

					if(isPercent && cur!=0)
					{
						ht=GetHByNum(cur,carrMax[ii],fbasez);
						if(d>=0)
							ph=(float)(prevalue[ii]/cur*ht);
						else
							ph=(float)(prevalue_minus[ii]/cur*ht);
					}

					//新实体
					Entity ne=new Entity();
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					ne.Height=ht-ph;
					ne.Index=inx*cclen+ii;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.IsBar=isbar;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;
					ne.Width=cwid;
					ne.MaxWidth=wid/2;
					ne.MaxHeight=ht;
					
					//处理接合
					if(carrMaxZ[ii]>0 || ph!=0)
						ne.HasTop=false;
					//处理负值柱状颜色
					if(id.CType.ToString().IndexOf("Taper")!=-1 && d<0 && !ne.HasTop)
					{
						if(ph!=0)
						{
							for(int fj=inx-1;fj>=0;fj--)
							{
								Entity fe=Entities[fj,ii];
								if(fe.Data<0)
								{
									ne.PriBrush=fe.ForeBrush;
									ne.PriPen=fe.PenStyle;
									break;
								}
							}
						}
						else
						{
							for(int fj=0;fj<inx;fj++)
							{
								Entity fe=Entities[fj,ii];
								if(fe.Data>0)
								{
									ne.PriBrush=fe.ForeBrush;
									ne.PriPen=fe.PenStyle;
									break;
								}
							}
						}
					}
					//Position处理
					float px=pzero.X+zm;
					float py=pzero.Y-ht;
					//Position值转换
					py-=(float)System.Math.Sin(0.78539)*tz*3/2;
					px+=(float)System.Math.Cos(0.78539)*wid/2;
					if(isbar)
					{
						px=pzero.Y-zm-wid/2;
						py=pzero.X+(float)System.Math.Sin(0.78539)*wid/4;
					}
					ne.Position=new PointF(px,py);

					if(isbar)
						ne.Position=new PointF(py,px);
					#region 处理FlagPosition
					float nh=pzero.Y-GetHByNum(d,fmax,fbasez)/2-ph;
					if(isbar)
						nh=(float)(pzero.X+ht-ne.Height+d/cur*ht/2);
					if(isPercent && cur!=0)
					{
						nh=(float)(pzero.Y-ph-d/cur*ht/2);
						if(isbar)
							nh=(float)(pzero.X+ht-ne.Height+d/cur*ht/2);
					}
					if(ne.Is3D)
					{
						nh-=(float)System.Math.Sin(0.78539)*tz*3/2;
						px+=(float)System.Math.Cos(0.78539)*wid/2;
					}
					#endregion
					ne.DFlag.Position=new PointF(px,nh);
					if(isbar)
						ne.DFlag.Position=new PointF(nh,px);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[inx,ii]=ne;
					if(d>=0)
						prevalue[ii]+=d;
					else
						prevalue_minus[ii]+=d;
				}
				inx++;
			}
		}

		private void InitTaper()
		{
			InitCube();
		}

		private void InitTaper_Layer()
		{
			InitCube_Layer();
		}

		private void InitTaper_Pile(bool isPercent)
		{
			InitPyramid_Pile(isPercent);
		}

		private void InitArea()
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);

			float zm=0;float zz=0;float han=_dz/2;

			int inx=0;

			foreach(Series id in arr)
			{
			
				for(int ii=0;ii<iCols;ii++)
				{
					// Area points start at the zero line's x, not at the slot centre, so the first
					// point sits on the axis.
					zm=ii*dx;
					zz=inx*_dz;

					double d=arrFT[id.Index,ii];
					//新实体
					Entity ne=new Entity();
					ne.Index=ii+1;
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					ne.Height=(float)(d/fmax)*fbasez;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.IsBar=false;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;

					//Position处理
					float px=pzero.X+zm;
					float py=pzero.Y-ne.Height;

					// 3D area series go back diagonally by zz plus a quarter depth. DrawSeries
					// uses the same zz+_dz/4 for the baseline, so the polygons line up.
					if(Is3D)
					{
						//偏移Layer
						px+=(float)System.Math.Cos(PI/4)*(zz+_dz/4);
						py-=(float)System.Math.Sin(PI/4)*(zz+_dz/4);
					}

					ne.Position=new PointF(px,py);

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
				}
				inx++;
			}
		}

		private void InitArea_Pile(bool isPercent)
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);

			float zm=0;

			int inx=0;

			//存储最大值
			double[] prevalue=new double[iCols];

			foreach(Series id in arr)
			{
			
				for(int ii=0;ii<iCols;ii++)
				{
					zm=ii*dx;
					double d=arrFT[id.Index,ii];
					// In 3D, negative values are drawn as their magnitude, which is why MinNum
					// reports 0 for these types.
					if(Is3D && d<0)
						d=-1*d;
					//新实体
					Entity ne=new Entity();
					ne.Index=ii+1;
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					ne.Height=(float)(d/fmax)*fbasez;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.IsBar=false;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;

					//Position处理
					float px=pzero.X+zm;
					// Top of this layer is everything stacked below plus this value. Percent mode
					// puts the top at the cumulative share of the absolute total instead. Example:
					// values 2 and 3 give tops at 2/5 and 5/5 of fbasez.
					float py=pzero.Y-(float)(prevalue[ii]/fmax)*fbasez-ne.Height;

					if(isPercent && carrMax[ii]!=0)
					{
						double tp=prevalue[ii]+d;
						float hi=(float)(tp/carrMax[ii]*fbasez);
						py=pzero.Y-hi;
					}

					if(Is3D)
					{
						//偏移Layer
						px+=(float)System.Math.Cos(PI/4)*_dz/2;
						py-=(float)System.Math.Sin(PI/4)*_dz/2;
					}

					ne.Position=new PointF(px,py);

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
					prevalue[ii]+=d;
				}
				inx++;
			}
		}

		private void InitBreak()
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);


			int inx=0;
			float zm=0;

			foreach(Series id in arr)
			{
				// In 2D each series' pen is replaced with a palette colour picked by its position
				// in the array.
				if(!Is3D)
					id.PenStyle=new Pen(UseTool.ColorIndex(inx),id.PenStyle.Width);
				for(int ii=0;ii<iCols;ii++)
				{
					// Line points sit at category centres, (ii+0.5)*dx from the zero line.
					zm=(ii+0.5F)*dx;
					double d=arrFT[id.Index,ii];
					//新实体
					Entity ne=new Entity();
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					ne.Height=(float)(d/fmax)*fbasez;
					ne.Index=inx;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;

					//Position处理
					float px=pzero.X+zm;
					float py=pzero.Y-ne.Height;
					if(Is3D)
					{
						// In 3D each series is pushed back (inx+0.5) depth steps along the
						// diagonal.
						px+=(inx+0.5F)*_dz*(float)Math.Cos(PI/4);
						py-=(inx+0.5F)*_dz*(float)Math.Sin(PI/4);
					}
					ne.Position=new PointF(px,py);

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
				}
				inx++;
			}
		}

		private void InitBreak_Pile(bool isPercent)
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);


			int inx=0;
			float zm=0;

			//存储最大值
			double[] prevalue=new double[iCols];

			foreach(Series id in arr)
			{
				// The pen is recoloured in both 2D and 3D, and no depth offset is applied to
				// stacked lines.
				id.PenStyle=new Pen(UseTool.ColorIndex(inx),id.PenStyle.Width);
				for(int ii=0;ii<iCols;ii++)
				{
					zm=(ii+0.5F)*dx;
					double d=arrFT[id.Index,ii];
					//新实体
					Entity ne=new Entity();
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					ne.Height=(float)(d/fmax)*fbasez;
					ne.Index=inx;
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;

					//Position处理
					float px=pzero.X+zm;
					// Stacking follows the same rule as InitArea_Pile: the point is drawn at the
					// cumulative total, or at the cumulative share of the absolute total in
					// percent mode.
					float py=pzero.Y-(float)(prevalue[ii]/fmax)*fbasez-ne.Height;

					if(isPercent && carrMax[ii]!=0)
					{
						double tp=prevalue[ii]+d;
						float hi=(float)(tp/carrMax[ii]*fbasez);
						py=pzero.Y-hi;
					}

					ne.Position=new PointF(px,py);

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
					prevalue[ii]+=d;
				}
				inx++;
			}
		}

		private void InitSplot()
		{
			//内部数据
			float dx,fbasex,fbasez,fbasef;
			double fmax;
			double[] carrMax,carrMaxZ,carrMaxF;
			Series[] arr;
			PointF pzero;
			GetProprietyValue(out pzero,out arr,out dx,out fbasex,out fmax,out fbasez,out fbasef,out carrMax,out carrMaxZ,out carrMaxF);
			int inx=0;

			foreach(Series id in arr)
			{
				// The palette colour comes from the series' data row index.
				id.PenStyle=new Pen(UseTool.ColorIndex(id.Index),id.PenStyle.Width);
				for(int ii=0;ii<iCols;ii++)
				{
					//暂时只支持第一列为x坐标列
					double d=arrFT[id.Index,ii];
					// The x value always comes from row 0. InitSeries starts scatter series at row
					// 1, so row 0 is never a series itself.
					double fx=arrFT[0,ii];

					//新实体
					Entity ne=new Entity();
					ne.Index=inx;
					ne.Data=d;
					ne.EntityType=id.CType;
					ne.ForeBrush=id.NBrush;
					ne.Height=(float)(d/fmax)*fbasez;
					// Width holds the x distance: fx/XMaxNum*_graduationx. Example: fx 5, maximum
					// 10 and graduation 200 give 100 pixels.
					ne.Width=(float)(fx/XMaxNum*_graduationx);
					ne.Info=id.Name+","+ii.ToString()+","+d.ToString();
					ne.Is3D=_is3d;
					ne.IsBar=false;
					ne.PenStyle=id.PenStyle;
					ne.SeriesIndex=id.Index;
					ne.ZValue=this._dz;

					// Extension scatter series place points by category index over EXMaxNum, which
					// CalculateExten sets to iCols, and then move them half a step to the category
					// centre.
					if(useExten)
					{
						ne.Width=(float)(ii/EXMaxNum*_egraduationx);
					}
					//Position处理
					float px=pzero.X+ne.Width;
					float py=pzero.Y-ne.Height;
					if(useExten)
					{
						px+=dx/2;
					}
					ne.Position=new PointF(px,py);

					int step=ne.DFlag.FontStyle.Height;
					ne.DFlag.Position=new PointF(px,py);
					ne.DFlag.CategoryName=_categorynames[ii];
					ne.DFlag.SeriesName=id.Name;
					ne.DFlag.ValueName=d.ToString();
					arr[inx].Entities[ii]=ne;
					this.Entities[useExten?arrSe.Length+inx:inx,ii]=ne;
				}
				inx++;
			}
		}
		
		private void InitPie()
		{
			// Pie diameter is 4/5 of the smaller side after a 20-pixel margin.
			float min=(float)System.Math.Min(this.Width-20,this.Height-20)*4/5;
			OffsetMax=(float)System.Math.Min(this.Width,this.Height)/2-5;
			PointF zero=new PointF(Width/2,Height/2);
			Zero=zero;
			double ss=0;
			// Only the first base series is drawn as a pie; each slice is coloured by its
			// category.
			Series arr=(Series)arrs[0];
			for(int ii=0;ii<iCols;ii++)
			{
				double d=arrFT[arr.Index,ii];
				//新实体
				Entity ne=new Entity();
				ne.Index=ii;
				ne.Data=d;
				ne.EntityType=arr.CType;
				ne.ForeBrush=new KDBrush(arr.NBrush.BType,UseTool.ColorIndex(ii));
				ne.Info=arr.Name+","+ii.ToString()+","+d.ToString();
				ne.Is3D=_is3d;
				ne.PenStyle=arr.PenStyle;
				ne.DFlag.ValueName=d.ToString();
				// The label keeps the signed value, but the angle uses its magnitude.
				if(d<0)
					d*=-1;
				ne.Height=min;
				ne.Width=min;
				ne.Zero=zero;
				ne.Offset=0;
				// Angles are cumulative shares of the series' absolute total plus StartAngle,
				// wrapped. Example: total 10, values 2, 3 and 5, start 90 give 90-162, 162-270 and
				// 270-90; the last start becomes -90 below.
				ne.StartAngle=(float)((ss/arr.TotalCount*360+_sangle)%360);
				ne.EndAngle=(float)(((ss+d)/arr.TotalCount*360+_sangle)%360);
				// A slice ending exactly at the wrap point gets 360, not 0, so it keeps a positive
				// sweep.
				if(ne.EndAngle==0)
					ne.EndAngle=360;
				if(ne.StartAngle>ne.EndAngle)
					ne.StartAngle=ne.StartAngle-360;
				// Split pie types move every slice out by a fifth of OffsetMax unless Zoom was
				// set.
				if(ne.EntityType.ToString().IndexOf("Split")!=-1 && !hasset)
					ne.Offset+=OffsetMax/5;
				//Position未知
				ne.DFlag.Position=new PointF(0,0);
				ne.DFlag.CategoryName=_categorynames[ii];
				ne.DFlag.SeriesName=arr.Name;
				// The percentage is truncated to an integer.
				ne.DFlag.Percent=((int)(d/arr.TotalCount*100)).ToString()+"%";
				ne.DFlag.FontStyle=BaseFont;
				arr.Entities[ii]=ne;
				this.Entities[0,ii]=ne;
				ss+=d;
				// Slices ending at or before 180 degrees go to the right list and the rest to the
				// left.
				if(ne.EndAngle<=180)
					arrRight.Add(ne);
				if(ne.EndAngle>180)
					arrLeft.Add(ne);
			}
			//排序
			int l1=arrLeft.Count;
			if(l1>1)
			{
				for(int i=0;i<l1-1;i++)
				{
					for(int j=i+1;j<l1;j++)
					{
						Entity th=(Entity)arrLeft[i];
						Entity th1=(Entity)arrLeft[j];
						if(th1.StartAngle>th.StartAngle)
						{
							Entity th2=(Entity)arrLeft[i];
							arrLeft[i]=th1;
							arrLeft[j]=th2;
						}
					}
				}
			}
			int l2=arrRight.Count;
			if(l2>1)
			{
				for(int i=0;i<l2-1;i++)
				{
					for(int j=i+1;j<l2;j++)
					{
						Entity th=(Entity)arrRight[i];
						Entity th1=(Entity)arrRight[j];
						if(th1.EndAngle<th.EndAngle)
						{
							Entity th2=(Entity)arrRight[i];
							arrRight[i]=th1;
							arrRight[j]=th2;
						}
					}
				}
			}
		}
		#endregion

		#region 工具方法
		//获得长度
		private float GetHByNum(double num,double fbmax,float fbase)
		{
			float f=0;
			// Scales a value to pixels. A zero fbmax gives Infinity or NaN, as double division
			// does, rather than an exception.
			f=(float)(num/fbmax)*fbase;
			return f;
		}
		//获得宽度
		private float GetW(double num,double fmax,float maxW)
		{
			return (float)(num/fmax)*maxW;
		}
		private bool CheckCan3D()
		{
			bool b=true;
			string base2d=BaseChartType.ToString();
			if(base2d.IndexOf("Splot")!=-1 || base2d.IndexOf("Circle")!=-1)
				b=false;
			return b;
		}
		private bool Check3DInSeries()
		{
			bool b=false;
			string base2d=BaseChartType.ToString();
			if(base2d.IndexOf("3D")!=-1 || base2d.IndexOf("Column")!=-1 || base2d.IndexOf("Taper")!=-1 || base2d.IndexOf("Pyramid")!=-1)
				b=true;
			return b;
		}
		//初始化
		private void InitSeries(ref double[,] indata)
		{
			// The arrays are sized from the input before the scatter case may add a row.
			iRows=indata.GetLength(0);
			iCols=indata.GetLength(1);
			this.arre=new Entity[iRows,iCols];
			this.arrc=new Category[iCols];
			this.arrMax=new double[iCols];
			this.arrMaxF=new double[iCols];
			this.arrMaxZ=new double[iCols];
			this.arrEMax=new double[iCols];
			this.arrEMaxF=new double[iCols];
			this.arrEMaxZ=new double[iCols];
			string base2d=BaseChartType.ToString();
			// A scatter chart with a single row gets a generated x row of 1..n, and the data moves
			// to row 1.
			if(base2d.IndexOf("Splot")!=-1 && iRows==1)
				iRows=2;
			arrFT=new double[iRows,iCols];

			// Types whose names contain Bleb create no series here.
			if(base2d.IndexOf("Bleb")==-1)
			{
				this.SeriesCount=this.arrFT.GetLength(0);
				this.CategoryCount=this.arrFT.GetLength(1);
				int inx=0;
				//特殊
				if(base2d.IndexOf("Splot")!=-1)
				{
					// Scatter series start at row 1, and the entity grid loses the x row.
					inx=1;
					this.SeriesCount=arrFT.GetLength(0)-1;
					this.arre=new Entity[iRows-1,iCols];
					if(indata.GetLength(0)==1)
						for(int ii=0;ii<iCols;ii++)
						{
							arrFT[0,ii]=ii+1;
							arrFT[1,ii]=indata[0,ii];
						}
					else
					{
					//原始数据拷贝
						arrFT=indata;
					}
				}
				else
					arrFT=indata;
				// One series per remaining row. The name is a fixed prefix plus the one-based row
				// number, and the palette colour is picked by row.
				while(inx<iRows)
				{
					//默认颜色列表
					Series id=new Series();
					id.Name="系列"+(inx+1).ToString();
					id.CType=BaseChartType;
					id.PenStyle=new Pen(Color.Black,1);
					id.Index=inx;
					id.NBrush.FillColor=UseTool.ColorIndex(inx);
					id.NBrush.ToColor=Color.White;
					id.NBrush.BType=BrushType.LinearGradientBrush;
					id.Max=0;
					id.Min=0;
					id.Is3D=Is3D;
					id.Entities=new Entity[iCols];
					arrs.Add(id);
					inx++;
				}
			}
			ChangeToArray();
		}

		//基础计算
		private void Calculate()
		{
			string chartTypeName=BaseChartType.ToString();
			// iRows is reset to the number of base series that remain after Check.
			iRows=arrs.Count;
			if(chartTypeName.IndexOf("Bleb")==-1)
			{
				//普通图形
				//如果是splot,则特殊
				if(chartTypeName.IndexOf("Splot")!=-1)
				{
					// The x range always includes 0 because fXMax and fXMin start at 0. Example: x
					// values 3..8 give 0..8.
					for(int jj=0;jj<iCols;jj++)
					{
						double temp=arrFT[0,jj];
						if(temp>fXMax)
							fXMax=temp;
						if(temp<fXMin)
							fXMin=temp;
					}
				}
				//最大最小值
				foreach(object o in arrs)
				{
					Series sr=(Series)o;
					double total=0;
					for(int ii=0;ii<iCols;ii++)
					{
						double data=arrFT[sr.Index,ii];
						if(sr.Max<data)
							sr.Max=data;
						if(sr.Min>data)
							sr.Min=data;
						if(fMax<data)
							fMax=data;
						if(fMin>data)
							fMin=data;
					//最大值记录
						if(data>=0)
							arrMaxZ[ii]+=data;
						else
						{
							arrMaxF[ii]+=data;
							data=-1*data;
						}
						total+=data;
						arrMax[ii]+=data;
					}
					((Series)o).TotalCount=total;
				}

				//判断堆积型的纵坐标最大值
				if(chartTypeName.IndexOf("Pile")!=-1)
				{
					fMax=0;
					for(int fi=0;fi<iCols;fi++)
					{
						if(arrMax[fi]>fMax)
							fMax=arrMax[fi];
					}
				}
				//判断负数
				if(fMin<0 && chartTypeName.IndexOf("Pile")!=-1)
				{
					// Percent stacks record the largest negative share. Example: -3 out of an
					// absolute total of 7 gives about 0.43. Other stacked types lower fMin to the
					// deepest negative stack.
					if(BaseChartType.ToString().IndexOf("Per")!=-1)
					{
						for(int i=0;i<arrMaxF.Length;i++)
						{
							
							double d=arrMaxF[i]/arrMax[i]*-1;
							if(d>_permax)
								_permax=(float)d;
						}
					}
					else
					{
						for(int i=0;i<arrMaxF.Length;i++)
						{
							if(fMin>arrMaxF[i])
								fMin=arrMaxF[i];
						}
					}
				}
			}
		}

		private void CalculateExten()
		{
			string extenTypeName=ExtenType.ToString();
			if(extenTypeName.IndexOf("Splot")!=-1)
			{
				// The extension scatter x range is 0..iCols, because InitSplot places extension
				// points by category index.
				efXMax=iCols;
				efXMin=0;
			}
			foreach(object o in arres)
			{
				Series sr=(Series)o;
				double total=0;
				for(int ii=0;ii<iCols;ii++)
				{
					double data=arrFT[sr.Index,ii];
					if(sr.Max<data)
						sr.Max=data;
					if(sr.Min>data)
						sr.Min=data;
					if(efMax<data)
						efMax=data;
					if(efMin>data)
						efMin=data;
					//最大值记录
					if(data>=0)
						arrEMaxZ[ii]+=data;
					else
					{
						arrEMaxF[ii]+=data;
						data=-1*data;
					}
					total+=data;
					arrEMax[ii]+=data;
				}
				((Series)o).TotalCount=total;
			}
			//判断堆积型的纵坐标最大值
			if(extenTypeName.IndexOf("Pile")!=-1)
			{
				efMax=0;
				for(int fi=0;fi<iCols;fi++)
				{
					if(arrEMax[fi]>efMax)
						efMax=arrEMax[fi];
				}
			}

			if(efMin<0 && extenTypeName.IndexOf("Pile")!=-1)
			{
				if(extenTypeName.IndexOf("Per")!=-1)
				{
					for(int i=0;i<arrEMaxF.Length;i++)
					{
						double d=arrEMaxF[i]/arrEMax[i]*-1;
						if(d>_epermax)
							_epermax=(float)d;
					}
				}
				else
				{
					for(int i=0;i<arrEMaxF.Length;i++)
					{
						if(efMin>arrEMaxF[i])
							efMin=arrEMaxF[i];
					}
				}
			}
			// For an extension Bar, the value range moves to the X fields and Y becomes the
			// category count, since the bars run horizontally.
			if(_ect.ToString().IndexOf("Bar")!=-1)
			{
				efXMax=efMax;
				efXMin=efMin;
				efMax=iCols;
				efMin=0;
			}
		}

		//显示flag
		private void DrawFlag(Graphics g)
		{
			Entity[,] ents=Entities;
			// Walks the grid in row order. A null entity ends the whole pass, not only its row.
			int f1=ents.GetUpperBound(0);
			int f2=ents.GetUpperBound(1);
			for(int i=ents.GetLowerBound(0);i<=f1;i++)
			{
				for(int j=ents.GetLowerBound(1);j<=f2;j++)
				{
					Entity et=ents[i,j];
					if(et==null)
						return;
					if(et.ShowInfo)
						et.DFlag.Draw(g,et.Width,et.EntityType,et.Data);
				}
			}
		}

		private void pDrawBreak(Graphics g)
		{
			//逆序循环
			Series[] arr=arrSe;
			// The draw pass for the extension set switches to the extension series.
			if(drawNext)
				arr=arrESe;
			// Series are drawn from last to first, so series 0 ends up on top.
			for(int ii=arr.Length-1;ii>=0;ii--)
			{
				Series se=arr[ii];
				float xp=_dz*(float)Math.Cos(PI/4)/2;
				float yp=_dz*(float)Math.Sin(PI/4)/2;
				// Each adjacent pair gives a line segment and both markers. In 3D, a ribbon
				// polygon extends the segment back by half the depth. Fewer than two categories
				// draw nothing.
				for(int jj=0;jj<iCols-1;jj++)
				{
					Entity id=se.Entities[jj];
					Entity id1=se.Entities[jj+1];
					PointF p1=id.Position;
					PointF p2=id1.Position;
					Pen pn=new Pen(UseTool.ColorIndex(se.Index),se.PenStyle.Width);
					g.DrawLine(pn,p1,p2);
					id.Draw(g);
					id1.Draw(g);
					if(Is3D)
					{
						//空间坐标
						PointF pp1=new PointF(p1.X+xp,p1.Y-yp);
						PointF pp2=new PointF(p2.X+xp,p2.Y-yp);
						Polygon polygon=new Polygon(se.NBrush,se.PenStyle,new PointF[]{p1,p2,pp2,pp1});
						polygon.Draw(g);
					}
				}
			}
		}

		private void pDrawArea(Graphics g,Series se,ref PointF[] pp)
		{
			PointF[] pds;
			// pds forms a closed outline: the baseline reversed, then the tops left to right.
			// Example with 3 points: pds[0..2] = pp2, pp1, pp0 and pds[3..5] = the three tops.
			int nlen=se.Entities.Length;
			pds=new PointF[nlen*2];
			for(int ii=0;ii<nlen;ii++)
			{
				pds[iCols-1-ii]=pp[ii];
			}
			for(int ii=0;ii<nlen;ii++)
			{
				pds[nlen+ii]=se.Entities[ii].Position;
			}
			//3D时
			if(Is3D)
			{
				//同时绘制横坐标
				Polygon[] ps=new Polygon[nlen*2-1];
				PointF[] pps=new PointF[nlen*2];
				float thick=_dz*(float)Math.Cos(PI/4)/2;
				float tz=_dz*(float)Math.Sin(PI/4)/2;


				//绘制侧面
				ArrayList arr=new ArrayList();
				// The first point for the side faces is the first top if it lies above the
				// baseline at the same x; otherwise it is the baseline start.
				if(pp[0].Y-pds[nlen].Y>0 && (int)pds[nlen].X==(int)pp[0].X)
					arr.Add(pds[nlen]);
				else
					arr.Add(pp[0]);

				// pps is the outline moved back by the depth, and each edge of the outline gets a
				// face joining it to its copy in pps.
				for(int jj=0;jj<nlen*2;jj++)
				{
					pps[jj]=new PointF(pds[jj].X+thick,pds[jj].Y-tz);
				}
				for(int jj=0;jj<nlen*2-1;jj++)
				{
					PointF[] pt=new PointF[]{pds[jj],pds[jj+1],pps[jj+1],pps[jj]};
					ps[jj]=new Polygon(se.NBrush,se.PenStyle,pt);
					ps[jj].Draw(g);
					float ii=pds[jj].Y-pp[0].Y;
					float ij=pds[jj+1].Y-pp[0].Y;
					// The sign change shows the edge crosses the baseline height, so the crossing
					// point is recorded for the side faces.
					if(ii*ij<0)
					{
						PointF inx=UseTool.InterPoint(pds[jj],pds[jj+1],pp[0].Y);
						arr.Add(inx);
					}
				}
				int n=arr.Count;
				if(n>1)
				{
					//添加收尾点
					arr.Add(pp[nlen-1]);
					//开始绘制
					for(int jj=1;jj<n;jj++)
					{
						PointF p1=(PointF)arr[jj];
						PointF p0=(PointF)arr[jj-1];
						PointF p2=(PointF)arr[jj+1];
						PointF point1;
						if(p1.X-p0.X>p2.X-p1.X)
							point1=p2;
						else
							point1=p0;
						PointF p3=new PointF(p1.X+thick,p1.Y-tz);
						PointF p4=new PointF(point1.X+thick,point1.Y-tz);
						Polygon pp1=new Polygon(se.NBrush,se.PenStyle,new PointF[]{p1,point1,p4,p3});
						pp1.Draw(g);
					}
				}
				// A closing face joins the first and last outline points to their copies at the
				// back.
				Polygon p=new Polygon(se.NBrush,se.PenStyle,new PointF[]{pds[0],pds[nlen*2-1],pps[nlen*2-1],pps[0]});
				p.Draw(g);

			}
			//重设堆积图形坐标

			if(_ct.ToString().IndexOf("Pile")!=-1)
			{
				for(int ii=0;ii<nlen;ii++)
				{
					pp[ii]=se.Entities[ii].Position;
				}
			}

			// The front outline is drawn last so it covers the side faces.
			Polygon pg=new Polygon(se.NBrush,se.PenStyle,pds);
			pg.Draw(g);
		}

		private void pDrawSplot(Graphics g)
		{
			//逆序循环
			Series[] arr=arrSe;
			ChartType ct=_ct;
			if(drawNext)
			{
				arr=arrESe;
				ct=_ect;
			}
			for(int ii=arr.Length-1;ii>=0;ii--)
			{
				Series se=arr[ii];
				PointF[] ps=new PointF[iCols];
				for(int jj=0;jj<iCols-1;jj++)
				{
					Entity id=se.Entities[jj];
					Entity id1=se.Entities[jj+1];
					PointF p1=id.Position;
					PointF p2=id1.Position;
					id.Draw(g);
					id1.Draw(g);
					// Line variants connect each pair directly, while curve variants collect all
					// the points and draw one curve through them after the loop.
					if(ct==ChartType.Splot_BreakLine || ct==ChartType.Splot_BreakLine_Point)
					{
						g.DrawLine(se.PenStyle,p1,p2);
					}
					ps[jj]=p1;
				}
				ps[iCols-1]=se.Entities[iCols-1].Position;
				if(ct==ChartType.Splot_Curve || ct==ChartType.Splot_Curve_Point)
				{
					Curve cu=new Curve(se.PenStyle,ps);
					cu.Draw(g);
				}
			}
		}

		private void pDrawPie(Graphics g)
		{
			// Right-side slices are drawn first, then left-side ones, each in the order InitPie
			// sorted them.
			for(int rr=0;rr<arrRight.Count;rr++)
			{
				Entity id=(Entity)arrRight[rr];
				id.Draw(g);
			}
			for(int rr=0;rr<arrLeft.Count;rr++)
			{
				Entity id=(Entity)arrLeft[rr];
				id.Draw(g);
			}
			PointF pzero=Entities[0,0].Zero;
		}
		#endregion

		#region 特定类型DRAW
		//归复非Per类型
		private void pResume()
		{
			// In 3D every series is forced back to the base type, so no extension set is formed.
			foreach(object o in arrs)
			{
				((Series)o).CType=BaseChartType;
			}
		}

		private bool CheckType(ChartType nct)
		{
			// True means the type may become an extension: names containing 3D, Column, Taper or
			// Pyramid are excluded, and so is the exact Pie value.
			bool b=true;
			string base2d=nct.ToString();
			if(base2d.IndexOf("3D")!=-1 || base2d.IndexOf("Column")!=-1 || base2d.IndexOf("Taper")!=-1 || base2d.IndexOf("Pyramid")!=-1)
				b=false;
			if(nct==ChartType.Pie)
				b=false;
			return b;
		}

		//比较两种类型
		private bool CompareType(ChartType ect,ChartType bct)
		{
			// True when either type is scatter, bar or percent, which makes Check put the
			// extension on its own right axis.
			bool b=false;
			string e=ect.ToString();
			string m=bct.ToString();
			if(e.IndexOf("Splot")!=-1 || m.IndexOf("Splot")!=-1)
				b=true;
			if(e.IndexOf("Bar")!=-1 || m.IndexOf("Bar")!=-1)
				b=true;
			if(e.IndexOf("Per")!=-1 || m.IndexOf("Per")!=-1)
				b=true;
			return b;
		}

		private void ChangeToArray()
		{
			int c1=arrs.Count;
			int c2=arres.Count;
			// An empty list leaves the previous array in place.
			if(c1>0)
			{
				arrSe=new Series[c1];
				for(int i=0;i<c1;i++)
				{
					arrSe[i]=(Series)arrs[i];
				}
			}
			if(c2>0)
			{
				arrESe=new Series[c2];
				for(int i=0;i<c2;i++)
				{
					arrESe[i]=(Series)arres[i];
				}
			}
		}

		private void GetProprietyValue(
			out PointF pzero,
			out Series[] arr,
			out float cdx,
			out float cfbasex,
			out double cfmax,
			out float cfbasez,
			out float cfbasef,
			out double[] carrMax,
			out double[] carrMaxZ,
			out double[] carrMaxF)
		{
			// Returns the base or the extension set of origin, step, graduations, scale and sums,
			// so one Init method serves both passes.
			if(!useExten)
			{
				pzero=Zero;
				arr=arrSe;
				cdx=_dx;
				cfbasex=_graduationx;
				cfmax=fnMax;
				cfbasez=_graduationy;
				cfbasef=_graduationfy;
				carrMax=arrMax;
				carrMaxZ=arrMaxZ;
				carrMaxF=arrMaxF;
			}
			else
			{
				pzero=EZero;
				arr=arrESe;
				cdx=_edx;
				cfbasex=_egraduationx;
				cfmax=efnMax;
				cfbasez=_egraduationy;
				cfbasef=_egraduationfy;
				carrMax=arrEMax;
				carrMaxZ=arrEMaxZ;
				carrMaxF=arrEMaxF;
				//柱状图情况
				if(_ect.ToString().IndexOf("Bar")!=-1)
					cfmax=efXMax;
			}
		}

		private void pAnalysis(ChartType ct)
		{
			//use exten
			if(ct!=BaseChartType)
				useExten=true;
			// Each chart type is mapped to a layout builder; types with no case here build no
			// entities.
			switch(ct)
			{
					#region Column
				case ChartType.Column_Default:
					InitCube();
					break;
				case ChartType.Column_Default_3D:
					InitCube();
					break;
				case ChartType.Column_Layer_3D:
					InitCube_Layer();
					break;
				case ChartType.Column_Pile:
					InitCube_Pile(false);
					break;
				case ChartType.Column_Pile_3D:
					InitCube_Pile(false);
					break;
				case ChartType.Column_Pile_Per:
					InitCube_Pile(true);
					break;
				case ChartType.Column_Pile_Per_3D:
					InitCube_Pile(true);
					break;
					#endregion
					#region Bar
				case ChartType.Bar_Default:
					InitBar();
					break;
				case ChartType.Bar_Default_3D:
					InitBar();
					break;
				case ChartType.Bar_Pile:
					InitBar_Pile(false);
					break;
				case ChartType.Bar_Pile_3D:
					InitBar_Pile(false);
					break;
				case ChartType.Bar_Pile_Per:
					InitBar_Pile(true);
					break;
				case ChartType.Bar_Pile_Per_3D:
					InitBar_Pile(true);
					break;
					#endregion
					#region Cylinder
				case ChartType.Cylinder_Default:
					InitColumn();
					break;
				case ChartType.Cylinder_Layer_3D:
					InitColumn_Layer();
					break;
				case ChartType.Cylinder_Pile:
					InitColumn_Pile(false);
					break;
				case ChartType.Cylinder_Pile_Per:
					InitColumn_Pile(true);
					break;
				case ChartType.Cylinder_Default_3D:
					InitColumn();
					break;
				case ChartType.Cylinder_Pile_3D:
					InitColumn_Pile(false);
					break;
				case ChartType.Cylinder_Pile_Per_3D:
					InitColumn_Pile(true);
					break;
					#endregion
					#region Pyramid
				case ChartType.Pyramid_Default:
					InitPyramid();
					break;
				case ChartType.Pyramid_Pile:
					InitPyramid_Pile(false);
					break;
				case ChartType.Pyramid_Pile_Per:
					InitPyramid_Pile(true);
					break;
				case ChartType.Pyramid_Layer_3D:
					InitPyramid_Layer();
					break;
				case ChartType.Pyramid_Default_3D:
					InitPyramid();
					break;
				case ChartType.Pyramid_Pile_3D:
					InitPyramid_Pile(false);
					break;
				case ChartType.Pyramid_Pile_Per_3D:
					InitPyramid_Pile(true);
					break;
					#endregion
					#region Taper
				case ChartType.Taper_Default:
					InitTaper();
					break;
				case ChartType.Taper_Layer_3D:
					InitTaper_Layer();
					break;
				case ChartType.Taper_Pile:
					InitTaper_Pile(false);
					break;
				case ChartType.Taper_Pile_Per:
					InitTaper_Pile(true);
					break;
				case ChartType.Taper_Default_3D:
					InitTaper();
					break;
				case ChartType.Taper_Pile_3D:
					InitTaper_Pile(false);
					break;
				case ChartType.Taper_Pile_Per_3D:
					InitTaper_Pile(true);
					break;
					#endregion
					//面积图
				case ChartType.Area_Default:
					InitArea();
					break;
				case ChartType.Area_Default_3D:
					InitArea();
					break;
					#region Area
					//堆积
				case ChartType.Area_Pile:
					InitArea_Pile(false);
					break;
				case ChartType.Area_Pile_3D:
					InitArea_Pile(false);
					break;
					//百分比
				case ChartType.Area_Pile_Per:
					InitArea_Pile(true);
					break;
				case ChartType.Area_Pile_Per_3D:
					InitArea_Pile(true);
					break;
					#endregion
					//折线
				case ChartType.BreakLine_Default:
					InitBreak();
					break;
				case ChartType.BreakLine_Default_Point:
					InitBreak();
					break;
				case ChartType.BreakLine_Default_3D:
					InitBreak();
					break;
					#region BreakLine
					//堆积模式
				case ChartType.BreakLine_Pile:
					InitBreak_Pile(false);
					break;
				case ChartType.BreakLine_Pile_Per:
					InitBreak_Pile(true);
					break;
				case ChartType.BreakLine_Pile_3D:
					InitBreak_Pile(false);
					break;
				case ChartType.BreakLine_Pile_Per_3D:
					InitBreak_Pile(true);
					break;
					#endregion
					//散点图
				case ChartType.Splot_BreakLine:
					InitSplot();
					break;
				case ChartType.Splot_3D_BreakLine:
					InitSplot();
					break;
				case ChartType.Splot_Curve_Point:
					InitSplot();
					break;
				case ChartType.Splot_BreakLine_Point:
					InitSplot();
					break;
				case ChartType.Splot_Curve:
					InitSplot();
					break;

					//饼形图
				case ChartType.Pie:
					InitPie();
					break;
				case ChartType.Pie_3D:
					InitPie();
					break;
				case ChartType.Pie_Split:
					InitPie();
					break;
				case ChartType.Pie_Split_3D:
					InitPie();
					break;
			}
		}

		private void DrawSeries(Graphics g,ChartType ct)
		{
			string curty=ct.ToString();
			Series[] sess=arrSe;
			PointF zero=Zero;
			float dx=_dx;
			if(ct!=BaseChartType)
			{
				sess=arrESe;
				zero=EZero;
				dx=_edx;
			}
			// Types that are not layered, area, line, scatter or pie hand each series to its own
			// Draw.
			if(curty.IndexOf("Layer")==-1 && curty.IndexOf("Area")==-1 && curty.IndexOf("Break")==-1 && curty.IndexOf("Splot")==-1 && curty.IndexOf("Pie")==-1)
			{
				//除开下面各种图形的类型计算公用方案
				foreach(Series sen in sess)
				{
					sen.Draw(g);
				}
				return;
			}
			
			//如果是层叠
			if(curty.IndexOf("Layer")!=-1)
			{
				//逆序绘制
				int total=arrs.Count;
				for(int ii=total-1;ii>=0;ii--)
				{
					Series sn=sess[ii];
					sn.Draw(g);
				}
				return;
			}

			//堆积区域
			if(curty.IndexOf("Area")!=-1 && ct!=ChartType.Area_Default_3D)
			{
				PointF[] pp=new PointF[iCols];
				float zm=0;
				if(!Is3D)
					for(int ii=0;ii<iCols;ii++)
					{
						zm=ii*dx;
						pp[ii]=new PointF(zero.X+zm,zero.Y);
					}
				else
				{
					float h=(float)Math.Sin(PI/4)*_dz/2;
					float w=(float)Math.Cos(PI/4)*_dz/2;
					for(int ii=0;ii<iCols;ii++)
					{
						zm=ii*dx;
						pp[ii]=new PointF(zero.X+zm+w,zero.Y-h);
					}
				}
				for(int ii=0;ii<sess.Length;ii++)
				{
					Series sn=sess[ii];
					pDrawArea(g,sn,ref pp);
				}
				return;
			}

			//区域3D
			if(ct==ChartType.Area_Default_3D)
			{
				PointF[] pp=new PointF[iCols];
				float zm=0;float zz=0;
				// Each series gets its own baseline at its depth, zz+_dz/4, matching the offsets
				// from InitArea. Series are drawn from back to front.
				for(int jj=sess.Length-1;jj>=0;jj--)
				{
					zz=jj*_dz;
					float h=(float)Math.Sin(PI/4)*(zz+_dz/4);
					float w=(float)Math.Cos(PI/4)*(zz+_dz/4);
					for(int ii=0;ii<iCols;ii++)
					{
						zm=ii*_dx;
						pp[ii]=new PointF(zero.X+zm+w,zero.Y-h);
					}
					Series sn=sess[jj];
					pDrawArea(g,sn,ref pp);
				}
				return;
			}

			//break
			if(curty.IndexOf("Break")!=-1)
			{
				pDrawBreak(g);
				return;
			}

			//splot
			if(curty.IndexOf("Splot")!=-1)
			{
				pDrawSplot(g);
				return;
			}

			//pie
			if(curty.IndexOf("Pie")!=-1)
			{
				pDrawPie(g);
				return;
			}
		}
		#endregion
	}
}
