/*
 * Builds the font list from an embedded text resource and keeps a favorites subset in the
 * MonkeyCache Barrel under the key "FavoriteFonts". Fonts and favorites are linked by Id, an MD5
 * hash of each style string, because favorites read back from the cache are separate objects.
 * Whenever favorites load or change, RefreshListFavorites resyncs the Favorite flag on every entry
 * in Fonts. The Copy and AddRemove commands, created at the end of the constructor, call
 * CopyToClipboard and SaveRemove.
 */
using Fonty.Models;
using Microsoft.AppCenter.Analytics;
using MonkeyCache.LiteDB;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;
using Fonty.Services;
using Font = Fonty.Models.Font;

namespace Fonty.ViewModels
{
    public class TextViewModel : INotifyPropertyChanged
    {
        private Command _copy;
        private Command _addRemove;
        private string _tekst;
        private ObservableCollection<Font> fonts;
        private ObservableCollection<Font> favoriteFonts;

        public TextViewModel()
        {
            Tekst = "";
            var lista = new List<Font>();
            var assembly = typeof(TextViewModel).GetTypeInfo().Assembly;
            string dat;
            using (var stream = new System.IO.StreamReader(assembly.GetManifestResourceStream($"{assembly.GetName().Name}.Fonts2.txt")))
            {
                dat = stream.ReadToEnd();
            }
            // Lines are split on the platform's newline sequence and blank lines are dropped; each
            // remaining line becomes one font.
            List<string> redovi = dat.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
            int brojac = 1;
            foreach (var red in redovi)
            {
                // A line is either a bare style string or "style;left;right" with an optional
                // fourth field that overrides Space. For example, "abc;1;1" gives style "abc",
                // counts 1 and 1, and Space " ".
                var sve = red.Split(new[] { ";" }, StringSplitOptions.None);
                var left = 0;
                var right = 0;
                var style = red.Trim();
                var space = " ";
                if (sve.Length > 1)
                {
                    // The counts must be integers, because int.Parse throws otherwise.
                    left = int.Parse(sve[1].Trim());
                    right = int.Parse(sve[2].Trim());
                    style = sve[0].Trim();
                    if (sve.Length == 4) //Space override
                    {
                        space = sve[3].Trim();
                    }
                }
                // Index numbers fonts from 1 in file order, and Id lets the same style be
                // recognised in favorites saved on earlier launches.
                lista.Add(new Font { Style = style, Index = brojac, TakeLeft = left, TakeRight = right, Space = space, Id = GetHash(style) });
                brojac += 1;
            }
            Fonts = new ObservableCollection<Font>(lista);
            var fdb = Barrel.Current.Get<ObservableCollection<Font>>("FavoriteFonts");
            if (fdb != null)
            {
                // Rendered Text carried in the cache is cleared, and storing the list back
                // restarts its seven-day expiry.
                fdb.ForEach(f => f.Text = "");
                Barrel.Current.Add<ObservableCollection<Font>>("FavoriteFonts", fdb, expireIn: TimeSpan.FromDays(7));
                FavoriteFonts = fdb;
                RefreshListFavorites(fdb);
            }
            // Copy receives the text to copy as its parameter, and AddRemove receives the Font to
            // toggle.
            Copy = new Command<string>(async (text) => await CopyToClipboard(text));
            AddRemove = new Command<Font>(font => SaveRemove(font));
        }


        /// <summary>
        /// Sets each entry's Favorite flag from whether its Id appears in db; a null db leaves the
        /// flags as they are.
        /// </summary>
        void RefreshListFavorites(ObservableCollection<Font> db)
        {
            if (db == null)
                return;
            var favids = db.Select(f => f.Id).ToList();
            foreach (Font font in Fonts)
            {
                if (favids.Contains(font.Id))
                    font.Favorite = true;
                else
                    font.Favorite = false;
            }
        }

        /// <summary>
        /// Toggles a font in the cached favorites by Id: if present it is removed, if absent it is
        /// added. The list is then saved, every favorite's Text is re-rendered from Tekst without
        /// leading whitespace, and the flags on Fonts are resynced.
        /// </summary>
        private void SaveRemove(Font font)
        {
            var fdb = Barrel.Current.Get<ObservableCollection<Font>>("FavoriteFonts");
            if (fdb == null)
            {
                fdb = new ObservableCollection<Font>();
            }
            var exists = fdb.FirstOrDefault(f => f.Id == font.Id);
            if (exists != null)
            {
                fdb.Remove(exists);
                font.Favorite = false;
            }
            else
            {
                fdb.Add(font);
                font.Favorite = true;
            }

            Barrel.Current.Add("FavoriteFonts", fdb, expireIn: TimeSpan.FromDays(7));
            // fdb is read from the cache or newly created, so this assignment replaces the
            // collection and raises FavoriteFonts.
            FavoriteFonts = fdb;

            FavoriteFonts?.ForEach(f => f.Text = f.GetText(Tekst.TrimStart()));
            // The font passed in may be a cached favorite rather than the Fonts entry with the
            // same Id, so the flags on Fonts are set again here.
            RefreshListFavorites(fdb);
        }

        /// <summary>
        /// Ignores null or empty text, and swallows any exception from the clipboard, the IMessage
        /// lookup or analytics.
        /// </summary>
        private async Task CopyToClipboard(string text)
        {
            try
            {
                if (string.IsNullOrEmpty(text)) return;
                await Clipboard.SetTextAsync(text);
                DependencyService.Get<Fonty.Services.IMessage>().ShortAlert("Copied!");
                Analytics.TrackEvent("Copied!");
            }
            catch (Exception)
            {

            }

        }


        /// <summary>
        /// Returns the MD5 of the UTF-16LE bytes of text as 32 lowercase hex characters, used only
        /// as an identity key.
        /// </summary>
        static string GetHash(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Join(string.Empty, md5.ComputeHash(Encoding.Unicode.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        #region -- Public properties --

        public event PropertyChangedEventHandler PropertyChanged;

        public Command Copy
        {
            get { return _copy; }

            set
            {
                if (Equals(_copy, value))
                    return;

                _copy = value;
                RaisePropertyChanged(ChangeArgs.Copy);
            }
        }

        public Command AddRemove
        {
            get { return _addRemove; }

            set
            {
                if (Equals(_addRemove, value))
                    return;

                _addRemove = value;
                RaisePropertyChanged(ChangeArgs.AddRemove);
            }
        }

        public string Tekst
        {
            get { return _tekst; }

            set
            {
                if (string.Equals(_tekst, value, StringComparison.Ordinal))
                    return;

                _tekst = value;
                RaisePropertyChanged(ChangeArgs.Tekst);
            }
        }



        public ObservableCollection<Font> Fonts
        {
            get { return fonts; }

            set
            {
                if (Equals(Fonts, value))
                    return;

                fonts = value;
                RaisePropertyChanged(ChangeArgs.Fonts);
            }
        }

        public ObservableCollection<Font> FavoriteFonts
        {
            get { return favoriteFonts; }

            set
            {
                if (Equals(FavoriteFonts, value))
                    return;

                favoriteFonts = value;
                RaisePropertyChanged(ChangeArgs.FavoriteFonts);
            }
        }

        #endregion

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
