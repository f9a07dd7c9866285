// Stand-in for the Microcharts package (not served by any registry here): the mark drawn at a
// chart's value.
namespace Microcharts
{
    public enum PointMode
    {
        None,
        Circle,
        Square
    }
}
