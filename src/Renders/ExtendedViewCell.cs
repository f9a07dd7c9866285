using Xamarin.Forms;

namespace LifeStyle.Renders
{
    /// <summary>
    /// A ViewCell whose background takes SelectedBackgroundColor when the row is selected (drawn by
    /// the platform renderers).
    /// </summary>
    public class ExtendedViewCell : ViewCell
    {
        public Color SelectedBackgroundColor { get; set; }
    }
}
