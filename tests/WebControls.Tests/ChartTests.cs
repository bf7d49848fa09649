using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Kingdee.Web.UI.WebControls.Chart;
using Xunit;

namespace WebControls.Tests
{
    /// <summary>
    /// The chart engine draws a bar chart of two series to an image, each series in its colour.
    /// </summary>
    public class ChartTests
    {
        [Fact]
        public void BarChartDrawsEachSeriesInItsColourAndLength()
        {
            // Header row of category names, then one row per series with its name first.
            object[,] data =
            {
                { "", "Q1", "Q2", "Q3" },
                { "A", 10.0, 10.0, 10.0 },
                { "B", 40.0, 40.0, 40.0 },
            };
            Chart chart = new Chart(400, 300, ChartType.Bar_Default, ref data);
            chart.InitLegend();
            chart.InitCoordinate();
            chart.InitSharp();
            MemoryStream ms = chart.SaveToMemory(ImageFormat.Png);
            ms.Position = 0;

            using (Bitmap bmp = new Bitmap(ms))
            {
                Assert.Equal(new Size(400, 300), bmp.Size);
                // The engine's first two series colours.
                int first = 0, second = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        int argb = bmp.GetPixel(x, y).ToArgb();
                        if (argb == Color.FromArgb(255, 128, 0).ToArgb()) first++;
                        if (argb == Color.FromArgb(0, 128, 192).ToArgb()) second++;
                    }
                // More than the legend's marker: the bars are drawn; B's bars are four times A's.
                Assert.True(first > 500, "series A drew " + first + " pixels");
                Assert.True(second > 3 * first, "series B drew " + second + " pixels, A " + first);
            }
        }
    }
}
