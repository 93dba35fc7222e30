/*
 * Converts messages to byte arrays and back: each message is its action name string followed by a
 * body that the message writes itself, and on reading the name picks which type's Deserialize
 * reads the body.
 */
using System;
using System.IO;

namespace TorvaRio.RemoteInspector
{
    public class RemoteInspectorProtocol
    {
        /// <summary>
        /// Caps the size of an outgoing message, and also bounds child counts when HierarchyMessage
        /// reads from a stream that cannot seek.
        /// </summary>
        public const int MSG_MAX_SIZE = 1024 * 1024;

        public static Message ParseMessage(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data);
            BinaryReader br = new BinaryReader(ms);

            Message msg = ReadMessage(br);

            br.Close();
            ms.Flush();

            return msg;
        }

        public static byte[] CreateMessage(Message msg)
        {
            // A MemoryStream over a fixed array cannot grow, so a message longer than this buffer
            // throws NotSupportedException while it is written.
            byte[] bytes = new byte[MSG_MAX_SIZE];

            MemoryStream ms = new MemoryStream(bytes);
            BinaryWriter bw = new BinaryWriter(ms);

            WriteMessage(msg, bw);

            // Read before Close, since closing the writer also closes the stream.
            int finalLength = (int)bw.BaseStream.Position;
            bw.Close();
            ms.Flush();

            // Trims the buffer to the bytes actually written; for example, 12 written bytes give a
            // 12-byte result.
            byte[] finalData = new byte[finalLength];
            Array.Copy(bytes, finalData, finalLength);

            return finalData;
        }

        private static Message ReadMessage(BinaryReader reader)
        {
            string idString = reader.ReadString();
            // Throws ArgumentException for a name that is not an ActionId member; the match is
            // case-sensitive.
            ActionId actionId = (ActionId)Enum.Parse(typeof(ActionId), idString);
            if (actionId == ActionId.HIERARCHY)
            {
                return HierarchyMessage.Deserialize(reader);
            }
            else if (actionId == ActionId.SET_GAMEOBJECT_ACTIVE)
            {
                return SetActiveMessage.Deserialize(reader);
            }
            else
            {
                // Every other action, UNKNOWN and DISCONNECT included, has no body.
                return new SimpleMessage(actionId);
            }
        }

        private static void WriteMessage(Message message, BinaryWriter bw)
        {
            bw.Write(message.ActionId.ToString());

            message.Serialize(bw);
        }
    }
}
