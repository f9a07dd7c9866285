using Xamarin.Forms;

namespace LifeStyle.Renders
{
    /// <summary>
    /// An Entry with a rounded, coloured border. The platform renderers draw the border from
    /// these values; red, green and blue give the border colour where BorderColor is not set.
    /// </summary>
    public class BorderCustomEntry : Entry
    {
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
        public double CornerRadius { get; set; }
        public int red { get; set; }
        public int green { get; set; }
        public int blue { get; set; }
    }
}
