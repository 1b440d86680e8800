/*
 * Declares long and short alerts; TextViewModel resolves this through DependencyService.
 */
namespace Fonty.Services
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
