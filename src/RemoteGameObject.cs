/*
 * One node of a game object tree: an id, a name, an enabled flag, optional components and child
 * objects.
 */
namespace TorvaRio.RemoteInspector
{
    public class RemoteGameObject
    {
        public string Id { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Null on objects rebuilt by HierarchyMessage and on a RemoteScene root, because
        /// components are never sent.
        /// </summary>
        public RemoteComponent[] Components { get; private set; }
        public bool Enabled { get; set; }
        public RemoteGameObject[] ChildObjects { get; private set; }

        public RemoteGameObject(string id, string name, RemoteComponent[] components, bool enabled, RemoteGameObject[] childObjects)
        {
            Id = id;
            Name = name;
            Components = components;
            Enabled = enabled;
            ChildObjects = childObjects;
        }
    }
}
