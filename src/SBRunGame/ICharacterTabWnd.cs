/*
 * Contract for character tab windows: refresh, gain focus, and go back.
 */
namespace SBRunGame
{
    public interface ICharacterTabWnd
    {
        void Refresh();
        void OnFocusedWindow();
        void OnBackWindow();
    }
}
