using System;
using System.Collections.Generic;
using System.IO;

namespace TorvaRio.RemoteInspector
{
    public class HierarchyMessage : Message
    {
        public ActionId ActionId => ActionId.HIERARCHY;
        public RemoteScene scene { get; private set; }

        // Two empty strings (one length byte each), a bool and an int child count.
        private const int MIN_SERIALIZED_OBJECT_SIZE = 7;

        public HierarchyMessage(RemoteScene scene)
        {
            this.scene = scene;
        }

        public void Serialize(BinaryWriter bw)
        {
            // The synthetic root is written too, and Deserialize discards its fields.
            Serialize(scene.RootGameObject, bw);
        }

        /// <summary>
        /// Objects are written in preorder: id, name, flag and child count, then each child.
        /// </summary>
        private void Serialize(RemoteGameObject obj, BinaryWriter bw)
        {
            bw.Write(obj.Id);
            bw.Write(obj.Name);
            bw.Write(obj.Enabled);
            bw.Write(obj.ChildObjects.Length);
            foreach (RemoteGameObject childObj in obj.ChildObjects)
            {
                Serialize(childObj, bw);
            }
        }

        public static HierarchyMessage Deserialize(BinaryReader br)
        {
            RemoteGameObject obj = DeserializeGameObject(br);
            // Only the children are kept, because RemoteScene recreates the root.
            return new HierarchyMessage(new RemoteScene(obj.ChildObjects));
        }

        /// <summary>
        /// This is iterative, so nesting depth cannot overflow the call stack. frames holds open
        /// parents, and filled holds how many children each has received.
        /// </summary>
        private static RemoteGameObject DeserializeGameObject(BinaryReader br)
        {
            var frames = new Stack<Tuple<string, string, bool, RemoteGameObject[]>>();
            var filled = new Stack<int>();
            // Objects announced but not yet read, starting with the outermost one.
            long owed = 1;
            while (true)
            {
                string id = br.ReadString();
                string name = br.ReadString();
                bool enabled = br.ReadBoolean();
                int childObjCount = br.ReadInt32();
                owed--;
                // Each child takes at least 7 bytes, and so does each object that open parents still
                // owe, so with 70 bytes left and 4 owed at most 6 children fit. A larger count is
                // corrupt and is rejected before the array is allocated.
                if (childObjCount < 0 || childObjCount > RemainingBytes(br) / MIN_SERIALIZED_OBJECT_SIZE - owed)
                {
                    throw new InvalidDataException("Invalid child object count: " + childObjCount);
                }
                owed += childObjCount;
                frames.Push(Tuple.Create(id, name, enabled, new RemoteGameObject[childObjCount]));
                filled.Push(0);

                // A complete object (a leaf at once) is built and stored in its parent. This
                // repeats while parents also become complete.
                while (filled.Peek() == frames.Peek().Item4.Length)
                {
                    var frame = frames.Pop();
                    filled.Pop();
                    RemoteGameObject obj = new RemoteGameObject(frame.Item1, frame.Item2, null, frame.Item3, frame.Item4);
                    if (frames.Count == 0)
                    {
                        // Only the outermost object empties the stack.
                        return obj;
                    }
                    int index = filled.Pop();
                    frames.Peek().Item4[index] = obj;
                    filled.Push(index + 1);
                }
            }
        }

        private static long RemainingBytes(BinaryReader br)
        {
            Stream s = br.BaseStream;
            // Non-seekable streams use the maximum message size as the bound.
            return s.CanSeek ? s.Length - s.Position : RemoteInspectorProtocol.MSG_MAX_SIZE;
        }

    }
}
