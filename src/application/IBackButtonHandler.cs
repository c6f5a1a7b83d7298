/*
 * Called on a back button press, so the implementing object can respond.
 */
namespace alsanor.spiritbubbles.application
{
    public interface IBackButtonHandler
    {
        void OnBackButton();
    }
}
