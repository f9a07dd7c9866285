// Stand-in for the SlideOverKit package (not served by any registry here): the side a slide menu comes in from.
namespace SlideOverKit
{
    public enum MenuOrientation
    {
        LeftToRight,
        RightToLeft
    }
}
