/*
 * Tests that drive the whole app through Phone, just as the console program does. The constructor
 * points FONTY_APP_DATA at a fresh temp folder, so the favourites database starts empty. It also
 * redirects Console into a StringWriter, which the asserts search for the host's printed lines.
 * Each test builds one or more Phones, feeds input lines, calls Show where card numbers are needed
 * and checks the view model, the page or the output. Dispose restores a console writer and deletes
 * the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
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
        /// <summary>
        /// xUnit creates a new instance per test, so the Guid gives each test its own folder.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "fonty-test-" + Guid.NewGuid());
        readonly StringWriter output = new StringWriter();

        public AppTests()
        {
            Environment.SetEnvironmentVariable("FONTY_APP_DATA", data);
            // Cleared so a dark theme set by an earlier test does not carry over.
            Environment.SetEnvironmentVariable("FONTY_THEME", null);
            Console.SetOut(output);
        }

        public void Dispose()
        {
            // AutoFlush so later writes reach the real console without an explicit flush.
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            Directory.Delete(data, true);
        }

        /// <summary>
        /// The page's BindingContext is expected to be a TextViewModel.
        /// </summary>
        static TextViewModel Model(Phone phone) => (TextViewModel)phone.Page.BindingContext;

        [Fact]
        public void Start_shows_every_style_of_the_list_and_focuses_the_editor()
        {
            var phone = new Phone();
            var fonts = Model(phone).Fonts;

            Assert.Equal(8, fonts.Count);
            Assert.Equal(Enumerable.Range(1, 8), fonts.Select(f => f.Index));
            // Per style, how many extra characters each letter takes on its left and right.
            Assert.Equal(new[] { 0, 0, 0, 0, 1, 0, 0, 1 }, fonts.Select(f => f.TakeLeft));
            Assert.Equal(new[] { 0, 0, 0, 1, 0, 1, 1, 1 }, fonts.Select(f => f.TakeRight));
            Assert.Equal("_", fonts[6].Space);
            Assert.Equal(" ", fonts[7].Space);
            // Id is the lowercase hex MD5 of the style string's UTF-16 little-endian bytes.
            using (var md5 = MD5.Create())
                Assert.Equal(Convert.ToHexString(md5.ComputeHash(Encoding.Unicode.GetBytes(fonts[3].Style))).ToLower(), fonts[3].Id);
            // Focus comes from starting alone, with no input, and Phone's focus handler prints the
            // keyboard line.
            Assert.True(phone.Page.FindByName<Editor>("TextEntry").IsFocused);
            Assert.Contains("[keyboard shown]", output.ToString());
        }

        [Fact]
        public void Colours_follow_the_platform_theme()
        {
            Assert.Equal(Color.FromHex("#F4F4F4"), new Phone().Page.BackgroundColor);

            Environment.SetEnvironmentVariable("FONTY_THEME", "dark");
            // A second Phone picks up the new theme, because RequestedTheme reads the variable on
            // each call.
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
            // Text is typed first so the stars are visible, then Show numbers the cards so "/star
            // 3" can find card 3.
            phone.Input("go");
            phone.Show();
            phone.Input("/star 3");

            phone.Input("  thequickbrownfoxjumpsoverthelazydog");
            var model = Model(phone);
            // Each style's expected text is built from its own Style string.
            Assert.All(model.Fonts, f => Assert.Equal((f.Style + f.Space).Trim(), f.Text));
            Assert.Equal(model.Fonts[2].Style, model.FavoriteFonts.Single().Text);

            // An empty line clears the editor. Every text empties and Show prints no filled or
            // outline star.
            phone.Input("");
            Assert.All(model.Fonts, f => Assert.Equal("", f.Text));
            Assert.DoesNotContain("★", phone.Show());
            Assert.DoesNotContain("☆ ", phone.Show());
        }

        [Fact]
        public async Task Tapping_a_card_copies_its_text()
        {
            var phone = new Phone();
            phone.Show();
            // With an empty editor, tapping copies nothing and no toast appears.
            phone.Input("/tap 2");
            Assert.DoesNotContain("Copied!", output.ToString());

            phone.Input("Hi");
            phone.Show();
            phone.Input("/tap 2");

            Assert.Equal("ⓗⓘ", await Xamarin.Essentials.Clipboard.GetTextAsync());
            // The clipboard line, the toast and the analytics event are printed in that order,
            // each ending in a newline.
            Assert.EndsWith(string.Join(Environment.NewLine, "[clipboard] ⓗⓘ", "[toast] Copied!", "[Analytics] Copied!", ""), output.ToString());
        }

        [Fact]
        public void Star_keeps_a_style_among_the_favourites_and_takes_it_off_again()
        {
            var phone = new Phone();
            phone.Input("ab");
            phone.Show();
            phone.Input("/star 2");

            var shown = phone.Show();
            // The favourite is shown first as card 1, so the same style in the All list moves from
            // card 2 to card 3.
            Assert.Contains("Favorites" + Environment.NewLine + "  1. ★ ⓐⓑ", shown);
            Assert.Contains("  3. ★ ⓐⓑ", shown);

            // Card 1 is now the favourite; starring it again removes it and the style returns to
            // card 2 with an outline star.
            phone.Input("/star 1");
            shown = phone.Show();
            Assert.Contains("You have no favorites!", shown);
            Assert.Contains("  2. ☆ ⓐⓑ", shown);
        }

        [Fact]
        public void Favourites_come_back_after_a_restart()
        {
            var first = new Phone();
            first.Input("ab");
            first.Show();
            first.Input("/star 5");

            // Same data folder, so the second Phone reads back the favourite the first one stored.
            var again = new Phone();
            var model = Model(again);
            var favorite = Assert.Single(model.FavoriteFonts);
            Assert.Equal(model.Fonts[4].Id, favorite.Id);
            // Its text is empty because the new editor is empty, and it follows input from then
            // on.
            Assert.Equal("", favorite.Text);
            Assert.True(model.Fonts[4].Favorite);

            again.Input("x");
            Assert.Equal("𝔁", favorite.Text);
        }

        [Fact]
        public void Scrolling_hides_the_keyboard_after_more_than_one_char()
        {
            var phone = new Phone();
            var editor = phone.Page.FindByName<Editor>("TextEntry");
            // One character and a scroll keep the keyboard; two characters and a scroll hide it.
            phone.Input("a");
            phone.Input("/scroll");
            Assert.True(editor.IsFocused);

            phone.Input("ab");
            phone.Input("/scroll");
            Assert.False(editor.IsFocused);
            Assert.EndsWith("[keyboard hidden]" + Environment.NewLine, output.ToString());
        }
    }
}
