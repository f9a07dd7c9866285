// Stand-in for the FFImageLoading package (not served by any registry here): a change applied to
// an image after it is loaded, as listed in CachedImage.Transformations.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
