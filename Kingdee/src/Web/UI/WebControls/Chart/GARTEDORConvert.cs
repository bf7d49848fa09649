/*
 * Turns the text of chart settings into the enum values the drawing code works with: chart kind,
 * label position, gradient mode and hatch pattern. Each of the four converters is static and works
 * the same way. It lowers its argument, passes it through a switch of lowercase literals, and
 * returns the matching member or a default chosen before the switch. The converters keep no fields
 * and share nothing, so they can be called in any order. Unknown text never raises an error, so a
 * misspelt setting shows up only as a chart drawn with the fallback value.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Kingdee.Web.UI.WebControls.Chart;

namespace Kingdee.Web.UI.WebControls.Chart
{
	/// <summary>
	/// Converts setting names from page markup into chart, position, gradient and hatch enum
	/// values. Every method lowercases its input before matching, so "Pie_3D" and "pie_3d" give the
	/// same result. Text that matches no case yields the method's default instead of an error. A
	/// null argument throws NullReferenceException at the ToLower call.
	/// </summary>
	public class GARTEDORConvert
	{
		/// <summary>
		/// The class declares no fields and every converter is static, so an instance made here
		/// carries nothing. Callers reach the converters through the class name, as in
		/// GARTEDORConvert.ToPosition(text).
		/// </summary>
		public GARTEDORConvert()
		{
		}

		/// <summary>
		/// Maps a chart type name to ChartType. For example, "Cube_Pile_Per_3D" lowers to
		/// "cube_pile_per_3d" and gives ChartType.Cube_Pile_Per_3D. Words must be joined with
		/// underscores exactly as in the case labels.
		/// </summary>
		public static ChartType ToChartType(string strCT)
        {
            // Fallback for unrecognised names. It equals the "cube" result, so a misspelt name
            // silently draws a plain cube chart.
            ChartType ct = ChartType.Cube;
            // All case labels are lowercase, because the input is lowered first. A new label
            // containing an uppercase letter could never match.
            switch (strCT.ToLower())
            {
                // ToLower uses the current thread culture. Under a Turkish culture, for example,
                // "CUBE_PILE" lowers to "cube_pıle" with a dotless i, misses "cube_pile" and falls
                // back to Cube. Input that is already lowercase avoids this in every converter
                // here.
                case "cube":
                    ct = ChartType.Cube;
                    break;
                // Only cube, bar, area, breakline and pie have a plain "_3d" name. "column_3d",
                // "pyramid_3d" and "taper_3d" reach no label and return Cube.
                case "cube_3d":
                    ct = ChartType.Cube_3D;
                    break;
                // The "_layer_3d" suffix is listed for cube, column, pyramid and taper but not for
                // bar or area, so "bar_layer_3d" returns Cube.
                case "cube_layer_3d":
                    ct = ChartType.Cube_Layer_3D;
                    break;
                case "cube_pile":
                    ct = ChartType.Cube_Pile;
                    break;
                // Suffix order is fixed: "pile" comes before "per", and "3d" always comes last.
                // For example, "cube_3d_pile" matches nothing and gives Cube.
                case "cube_pile_3d":
                    ct = ChartType.Cube_Pile_3D;
                    break;
                case "cube_pile_per":
                    ct = ChartType.Cube_Pile_Per;
                    break;
                case "cube_pile_per_3d":
                    ct = ChartType.Cube_Pile_Per_3D;
                    break;
                // The bar names repeat the cube set without "_layer_3d", six labels in all, each
                // mapping to the ChartType member of the same spelling.
                case "bar":
                    ct = ChartType.Bar;
                    break;
                case "bar_3d":
                    ct = ChartType.Bar_3D;
                    break;
                case "bar_pile":
                    ct = ChartType.Bar_Pile;
                    break;
                case "bar_pile_3d":
                    ct = ChartType.Bar_Pile_3D;
                    break;
                case "bar_pile_per":
                    ct = ChartType.Bar_Pile_Per;
                    break;
                case "bar_pile_per_3d":
                    ct = ChartType.Bar_Pile_Per_3D;
                    break;
                // Column, pyramid and taper each accept the same seven patterns: plain, "_pile",
                // "_pile_per", "_layer_3d", "_bar", "_bar_pile" and "_bar_pile_per". A name valid
                // for one is therefore valid for the others after swapping the first word. None of
                // them has a "_pile_3d" form.
                case "column":
                    ct = ChartType.Column;
                    break;
                case "column_layer_3d":
                    ct = ChartType.Column_Layer_3D;
                    break;
                case "column_pile":
                    ct = ChartType.Column_Pile;
                    break;
                case "column_pile_per":
                    ct = ChartType.Column_Pile_Per;
                    break;
                // In the "_bar" names, "bar" directly follows the family word. So
                // "column_pile_bar" matches nothing and returns Cube.
                case "column_bar":
                    ct = ChartType.Column_Bar;
                    break;
                case "column_bar_pile":
                    ct = ChartType.Column_Bar_Pile;
                    break;
                case "column_bar_pile_per":
                    ct = ChartType.Column_Bar_Pile_Per;
                    break;
                case "pyramid":
                    ct = ChartType.Pyramid;
                    break;
                case "pyramid_pile":
                    ct = ChartType.Pyramid_Pile;
                    break;
                case "pyramid_pile_per":
                    ct = ChartType.Pyramid_Pile_Per;
                    break;
                case "pyramid_layer_3d":
                    ct = ChartType.Pyramid_Layer_3D;
                    break;
                case "pyramid_bar":
                    ct = ChartType.Pyramid_Bar;
                    break;
                case "pyramid_bar_pile":
                    ct = ChartType.Pyramid_Bar_Pile;
                    break;
                case "pyramid_bar_pile_per":
                    ct = ChartType.Pyramid_Bar_Pile_Per;
                    break;
                case "taper":
                    ct = ChartType.Taper;
                    break;
                case "taper_layer_3d":
                    ct = ChartType.Taper_Layer_3D;
                    break;
                case "taper_pile":
                    ct = ChartType.Taper_Pile;
                    break;
                case "taper_pile_per":
                    ct = ChartType.Taper_Pile_Per;
                    break;
                case "taper_bar":
                    ct = ChartType.Taper_Bar;
                    break;
                case "taper_bar_pile":
                    ct = ChartType.Taper_Bar_Pile;
                    break;
                case "taper_bar_pile_per":
                    ct = ChartType.Taper_Bar_Pile_Per;
                    break;
                // The area names mirror the bar set exactly: plain, "_3d", "_pile", "_pile_3d",
                // "_pile_per" and "_pile_per_3d".
                case "area":
                    ct = ChartType.Area;
                    break;
                case "area_3d":
                    ct = ChartType.Area_3D;
                    break;
                case "area_pile":
                    ct = ChartType.Area_Pile;
                    break;
                case "area_pile_3d":
                    ct = ChartType.Area_Pile_3D;
                    break;
                case "area_pile_per":
                    ct = ChartType.Area_Pile_Per;
                    break;
                case "area_pile_per_3d":
                    ct = ChartType.Area_Pile_Per_3D;
                    break;
                // "breakline" is written as one word, so "break_line" falls back to Cube. Only the
                // plain line has a "_3d" form, and "_point" goes before "_pile", as in
                // "breakline_point_pile".
                case "breakline":
                    ct = ChartType.BreakLine;
                    break;
                case "breakline_3d":
                    ct = ChartType.BreakLine_3D;
                    break;
                case "breakline_point":
                    ct = ChartType.BreakLine_Point;
                    break;
                case "breakline_pile":
                    ct = ChartType.BreakLine_Pile;
                    break;
                case "breakline_pile_per":
                    ct = ChartType.BreakLine_Pile_Per;
                    break;
                case "breakline_point_pile":
                    ct = ChartType.BreakLine_Point_Pile;
                    break;
                case "breakline_point_pile_per":
                    ct = ChartType.BreakLine_Point_Pile_Per;
                    break;
                // The splot names add a line kind, "breakline" or "curve", optionally followed by
                // "_point". They have no pile or 3D forms, so "splot_3d" returns Cube.
                case "splot":
                    ct = ChartType.Splot;
                    break;
                case "splot_breakline":
                    ct = ChartType.Splot_BreakLine;
                    break;
                case "splot_breakline_point":
                    ct = ChartType.Splot_BreakLine_Point;
                    break;
                case "splot_curve":
                    ct = ChartType.Splot_Curve;
                    break;
                case "splot_curve_point":
                    ct = ChartType.Splot_Curve_Point;
                    break;
                // For pie, "_3d" follows "_split", so "pie_split_3d" matches while "pie_3d_split"
                // gives Cube.
                case "pie":
                    ct = ChartType.Pie;
                    break;
                case "pie_3d":
                    ct = ChartType.Pie_3D;
                    break;
                case "pie_split":
                    ct = ChartType.Pie_Split;
                    break;
                case "pie_split_3d":
                    ct = ChartType.Pie_Split_3D;
                    break;
            }
            // Each label ends in break, so at most one assignment runs. ct is either the matched
            // member or the Cube set before the switch, and an empty string also ends here with
            // Cube.
            return ct;
        }

        /// <summary>
        /// 将字符串类型的显示位置转换成Position类型
        /// </summary>
        public static Position ToPosition(string strPos)
        {
            // Unknown names, such as "centre", fall back to Right. "center" and "middle" are both
            // accepted and map to different members.
            Position pos = Position.Right;
            // Lowered first, so "TOP" and "top" both give Position.Top.
            switch (strPos.ToLower())
            {
                // Input is not trimmed here or in the other converters. " left" or "left " with a
                // space misses every label and gives Right.
                case "left":
                    pos = Position.Left;
                    break;
                case "right":
                    pos = Position.Right;
                    break;
                case "top":
                    pos = Position.Top;
                    break;
                case "bottom":
                    pos = Position.Bottom;
                    break;
                case "center":
                    pos = Position.Center;
                    break;
                case "middle":
                    pos = Position.Middle;
                    break;
            }
            // The default and the "right" label give the same member, so the result cannot show
            // whether "right" was given or the text was unknown.
            return pos;
        }

        /// <summary>
        /// Maps a gradient mode name to ChangeMode. For example, "CenterRadiate_3D_Reverse" gives
        /// ChangeMode.CenterRadiate_3D_Reverse.
        /// </summary>
        public static ChangeMode ToChangeMode(string strMode)
        {
            // Fallback for unmatched text. It is also the result of "vertical_fromleft", so
            // callers cannot tell an unknown name from that one.
            ChangeMode changeMode = ChangeMode.Vertical_FromLeft;
            // Each gradient name is a direction word, an underscore and a "from" part written as
            // one word, such as "horizontal_fromtop". "horizontal_from_top" misses every label and
            // gives Vertical_FromLeft.
            switch (strMode.ToLower())
            {
                // There is no bare "horizontal" or "vertical" label. Either word alone returns
                // Vertical_FromLeft, so "horizontal" by itself produces a vertical mode.
                case "horizontal_frombottom":
                    changeMode = ChangeMode.Horizontal_FromBottom;
                    break;
                case "horizontal_fromborder":
                    changeMode = ChangeMode.Horizontal_FromBorder;
                    break;
                case "horizontal_fromcenter":
                    changeMode = ChangeMode.Horizontal_FromCenter;
                    break;
                case "horizontal_fromtop":
                    changeMode = ChangeMode.Horizontal_FromTop;
                    break;
                // In the corner names the vertical word comes first. "angleradiate_frombottomleft"
                // matches, but "angleradiate_fromleftbottom" gives Vertical_FromLeft.
                case "angleradiate_frombottomleft":
                    changeMode = ChangeMode.AngleRadiate_FromBottomLeft;
                    break;
                case "angleradiate_frombottomright":
                    changeMode = ChangeMode.AngleRadiate_FromBottomRight;
                    break;
                case "angleradiate_fromtopleft":
                    changeMode = ChangeMode.AngleRadiate_FromTopLeft;
                    break;
                case "angleradiate_fromtopright":
                    changeMode = ChangeMode.AngleRadiate_FromTopRight;
                    break;
                // For center radiate, "_3d" precedes "_reverse", as "centerradiate_3d_reverse"
                // shows. "centerradiate_reverse_3d" falls back to the default.
                case "centerradiate":
                    changeMode = ChangeMode.CenterRadiate;
                    break;
                case "centerradiate_3d":
                    changeMode = ChangeMode.CenterRadiate_3D;
                    break;
                case "centerradiate_3d_reverse":
                    changeMode = ChangeMode.CenterRadiate_3D_Reverse;
                    break;
                case "centerradiate_reverse":
                    changeMode = ChangeMode.CenterRadiate_Reverse;
                    break;
                // Vertical and horizontal each offer four start points. Horizontal uses top and
                // bottom where vertical uses left and right, and both accept border and center.
                case "vertical_fromborder":
                    changeMode = ChangeMode.Vertical_FromBorder;
                    break;
                case "vertical_fromcenter":
                    changeMode = ChangeMode.Vertical_FromCenter;
                    break;
                case "vertical_fromleft":
                    changeMode = ChangeMode.Vertical_FromLeft;
                    break;
                case "vertical_fromright":
                    changeMode = ChangeMode.Vertical_FromRight;
                    break;
            }

            // Like the other converters, exactly one member is returned, either the matched one or
            // the default set before the switch.
            return changeMode;
        }

        /// <summary>
        /// Maps a hatch name to System.Drawing.Drawing2D.HatchStyle. Several names share a result.
        /// "cross", "largegrid", "max" and any unknown text all give Cross, while "horizontal" and
        /// "min" both give Horizontal.
        /// </summary>
        public static HatchStyle ToHatchStyle(string strStyle)
        {
            // Fallback for unmatched text, which draws the same pattern as an explicit "cross".
            HatchStyle style = HatchStyle.Cross;
            // Most labels are a HatchStyle member name in lowercase and map back to that member.
            // The exceptions are the explicit mappings for "largegrid", "max" and "min", plus the
            // second spelling sharing the SmallGrid case.
            switch (strStyle.ToLower())
            {
                case "backwarddiagonal":
                    style = HatchStyle.BackwardDiagonal;
                    break;
                case "cross":
                    style = HatchStyle.Cross;
                    break;
                case "darkdownwarddiagonal":
                    style = HatchStyle.DarkDownwardDiagonal;
                    break;
                case "darkhorizontal":
                    style = HatchStyle.DarkHorizontal;
                    break;
                case "darkupwarddiagonal":
                    style = HatchStyle.DarkUpwardDiagonal;
                    break;
                case "darkvertical":
                    style = HatchStyle.DarkVertical;
                    break;
                case "dasheddownwarddiagonal":
                    style = HatchStyle.DashedDownwardDiagonal;
                    break;
                case "dashedhorizontal":
                    style = HatchStyle.DashedHorizontal;
                    break;
                case "dashedupwarddiagonal":
                    style = HatchStyle.DashedUpwardDiagonal;
                    break;
                case "dashedvertical":
                    style = HatchStyle.DashedVertical;
                    break;
                case "diagonalbrick":
                    style = HatchStyle.DiagonalBrick;
                    break;
                case "diagonalcross":
                    style = HatchStyle.DiagonalCross;
                    break;
                case "divot":
                    style = HatchStyle.Divot;
                    break;
                case "dotteddiamond":
                    style = HatchStyle.DottedDiamond;
                    break;
                case "dottedgrid":
                    style = HatchStyle.DottedGrid;
                    break;
                case "forwarddiagonal":
                    style = HatchStyle.ForwardDiagonal;
                    break;
                case "horizontal":
                    style = HatchStyle.Horizontal;
                    break;
                case "horizontalbrick":
                    style = HatchStyle.HorizontalBrick;
                    break;
                case "largecheckerboard":
                    style = HatchStyle.LargeCheckerBoard;
                    break;
                case "largeconfetti":
                    style = HatchStyle.LargeConfetti;
                    break;
                // In System.Drawing, HatchStyle.LargeGrid has the same numeric value as Cross, so
                // this yields the pattern LargeGrid would.
                case "largegrid":
                    style = HatchStyle.Cross;
                    break;
                case "lightdownwarddiagonal":
                    style = HatchStyle.LightDownwardDiagonal;
                    break;
                case "lighthorizontal":
                    style = HatchStyle.LightHorizontal;
                    break;
                case "lightupwarddiagonal":
                    style = HatchStyle.LightUpwardDiagonal;
                    break;
                case "lightvertical":
                    style = HatchStyle.LightVertical;
                    break;
                // In System.Drawing, HatchStyle.Max shares its value with Cross and LargeGrid, and
                // HatchStyle.Min shares its value with Horizontal. These two cases therefore keep
                // the patterns those enum members stand for.
                case "max":
                    //将最大值转换为矩形加十字
                    style = HatchStyle.Cross;
                    break;
                case "min":
                    //将最小值转换为水平直线
                    style = HatchStyle.Horizontal;
                    break;
                case "narrowhorizontal":
                    style = HatchStyle.NarrowHorizontal;
                    break;
                case "narrowvertical":
                    style = HatchStyle.NarrowVertical;
                    break;
                case "outlineddiamond":
                    style = HatchStyle.OutlinedDiamond;
                    break;
                // Percent names use two digits, so "percent5" matches nothing and gives the
                // default Cross.
                case "percent05":
                    style = HatchStyle.Percent05;
                    break;
                case "percent10":
                    style = HatchStyle.Percent10;
                    break;
                case "percent20":
                    style = HatchStyle.Percent20;
                    break;
                case "percent25":
                    style = HatchStyle.Percent25;
                    break;
                case "percent30":
                    style = HatchStyle.Percent30;
                    break;
                case "percent40":
                    style = HatchStyle.Percent40;
                    break;
                case "percent50":
                    style = HatchStyle.Percent50;
                    break;
                case "percent60":
                    style = HatchStyle.Percent60;
                    break;
                case "percent70":
                    style = HatchStyle.Percent70;
                    break;
                case "percent75":
                    style = HatchStyle.Percent75;
                    break;
                case "percent80":
                    style = HatchStyle.Percent80;
                    break;
                // Percent90 is the highest percent level listed, so "percent100" matches nothing
                // and returns Cross.
                case "percent90":
                    style = HatchStyle.Percent90;
                    break;
                case "plaid":
                    style = HatchStyle.Plaid;
                    break;
                case "shingle":
                    style = HatchStyle.Shingle;
                    break;
                case "smallcheckerboard":
                    style = HatchStyle.SmallCheckerBoard;
                    break;
                case "smallconfetti":
                    style = HatchStyle.SmallConfetti;
                    break;
                // Both labels fall through to one assignment, so either spelling gives SmallGrid.
                case "smallgrid":
                case "smalldrid":
                    style = HatchStyle.SmallGrid;
                    break;
                case "soliddiamond":
                    style = HatchStyle.SolidDiamond;
                    break;
                case "sphere":
                    style = HatchStyle.Sphere;
                    break;
                case "trellis":
                    style = HatchStyle.Trellis;
                    break;
                case "vertical":
                    style = HatchStyle.Vertical;
                    break;
                case "wave":
                    style = HatchStyle.Wave;
                    break;
                case "weave":
                    style = HatchStyle.Weave;
                    break;
                case "widedownwarddiagonal":
                    style = HatchStyle.WideDownwardDiagonal;
                    break;
                case "wideupwarddiagonal":
                    style = HatchStyle.WideUpwardDiagonal;
                    break;
                case "zigzag":
                    style = HatchStyle.ZigZag;
                    break;
            }
            // Enum members that share a number compare equal. A caller that tests the result
            // against HatchStyle.LargeGrid therefore also matches results from "cross", "max" and
            // unknown text.
            return style;
        }
	}
}
