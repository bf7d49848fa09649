/*
 * Declares the shared option types for chart drawing: enums for gradient style, brush kind, text
 * alignment, axis direction and chart type, plus a struct that holds measured text size.
 * DataFlag.Draw chooses where to place a label by searching the ChartType member name for
 * substrings. Renaming a member can therefore move its labels. All five enums use long storage
 * with implicitly numbered members, so inserting a member renumbers every later one.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Kingdee.Web.UI.WebControls.Chart
{
    /// <summary>
    /// 渐变的方式
    /// </summary>
    public enum ChangeMode : long
    {
        //线性渐变方式(Horizontal-水平,Vertical-垂直)
        Horizontal_FromBottom,
        Horizontal_FromTop,
        Horizontal_FromCenter,
        Horizontal_FromBorder,

        Vertical_FromRight,
        Vertical_FromLeft,
        Vertical_FromCenter,
        Vertical_FromBorder,

        //放射状(AngleRadiate-角状放射,CenterRadiate-中心放射)
        AngleRadiate_FromTopLeft,
        AngleRadiate_FromTopRight,
        AngleRadiate_FromBottomLeft,
        AngleRadiate_FromBottomRight,

        CenterRadiate,
        CenterRadiate_Reverse,
        CenterRadiate_3D,
        CenterRadiate_3D_Reverse,

        //渐变笔刷(BrushType.ChangeBrush)的方式,KDBrush使用
        Vertical_FromTop,
        Vertical_RoundFromLeft,
        Vertical_RoundFromTop,
        Horizontal_FromLeft,
        Horizontal_RoundFromLeft,
        Horizontal_RoundFromTop,
        RoundFromLT,
        RoundFromRT,
        RoundFromLB,
        RoundFromRB,
        RoundFromCenter,
        RoundOutCenter,
        RoundToCenter,
        RoundFormCenter
    }
    /// <summary>
    /// 笔刷类型
    /// </summary>
    public enum BrushType : long
    {
        SolidBrush,
        LinearGradientBrush,
        PathGradientBrush,
        HatchBrush,
        TextureBrush,
        ChangeBrush      //按ChangeMode渐变
    }
    /// <summary>
    /// 文本项的位置信息
    /// </summary>
    public enum Position : long
    {
        /// <summary>
        /// Horizontal and vertical alignments share one enum, numbered 0 to 5 in this order.
        /// </summary>
        Left,        //左对齐
        Center,      //居中对齐
        Right,       //右对齐
        Top,         //上对齐
        Middle,      //中对齐
        Bottom,      //下对齐
    }
    /// <summary>
    /// 轴线朝向
    /// </summary>
    public enum Direction : long
    {
        Left,  
        Right,
        Top,
        Bottom
    }


    /// <summary>
    /// 图形类型
    /// </summary>
    public enum ChartType : long
    {
        /// <summary>
        /// DataFlag.Draw treats any name containing _Pile as stacked, such as Cube_Pile or
        /// Area_Pile_Per. A name containing both _Pile and Bar, such as Bar_Pile_3D, gets the
        /// stacked bar offset.
        /// </summary>
        Cube, Cube_Pile, Cube_Pile_Per, Cube_3D, Cube_Pile_3D, Cube_Pile_Per_3D, Cube_Layer_3D,
        Bar, Bar_Pile, Bar_Pile_Per, Bar_3D, Bar_Pile_3D, Bar_Pile_Per_3D,
        BreakLine, BreakLine_Pile, BreakLine_Pile_Per, BreakLine_Point, BreakLine_Point_Pile, BreakLine_Point_Pile_Per, BreakLine_3D,
        Area, Area_Pile, Area_Pile_Per, Area_3D, Area_Pile_3D, Area_Pile_Per_3D,
        /// <summary>
        /// All four names contain Pie. Their label offset cancels the half-width shift, so the text
        /// starts exactly at the item position with no vertical offset.
        /// </summary>
        Pie, Pie_3D, Pie_Split, Pie_Split_3D,
        Splot, Splot_Curve, Splot_Curve_Point, Splot_BreakLine, Splot_BreakLine_Point,
        /// <summary>
        /// Column_Bar, Taper_Bar and Pyramid_Bar contain Bar, so their labels are placed beside the
        /// bar end rather than centred above the item.
        /// </summary>
        Column, Column_Pile, Column_Pile_Per, Column_Bar, Column_Bar_Pile, Column_Bar_Pile_Per, Column_Layer_3D,
        Taper, Taper_Pile, Taper_Pile_Per, Taper_Bar, Taper_Bar_Pile, Taper_Bar_Pile_Per, Taper_Layer_3D,
        Pyramid, Pyramid_Pile, Pyramid_Pile_Per, Pyramid_Bar, Pyramid_Bar_Pile, Pyramid_Bar_Pile_Per, Pyramid_Layer_3D,
        //Sharp2D布局使用的类型(Column-方柱,Cylinder-圆柱)
        Column_Default, Column_Default_3D, Column_Pile_3D, Column_Pile_Per_3D,
        Bar_Default, Bar_Default_3D,
        Cylinder_Default, Cylinder_Default_3D, Cylinder_Layer_3D, Cylinder_Pile, Cylinder_Pile_3D, Cylinder_Pile_Per, Cylinder_Pile_Per_3D,
        Pyramid_Default, Pyramid_Default_3D, Pyramid_Pile_3D, Pyramid_Pile_Per_3D,
        Taper_Default, Taper_Default_3D, Taper_Pile_3D, Taper_Pile_Per_3D,
        Area_Default, Area_Default_3D,
        BreakLine_Default, BreakLine_Default_Point, BreakLine_Default_3D, BreakLine_Pile_3D, BreakLine_Pile_Per_3D,
        Splot_3D_BreakLine,
        //Entity绘制使用的类型
        AdvancedBarChart, AnchorBarChart, AnchorFloatedBarChart, FloatedBarChart, NoDirectionBarChart, NoDirectionFloatedBarChart,
        AdvancedCylinderChart, FloatedCylinderChart, AnchorCylinderChart, AnchorFloatedCylinderChart, NoDirectionCylinderChart, NoDirectionFloatedCylinderChart,
        AdvancedPyramidChart, FloatedPyramidChart, AnchorPyramidChart, AnchorFloatedPyramidChart, NoDirectionPyramidChart, NoDirectionFloatedPyramidChart,
        AdvancedTaperSegmentChart, FloatedTaperSegmentChart, AnchorTaperSegmentChart, AnchorFloatedTaperSegmentChart, NoDirectionTaperSegmentChart, NoDirectionFloatedTaperSegmentChart,
        Area2DChart, AreaStackChart, AreaPctStackChart, LinearAreaChart, LinearAreaStackChart, LinearAreaPctStackChart,
        /// <summary>
        /// BreakChart and BreakPointChart lack the substring BreakLine, and the Scatterplot names
        /// below lack Splot. Unlike the BreakLine and Splot members, they do not get the zero
        /// offset.
        /// </summary>
        BreakChart, RangeBreakChart, LiquideBreakChart, LiquideBreakPointChart, BreakPointChart, BreakMultiChart, LiquideBreakStackChart,
        ScatterplotPointChart, ScatterplotChart, ScatterplotMultiChart, ScatterplotLineChart, ScatterplotMultiPointChart, ScatterplotNoPointChart, ScatterplotNoPointMultiChart,
        StockHLC, StockHLCStick, StockHLCPoint, StockOHLC, StockOHLCStick, StockOHLCPoint, StockVHLC, StockVHLCStick, StockVHLCPoint,
        PieChart, BoutPieChart, Bout1PieChart, Bout2PieChart
    }
    /// <summary>
    /// 文字大小
    /// </summary>
    public struct CommentSize
    {
        /// <summary>
        /// UseTool.GetCS fills this for a text and a box. DataFlag.Draw reads only Width and
        /// Height, to grow the label size and to size the text rectangle.
        /// </summary>
        public float Height;       //文字高度
        public float Width;        //文字宽度
        public float Linage;       //文字行数
        public StringFormat SFormat; //输出格式(对于一行完整输出的输出情况,输出格式参数起始无影响,它只对那些可能有多行的情况起起作用)
        public int PerLine;          //每行的个数
        public int TCount;          //总共的个数
    }
}
