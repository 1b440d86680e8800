/*
 * Holds one shared PropertyChangedEventArgs per property name, so the setters in Font and
 * TextViewModel raise notifications without building new arguments each time. Each string has to
 * match, exactly, the name of the property that bindings observe, or listeners won't react to the
 * change.
 */
using System.ComponentModel;

namespace Fonty
{
    internal static class ChangeArgs
    {
        internal static readonly PropertyChangedEventArgs AddRemove = new PropertyChangedEventArgs("AddRemove");
        /// <summary>
        /// Font raises Chars whenever Style changes, because its private Chars array is derived
        /// from Style.
        /// </summary>
        internal static readonly PropertyChangedEventArgs Chars = new PropertyChangedEventArgs("Chars");
        internal static readonly PropertyChangedEventArgs Copy = new PropertyChangedEventArgs("Copy");
        internal static readonly PropertyChangedEventArgs Favorite = new PropertyChangedEventArgs("Favorite");
        internal static readonly PropertyChangedEventArgs FavoriteFonts = new PropertyChangedEventArgs("FavoriteFonts");
        internal static readonly PropertyChangedEventArgs Fonts = new PropertyChangedEventArgs("Fonts");
        internal static readonly PropertyChangedEventArgs Id = new PropertyChangedEventArgs("Id");
        internal static readonly PropertyChangedEventArgs Index = new PropertyChangedEventArgs("Index");
        internal static readonly PropertyChangedEventArgs Offset = new PropertyChangedEventArgs("Offset");
        internal static readonly PropertyChangedEventArgs Space = new PropertyChangedEventArgs("Space");
        internal static readonly PropertyChangedEventArgs Style = new PropertyChangedEventArgs("Style");
        internal static readonly PropertyChangedEventArgs TakeLeft = new PropertyChangedEventArgs("TakeLeft");
        internal static readonly PropertyChangedEventArgs TakeRight = new PropertyChangedEventArgs("TakeRight");
        /// <summary>
        /// Tekst and Text are separate names: Tekst is TextViewModel's input text, and Text is a
        /// Font's rendered output that SaveRemove fills in.
        /// </summary>
        internal static readonly PropertyChangedEventArgs Tekst = new PropertyChangedEventArgs("Tekst");
        internal static readonly PropertyChangedEventArgs Text = new PropertyChangedEventArgs("Text");
        /// <summary>
        /// These two and ZauzimaZnaka are computed in Font from TakeLeft and TakeRight, and each of
        /// those setters raises all three.
        /// </summary>
        internal static readonly PropertyChangedEventArgs UzmiSamoDesnoOdZnaka = new PropertyChangedEventArgs("UzmiSamoDesnoOdZnaka");
        internal static readonly PropertyChangedEventArgs UzmiSamoLijevoOdZnaka = new PropertyChangedEventArgs("UzmiSamoLijevoOdZnaka");
        internal static readonly PropertyChangedEventArgs ZauzimaZnaka = new PropertyChangedEventArgs("ZauzimaZnaka");
    }
}
