// Stand-in for the Microcharts package (not served by any registry here): what every chart holds,
// its entries and the size of its labels.
using System.Collections.Generic;

namespace Microcharts
{
    public abstract class Chart
    {
        public IEnumerable<Entry> Entries { get; set; } = new List<Entry>();

        public float LabelTextSize { get; set; } = 16;
    }
}
