// Stand-in for the Microcharts.Forms package (not served by any registry here): the view that
// shows a Microcharts chart; it holds the chart set on it.
using Xamarin.Forms;

namespace Microcharts.Forms
{
    public class ChartView : View
    {
        public Chart Chart { get; set; }
    }
}
