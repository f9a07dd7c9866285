// Stand-in for the FFImageLoading.Transformations package (not served by any registry here):
// the transformation that crops an image to a circle.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}
