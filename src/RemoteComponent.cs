/*
 * Holds one component's name and enabled flag; the hierarchy wire format does not carry
 * components.
 */
namespace TorvaRio.RemoteInspector
{
    public class RemoteComponent
    {
        public string Name { get; private set; }
        public bool Enabled { get; private set; }

        public RemoteComponent(string name, bool enabled)
        {
            Name = name;
            Enabled = enabled;
        }
    }
}
