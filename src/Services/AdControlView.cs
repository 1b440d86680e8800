/*
 * Declares an empty Xamarin.Forms View subclass with only a parameterless constructor.
 */
using Xamarin.Forms;

namespace Fonty.Services
{
    public class AdControlView : View
    {
        public AdControlView()
        {
        }
    }
}
