// Stand-in for the Microcharts package (not served by any registry here): a bar chart, with the
// mark drawn at the top of each bar.
namespace Microcharts
{
    public class BarChart : Chart
    {
        public PointMode PointMode { get; set; } = PointMode.None;
    }
}
