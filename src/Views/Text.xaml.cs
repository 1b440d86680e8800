/*
 * A page that shows the entered text rendered in each font of the view model, re-rendering all
 * fonts on every keystroke and managing keyboard focus around scrolling.
 */
using Fonty.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Fonty.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Text : ContentPage
    {
        TextViewModel vm;
        public Text()
        {
            InitializeComponent();
            // The same instance is kept in the field so event handlers update the objects the
            // bindings display.
            BindingContext = vm = new TextViewModel();

        }
        private void TextEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Leading whitespace is trimmed before rendering; favorites may be null, but the main
            // list is not checked.
            vm.FavoriteFonts?.ForEach(f => f.Text = f.GetText(TextEntry.Text.TrimStart()));
            vm.Fonts.ForEach(f => f.Text = f.GetText(TextEntry.Text.TrimStart()));

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            TextEntry.Focus();
        }
        private void CV_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            // Scrolling hides the keyboard only once at least two characters are entered; a single
            // "a" keeps focus.
            if(!string.IsNullOrWhiteSpace(TextEntry?.Text) && TextEntry.Text.Length > 1)
            {
                TextEntry.Unfocus();
            }
        }
    }
}
