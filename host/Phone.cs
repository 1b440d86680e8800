// The start: the part of Fonty's phone host that this machine needs. It sets Xamarin.Forms going
// with the stand-in platform, loads App, answers the Editor's focus requests as the keyboard does,
// makes the cards from the page's own templates as a renderer does, and shows the page as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fonty.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Fonty.Host
{
    /// <summary>
    /// Holds the started app together with the editor, the list, its header and the cards built for
    /// it. Show refills shownCards and Input reads it, so a card number always refers to the
    /// numbering of the last Show.
    /// </summary>
    public class Phone
    {
        readonly Editor editor;
        readonly CollectionView list;
        readonly View header;
        /// <summary>
        /// One card per item that ItemsSource held at construction; the cards are built once and
        /// never rebuilt.
        /// </summary>
        readonly List<View> listCards = new List<View>();
        /// <summary>
        /// Refilled by each Show in display order, so card N is at index N - 1. It is empty until
        /// Show first runs, so any /tap or /star before that reports that the card is missing.
        /// </summary>
        readonly List<View> shownCards = new List<View>();

        public Phone()
        {
            // Registered before new App(), so anything App's construction resolves through Device
            // or DependencyService finds these.
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IMessage, Toast>();

            App = new App();
            // Throws InvalidCastException unless MainPage is a NavigationPage whose current page
            // is Views.Text.
            Page = (Views.Text)((NavigationPage)App.MainPage).CurrentPage;
            editor = Page.FindByName<Editor>("TextEntry");
            // Editor.Focus and Unfocus raise this request. Setting IsFocused and Result = true
            // makes the request succeed, as a native keyboard would.
            editor.FocusChangeRequested += (sender, e) =>
            {
                ((IElementController)editor).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.Focus);
                e.Result = true;
                Console.WriteLine(e.Focus ? "[keyboard shown]" : "[keyboard hidden]");
            };
            list = Page.FindByName<CollectionView>("CV");
            header = (View)list.Header;
            // The header and the cards become logical children of the list, so they have a parent
            // chain up to the page and the app. This lets the header inherit the page's binding
            // context and lets resource lookups reach App.
            list.AddLogicalChild(header);
            foreach (var item in list.ItemsSource)
            {
                var card = (View)list.ItemTemplate.CreateContent();
                // Each card's BindingContext is set explicitly to its item, so the context
                // inherited from the list does not replace it.
                card.BindingContext = item;
                list.AddLogicalChild(card);
                listCards.Add(card);
            }
            ((IPageController)App.MainPage).SendAppearing();
        }

        public App App { get; }

        public Views.Text Page { get; }

        /// <summary>
        /// Acts on one line of input; false ends the program.
        /// </summary>
        public bool Input(string line)
        {
            // Splits on single spaces: "/tap  2" yields three words and falls through to the help
            // message.
            var words = line.Split(' ');
            if (!line.StartsWith("/"))
                ((IElementController)editor).SetValueFromRenderer(Editor.TextProperty, line);
            else if (line == "/quit")
                return false;
            else if (line == "/scroll")
                list.SendScrolled(new ItemsViewScrolledEventArgs());
            else if (words.Length == 2 && (words[0] == "/tap" || words[0] == "/star") && int.TryParse(words[1], out var number))
            {
                // Numbers are 1-based over the last Show; with 3 cards shown, only 1 to 3 are
                // accepted.
                if (number < 1 || number > shownCards.Count)
                    Console.WriteLine($"There is no card {number}.");
                else if (words[0] == "/tap")
                    Tap(shownCards[number - 1]);
                else
                    PressStar(shownCards[number - 1], number);
            }
            else
                Console.WriteLine("Type text, or /tap N, /star N, /scroll, /quit.");
            // Every line except /quit keeps the loop going, unknown commands included.
            return true;
        }

        /// <summary>
        /// The page as text: the title, the Favorites cards or the empty-list message, then the All
        /// cards, each numbered in the order shown.
        /// </summary>
        public string Show()
        {
            var page = new StringBuilder();
            // The title view is expected to be a Label.
            page.AppendLine($"== {((Label)NavigationPage.GetTitleView(Page)).Text} ==");
            // Numbering restarts on each Show: header cards come first, then the list cards
            // continue the count.
            shownCards.Clear();
            foreach (var view in ((Layout<View>)header).Children)
            {
                // Labels in the header are printed as they are. Any other child is a layout whose
                // children are cards or the empty-list message.
                if (view is Label label)
                    page.AppendLine(label.Text);
                else
                    ShowCards(page, ((Layout<View>)view).Children);
            }
            ShowCards(page, listCards);
            return page.ToString();
        }

        void ShowCards(StringBuilder page, IEnumerable<View> cards)
        {
            foreach (var view in cards)
            {
                // A Label among the cards is the empty-list message. Spans with a FontFamily are
                // icon spans and are printed as a star glyph.
                if (view is Label empty)
                {
                    page.AppendLine("  " + string.Concat(empty.FormattedText.Spans.Select(s => s.FontFamily == null ? s.Text : Star(s.FontFamily))));
                    continue;
                }
                shownCards.Add(view);
                var star = StarButton(view);
                // When the star button is hidden, a space keeps the columns aligned.
                page.AppendLine($"  {shownCards.Count}. {(star.IsVisible ? Star(star.FontFamily) : " ")} {CardLabel(view).Text}");
            }
        }

        /// <summary>
        /// Only "FAsolid" gives a filled star; any other family, null included, gives an outline
        /// star.
        /// </summary>
        static string Star(string fontFamily) => fontFamily == "FAsolid" ? "★" : "☆";

        /// <summary>
        /// A card must be a StackLayout whose first child is a Frame holding a StackLayout of label
        /// then star button. Any other shape throws.
        /// </summary>
        static Frame CardFrame(View card) => (Frame)((StackLayout)card).Children[0];

        static Label CardLabel(View card) => (Label)((StackLayout)CardFrame(card).Content).Children[0];

        static Button StarButton(View card) => (Button)((StackLayout)CardFrame(card).Content).Children[1];

        static void Tap(View card)
        {
            var frame = CardFrame(card);
            // Fires the first tap recognizer as a touch would; First throws if the frame has none.
            frame.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(frame);
        }

        static void PressStar(View card, int number)
        {
            var star = StarButton(card);
            // A hidden button cannot be pressed, so nothing is sent.
            if (star.IsVisible)
                ((IButtonController)star).SendClicked();
            else
                Console.WriteLine($"Card {number} shows no star while the editor is empty.");
        }
    }
}
