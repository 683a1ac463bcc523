/*
 * Contract for registering and unregistering touch explorer controls and for broadcasting arrays
 * of control messages.
 */
namespace Fenvovia.Libs.Base.Touch
{
    public interface IpoTouchExplorer
    {
        void RegisterControl(IpoTouchExplorerControl ctrl);

        void UnRegisterControl(IpoTouchExplorerControl ctrl);

        void BroadcastMessage(poTouchCtrlMessage[] messages);
    }
}
