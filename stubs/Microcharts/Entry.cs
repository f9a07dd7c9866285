// Stand-in for the Microcharts package (not served by any registry here): one value of a chart
// with its labels and colours.
namespace Microcharts
{
    public class Entry
    {
        public Entry(float value)
        {
            Value = value;
        }

        public float Value { get; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }

        public SkiaSharp.SKColor Color { get; set; }

        public SkiaSharp.SKColor TextColor { get; set; }
    }
}
