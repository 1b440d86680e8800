// Stand-in for two device APIs of Xamarin.Essentials, which throws
// NotImplementedInReferenceAssemblyException for them off a phone.
// FileSystem.AppDataDirectory is a folder on this machine (FONTY_APP_DATA points it elsewhere);
// the clipboard keeps the text it is given and shows it on the console.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory =>
            Environment.GetEnvironmentVariable("FONTY_APP_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fonty");
    }

    public static class Clipboard
    {
        static string text;

        public static Task SetTextAsync(string text)
        {
            Clipboard.text = text;
            Console.WriteLine($"[clipboard] {text}");
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(text);
    }
}
