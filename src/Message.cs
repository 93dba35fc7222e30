/*
 * Each message reports its action kind and writes its own body, which the protocol places after
 * the action name.
 */
using System.IO;

namespace TorvaRio.RemoteInspector
{
    public interface Message
    {
        ActionId ActionId { get; }

        void Serialize(BinaryWriter bw);
    }
}
