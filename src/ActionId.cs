/*
 * Lists the message kinds; the protocol sends each one by its name string, not its number.
 */
namespace TorvaRio.RemoteInspector
{
    public enum ActionId
    {
        UNKNOWN,
        DISCONNECT,
        REQUEST_HIERARCHY,
        HIERARCHY,
        SET_GAMEOBJECT_ACTIVE,
        TOGGLE_RENDERERS,
        TOGGLE_MONOBEHAVIOURS,
        TOGGLE_UIS
    }
}
