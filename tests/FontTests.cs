/*
 * Unit tests for Font's conversion and for CharIndexMatrix. Fonts are built whose Style strings
 * mark each letter, so each letter's slice can be seen in the output. The assembly-wide attribute
 * turns off parallel runs, which AppTests need because they change environment variables and
 * Console output.
 */
using System.Linq;
using Fonty.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fonty.Tests
{
    public class FontTests
    {
        /// <summary>
        /// Each test style is built one letter at a time from this string.
        /// </summary>
        const string Quick = "thequickbrownfoxjumpsoverthelazydog";

        [Fact]
        public void Each_letter_takes_as_many_chars_as_the_style_gives()
        {
            var one = new Font { Style = Quick.ToUpper() };
            var right = new Font { Style = string.Concat(Quick.Select(c => $"{c}>")), TakeRight = 1 };
            var left = new Font { Style = string.Concat(Quick.Select(c => $"<{c}")), TakeLeft = 1 };
            // TakeLeft and TakeRight count extra characters before and after each letter. With 1
            // and 1, "g" becomes "<g>", so "got" gives "<g><o><t>".
            var three = new Font { Style = string.Concat(Quick.Select(c => $"<{c}>")), TakeLeft = 1, TakeRight = 1 };

            Assert.Equal("GOT", one.GetText("got"));
            Assert.Equal("g>o>t>", right.GetText("got"));
            Assert.Equal("<g<o<t", left.GetText("got"));
            Assert.Equal("<g><o><t>", three.GetText("got"));
        }

        [Fact]
        public void Other_input_follows_the_rules()
        {
            var font = new Font { Style = Quick.ToUpper(), Space = " " };
            var marked = new Font { Style = Quick.ToUpper(), Space = "_" };

            // An uppercase letter and a space come back unchanged, and digits and punctuation pass
            // through. A multi-character GetChar input comes back in lower case. With Space "_",
            // "a b" gives "A_B_".
            Assert.Equal("A", font.GetChar("A"));
            Assert.Equal(" ", font.GetChar(" "));
            Assert.Equal("7!", font.GetText("7!"));
            Assert.Equal("ab", font.GetChar("AB"));
            Assert.Equal("", font.GetText(""));
            Assert.Equal("A B", font.GetText("a b"));
            Assert.Equal("A_B_", marked.GetText("a b"));
        }

        [Fact]
        public void Each_matrix_is_a_dictionary_of_its_own()
        {
            var first = CharIndexMatrix.GetMatrix();
            // Changing one returned matrix leaves the next call's "a" at 0, so each call builds
            // its own dictionary.
            first["a"] = 9;

            Assert.Equal(0, CharIndexMatrix.GetMatrix()["a"]);
        }
    }
}
