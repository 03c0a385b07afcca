// Stand-in for the CommunityToolkit.Maui.MediaElement package, which NuGet does not serve here.
// It stands in for a sound device: Play() writes one line naming its Source as the sound, and the
// sound ends at once, raising MediaEnded.

using Microsoft.Maui.Hosting;

[assembly: Microsoft.Maui.Controls.XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Views
{
    public class MediaElement : Microsoft.Maui.Controls.View
    {
        public string? Source { get; set; }

        public event EventHandler? MediaEnded;

        public void Play()
        {
            Console.WriteLine($"[sound] {Source}");
            MediaEnded?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
        }
    }
}

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkitMediaElement(this MauiAppBuilder builder) => builder;
    }
}
