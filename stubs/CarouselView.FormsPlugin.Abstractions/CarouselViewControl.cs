// Stand-in for the CarouselView.FormsPlugin package (not served by any registry here): a view
// that pages through items made from its ItemTemplate. It holds the settings set on it.
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class CarouselViewControl : View
    {
        public bool ShowIndicators { get; set; }

        public CarouselViewOrientation Orientation { get; set; }

        public Color CurrentPageIndicatorTintColor { get; set; }

        public DataTemplate ItemTemplate { get; set; }
    }
}
