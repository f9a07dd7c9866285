// Stands in for the Plugin.Media package (CrossMedia.Current, IMedia, MediaFile): the gallery is
// the picture file named by the setting LIFESTYLE_GALLERY_PICK; unset or missing means the user
// cancelled the pick.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        Task<MediaFile> PickPhotoAsync();
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation : IMedia
    {
        public const string GalleryPickVariable = "LIFESTYLE_GALLERY_PICK";

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync()
        {
            string path = Environment.GetEnvironmentVariable(GalleryPickVariable);
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
            {
                return Task.FromResult<MediaFile>(null);
            }
            return Task.FromResult(new MediaFile(System.IO.Path.GetFullPath(path)));
        }
    }
}
