// Stand-in for the CarouselView.FormsPlugin package (not served by any registry here): the
// direction a carousel's pages scroll in.
namespace CarouselView.FormsPlugin.Abstractions
{
    public enum CarouselViewOrientation
    {
        Horizontal,
        Vertical
    }
}
