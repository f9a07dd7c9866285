// Stands in for the Plugin.Share package (CrossShare.Current, IShare, ShareMessage): what would be
// shared or opened in the browser is printed as a line on standard output (the phone's screen).
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
        Task<bool> OpenBrowser(string url);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareImplementation();
    }

    public class ShareImplementation : IShare
    {
        public Task<bool> Share(ShareMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            Print("[share] " + message.Title + " | " + message.Text + " | " + message.Url);
            return Task.FromResult(true);
        }

        public Task<bool> OpenBrowser(string url)
        {
            Print("[browser] " + url);
            return Task.FromResult(true);
        }

        private static void Print(string line)
        {
            Console.Out.WriteLine(line);
            Console.Out.Flush();
        }
    }
}
