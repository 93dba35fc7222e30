/*
 * Asks the other side to set one game object's enabled state; the body is the object id followed
 * by the flag.
 */
using System.IO;

namespace TorvaRio.RemoteInspector
{
    public class SetActiveMessage : Message
    {
        public ActionId ActionId => ActionId.SET_GAMEOBJECT_ACTIVE;
        public string ObjId { get; private set; }
        public bool SetEnabled { get; private set; }

        public SetActiveMessage(string objId, bool setEnabled)
        {
            ObjId = objId;
            SetEnabled = setEnabled;
        }

        /// <summary>
        /// Field order here must match Deserialize exactly, because the body carries no field tags.
        /// </summary>
        public void Serialize(BinaryWriter bw)
        {
            bw.Write(ObjId);
            bw.Write(SetEnabled);
        }

        /// <summary>
        /// Reads only the body; RemoteInspectorProtocol has already read and matched the action
        /// name.
        /// </summary>
        public static SetActiveMessage Deserialize(BinaryReader br)
        {
            string objId = br.ReadString();
            bool enable = br.ReadBoolean();

            return new SetActiveMessage(objId, enable);
        }
    }
}
