/*
 * Puts the top-level objects under a synthetic enabled root with an empty id, which
 * HierarchyMessage writes and later removes.
 */
namespace TorvaRio.RemoteInspector
{
    public class RemoteScene
    {
        public RemoteGameObject RootGameObject { get; private set; }

        public RemoteScene(RemoteGameObject[] gameObjects)
        {
            RootGameObject = new RemoteGameObject("", "Root", null, true, gameObjects);
        }
    }
}
