/*
 * Message for any action that needs no body, so only its action name is sent.
 */
using System.IO;

namespace TorvaRio.RemoteInspector
{
    public class SimpleMessage : Message
    {
        public ActionId ActionId { get; private set; }

        public SimpleMessage(ActionId actionId)
        {
            ActionId = actionId;
        }

        /// <summary>
        /// Left empty on purpose, because the action name on its own makes up the whole message.
        /// </summary>
        public void Serialize(BinaryWriter bw)
        {
        }
    }
}
