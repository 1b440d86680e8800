// Stand-in for Xamarin.Forms' Android platform, which does not run here: only what the app's run
// needs. The theme is Light unless FONTY_THEME is "dark".
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Fonty.Host
{
    /// <summary>
    /// The main thread is the caller's thread, the theme comes from an environment variable and
    /// named sizes are fixed. Every other member throws NotSupportedException, so any app path that
    /// reaches one fails at once.
    /// </summary>
    class PlatformServices : IPlatformServices
    {
        /// <summary>
        /// False, so Forms runs its work directly on the calling thread.
        /// </summary>
        public bool IsInvokeRequired => false;

        /// <summary>
        /// Compared case-insensitively, so "Dark" also selects Dark. An unset or any other value
        /// gives Light.
        /// </summary>
        public OSAppTheme RequestedTheme =>
            string.Equals(Environment.GetEnvironmentVariable("FONTY_THEME"), "dark", StringComparison.OrdinalIgnoreCase)
                ? OSAppTheme.Dark : OSAppTheme.Light;

        /// <summary>
        /// Reported as Android, so platform-specific values pick their Android entries.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// The action runs before this call returns, not after queuing.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();

        /// <summary>
        /// Every assembly loaded in the current domain at the time of the call.
        /// </summary>
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            // Micro 10, Small 14, Large 22; Default, Medium and every other size give 18.
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                default: return 18;
            }
        }

        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// A new empty dictionary on each call, so no system resource key resolves.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // The platform's toast for IMessage, as the phone project supplied it.
    class Toast : Fonty.Services.IMessage
    {
        public void LongAlert(string message) => Console.WriteLine($"[toast] {message}");
        public void ShortAlert(string message) => Console.WriteLine($"[toast] {message}");
    }
}
