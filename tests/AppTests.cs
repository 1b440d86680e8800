using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Fonty.Host;
using Fonty.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Fonty.Tests
{
    /// <summary>
    /// Each test starts the app through the host's start code, on a data folder of its own, and reads
    /// what the host and the stand-ins print.
    /// </summary>
    public class AppTests : IDisposable
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "fonty-test-" + Guid.NewGuid());
        readonly StringWriter output = new StringWriter();

        public AppTests()
        {
            Environment.SetEnvironmentVariable("FONTY_APP_DATA", data);
            Environment.SetEnvironmentVariable("FONTY_THEME", null);
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            Directory.Delete(data, true);
        }

        static TextViewModel Model(Phone phone) => (TextViewModel)phone.Page.BindingContext;

        [Fact]
        public void Start_shows_every_style_of_the_list_and_focuses_the_editor()
        {
            var phone = new Phone();
            var fonts = Model(phone).Fonts;

            Assert.Equal(8, fonts.Count);
            Assert.Equal(Enumerable.Range(1, 8), fonts.Select(f => f.Index));
            Assert.Equal(new[] { 0, 0, 0, 0, 1, 0, 0, 1 }, fonts.Select(f => f.TakeLeft));
            Assert.Equal(new[] { 0, 0, 0, 1, 0, 1, 1, 1 }, fonts.Select(f => f.TakeRight));
            Assert.Equal("_", fonts[6].Space);
            Assert.Equal(" ", fonts[7].Space);
            using (var md5 = MD5.Create())
                Assert.Equal(Convert.ToHexString(md5.ComputeHash(Encoding.Unicode.GetBytes(fonts[3].Style))).ToLower(), fonts[3].Id);
            Assert.True(phone.Page.FindByName<Editor>("TextEntry").IsFocused);
            Assert.Contains("[keyboard shown]", output.ToString());
        }

        [Fact]
        public void Colours_follow_the_platform_theme()
        {
            Assert.Equal(Color.FromHex("#F4F4F4"), new Phone().Page.BackgroundColor);

            Environment.SetEnvironmentVariable("FONTY_THEME", "dark");
            Assert.Equal(Color.FromHex("#1F1B24"), new Phone().Page.BackgroundColor);
        }

        [Fact]
        public void App_Center_and_push_receive_the_start()
        {
            new Phone();

            Assert.Contains("[App Center] started: Analytics, Crashes", output.ToString());
            Assert.Contains("[OneSignal] started: {ONESIGNAL_APP_ID}, opened notifications handled: True", output.ToString());
        }

        [Fact]
        public void Typing_renders_every_style_and_empty_text_hides_the_stars()
        {
            var phone = new Phone();
            phone.Input("go");
            phone.Show();
            phone.Input("/star 3");

            phone.Input("  thequickbrownfoxjumpsoverthelazydog");
            var model = Model(phone);
            Assert.All(model.Fonts, f => Assert.Equal((f.Style + f.Space).Trim(), f.Text));
            Assert.Equal(model.Fonts[2].Style, model.FavoriteFonts.Single().Text);

            phone.Input("");
            Assert.All(model.Fonts, f => Assert.Equal("", f.Text));
            Assert.DoesNotContain("★", phone.Show());
            Assert.DoesNotContain("☆ ", phone.Show());
        }
    }
}
