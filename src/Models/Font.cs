/*
 * Turns plain text into styled text by finding each letter's first position in Quick and reading
 * the matching run of characters from Style. Each letter owns a slot of ZauzimaZnaka characters
 * (TakeLeft + TakeRight + 1), so its position is scaled by that width to find the run. GetText
 * concatenates GetChar over every character of its input and appends Space. Setters skip writes
 * that change nothing and raise notifications through the cached arguments in ChangeArgs,
 * including those for derived values.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Fonty.Models
{
    public class Font : INotifyPropertyChanged
    {
        private string id;
        private string text;
        private string style;
        private string space;
        private int offset;
        private int index;
        private bool favorite;
        private int takeLeft;
        private int takeRight;

        #region -- Public Properties --

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Letters map to their first position here. For example, 'o' maps to 10, not to its later
        /// occurrences.
        /// </summary>
        private string Quick = "thequickbrownfoxjumpsoverthelazydog";
        public string Id
        {
            get { return id; }

            set
            {
                // An ordinal comparison skips writes that change nothing, so listeners only hear
                // of real changes; the other setters follow the same pattern.
                if (string.Equals(id, value, StringComparison.Ordinal))
                    return;

                id = value;
                RaisePropertyChanged(ChangeArgs.Id);
            }
        }


        public string Text
        {
            get { return text; }

            set
            {
                if (string.Equals(text, value, StringComparison.Ordinal))
                    return;

                text = value;
                RaisePropertyChanged(ChangeArgs.Text);
            }
        }

        public string Style
        {
            get { return style; }

            set
            {
                if (string.Equals(style, value, StringComparison.Ordinal))
                    return;

                style = value;
                // Chars is computed from Style, so its change is raised too, before Style's own.
                RaisePropertyChanged(ChangeArgs.Chars);
                RaisePropertyChanged(ChangeArgs.Style);
            }
        }

        public string Space
        {
            get { return space; }

            set
            {
                if (string.Equals(space, value, StringComparison.Ordinal))
                    return;

                space = value;
                RaisePropertyChanged(ChangeArgs.Space);
            }
        }

        public int Offset
        {
            get { return offset; }

            set
            {
                if (offset == value)
                    return;

                offset = value;
                RaisePropertyChanged(ChangeArgs.Offset);
            }
        }

        public int Index
        {
            get { return index; }

            set
            {
                if (index == value)
                    return;

                index = value;
                RaisePropertyChanged(ChangeArgs.Index);
            }
        }

        public bool Favorite
        {
            get { return favorite; }

            set
            {
                if (favorite == value)
                    return;

                favorite = value;
                RaisePropertyChanged(ChangeArgs.Favorite);
            }
        }

        public int TakeLeft
        {
            get { return takeLeft; }

            set
            {
                if (takeLeft == value)
                    return;

                takeLeft = value;
                // The three computed properties depend on both counts, so each count setter raises
                // them along with its own name.
                RaisePropertyChanged(ChangeArgs.ZauzimaZnaka);
                RaisePropertyChanged(ChangeArgs.UzmiSamoLijevoOdZnaka);
                RaisePropertyChanged(ChangeArgs.UzmiSamoDesnoOdZnaka);
                RaisePropertyChanged(ChangeArgs.TakeLeft);
            }
        }

        public int TakeRight
        {
            get { return takeRight; }

            set
            {
                if (takeRight == value)
                    return;

                takeRight = value;
                RaisePropertyChanged(ChangeArgs.ZauzimaZnaka);
                RaisePropertyChanged(ChangeArgs.UzmiSamoLijevoOdZnaka);
                RaisePropertyChanged(ChangeArgs.UzmiSamoDesnoOdZnaka);
                RaisePropertyChanged(ChangeArgs.TakeRight);
            }
        }

        /// <summary>
        /// Number of Style characters each Quick letter takes; for example, TakeLeft 1 and
        /// TakeRight 1 give 3.
        /// </summary>
        public int ZauzimaZnaka
        {
            get { return TakeLeft + TakeRight + 1; }
        }

        /// <summary>
        /// True only for a left-only split, such as TakeLeft 1 and TakeRight 0; GetChar uses it to
        /// pick the base position when the width is 2.
        /// </summary>
        public bool UzmiSamoLijevoOdZnaka
        {
            get { return TakeLeft > 0 && TakeRight == 0; }
        }

        public bool UzmiSamoDesnoOdZnaka
        {
            get { return TakeRight > 0 && TakeLeft == 0; }
        }

        /// <summary>
        /// Positions count UTF-16 code units, as ToCharArray returns them, so Style lengths and
        /// offsets are in those units.
        /// </summary>
        private char[] Chars
        {
            get
            {
                return Style.ToCharArray();
            }
        }

        #endregion

        /// <summary>
        /// Lowercases the input and maps a space to Space. For a letter in Quick it returns the run
        /// of Style characters in that letter's slot; anything else comes back lowercased.
        /// </summary>
        public string GetChar(string slovo)
        {
            try
            {
                slovo = slovo.ToLower();
                if (slovo == " ")
                    return Space;

                // Convert.ToChar throws unless slovo is exactly one character, and the catch then
                // returns the lowercased text.
                var slovoIndex = Quick.IndexOf(Convert.ToChar(slovo));

                if (Quick.Contains(slovo))
                {
                    // When both counts are 0 the index is used as it stands, so 'h' (index 1)
                    // returns Chars[1].
                    var offest = slovoIndex;
                    //First char start 0, second char start 3,5,7....
                    if (ZauzimaZnaka > 2)
                    {
                        // The base character sits one past the slot start: with counts 1 and 1,
                        // 'h' gives 1*3+1 = 4, so Chars[3], Chars[4] and Chars[5] are returned.
                        offest = slovoIndex * ZauzimaZnaka + 1;
                    }
                    else
                    {
                        if (UzmiSamoLijevoOdZnaka)
                        {
                            // Left-only with width 2: 'h' gives 1*2+1 = 3, so Chars[2] and
                            // Chars[3] are returned.
                            offest = slovoIndex * ZauzimaZnaka + 1;
                        }

                        if (UzmiSamoDesnoOdZnaka)
                        {
                            // Right-only with width 2: 'h' gives 2, so Chars[2] and Chars[3] are
                            // returned.
                            offest = slovoIndex * ZauzimaZnaka;
                        }
                    }

                    var slovoRezultat = "";
                    if (TakeLeft > 0)
                        slovoRezultat = Chars[offest - TakeLeft].ToString();
                    slovoRezultat += Chars[offest].ToString();
                    if (TakeRight > 0)
                        slovoRezultat += Chars[offest + TakeRight].ToString();

                    return slovoRezultat;
                }
                else
                    return slovo;
            }
            catch (Exception)
            {
                // An index past the end of Style, a null input or a multi-character input all land
                // here and return slovo as it stands at that point.
                return slovo;
            }

        }

        /// <summary>
        /// Renders one UTF-16 unit at a time. Each half of a surrogate pair is not found in Quick,
        /// so it comes back unchanged and the pair is rejoined.
        /// </summary>
        public string GetText(string normalText)
        {

            var text = "";
            var rijeci = normalText.ToCharArray();
            // Empty input returns "" without appending Space.
            if (rijeci.Length == 0)
            {
                return "";
            }
            foreach (var r in rijeci)
            {
                text += GetChar(r.ToString());
            }

            // Space is appended before Trim, so a whitespace Space is removed again while a
            // non-whitespace override stays as a trailing mark. Trim also drops leading and
            // trailing whitespace from the rendered text.
            return (text + Space).Trim();
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
