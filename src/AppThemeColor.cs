using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Fonty")]

namespace Fonty
{
    /// <summary>
    /// A colour resource of App.xaml: its Dark colour when the platform's theme is dark, else Light.
    /// </summary>
    public class AppThemeColor
    {
        public Color Light { get; set; }
        public Color Dark { get; set; }

        public static implicit operator Color(AppThemeColor color) =>
            Application.Current?.RequestedTheme == OSAppTheme.Dark ? color.Dark : color.Light;
    }
}
