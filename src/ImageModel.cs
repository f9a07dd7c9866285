/*
 * Holds one image path string for views to bind to.
 */
namespace LifeStyle.Views
{
    public class ImageModel
    {
        public string ImagePath { get; set; }

    }
}
