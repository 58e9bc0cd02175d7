/*
 * CanUse gates cursor selection; OnUse runs when Use is pressed.
 */
namespace FirstPersonCharacterController
{
    public interface ICursorInteractable
    {
        bool CanUse();
        void OnUse();
    }
}
