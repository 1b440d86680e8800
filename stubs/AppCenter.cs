// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (not served here): a plain stand-in
// for the App Center service that sends nothing anywhere and shows what it receives on the console.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.WriteLine($"[App Center] started: {string.Join(", ", services.Select(s => s.Name))}");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name)
        {
            Console.WriteLine($"[Analytics] {name}");
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
