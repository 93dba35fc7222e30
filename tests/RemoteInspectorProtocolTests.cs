/*
 * Checks that messages survive a CreateMessage and ParseMessage round trip, and that malformed or
 * oversized input is refused. RoundTrip feeds one call into the other. Bytes hand-builds raw
 * payloads with BinaryWriter, so tests can pin the wire format or give the parser data the writer
 * would never produce.
 */
using System;
using System.IO;
using Xunit;

namespace TorvaRio.RemoteInspector.Tests
{
    public class RemoteInspectorProtocolTests
    {
        private static Message RoundTrip(Message msg)
        {
            return RemoteInspectorProtocol.ParseMessage(RemoteInspectorProtocol.CreateMessage(msg));
        }

        private static byte[] Bytes(Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            // Disposing the writer flushes it into the stream, and ToArray still works after the
            // stream is closed.
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                write(bw);
            }
            return ms.ToArray();
        }

        private static RemoteGameObject Obj(string id, string name, bool enabled, params RemoteGameObject[] children)
        {
            return new RemoteGameObject(id, name, null, enabled, children);
        }

        /// <summary>
        /// Compares id, name, enabled flag and children in order, recursing down the whole tree.
        /// </summary>
        private static void AssertSameObject(RemoteGameObject expected, RemoteGameObject actual)
        {
            Assert.Equal(expected.Id, actual.Id);
            Assert.Equal(expected.Name, actual.Name);
            Assert.Equal(expected.Enabled, actual.Enabled);
            Assert.Equal(expected.ChildObjects.Length, actual.ChildObjects.Length);
            for (int i = 0; i < expected.ChildObjects.Length; i++)
            {
                AssertSameObject(expected.ChildObjects[i], actual.ChildObjects[i]);
            }
        }

        [Fact]
        public void HierarchyComesBackWithTheSameTreeUnderANewRoot()
        {
            RemoteGameObject[] objects =
            {
                Obj("1", "Player", true, Obj("2", "Camera", true, Obj("3", "Lens", true)), Obj("4", "Weapon", true)),
                Obj("5", "Hidden", false)
            };

            HierarchyMessage msg = Assert.IsType<HierarchyMessage>(RoundTrip(new HierarchyMessage(new RemoteScene(objects))));

            // The parser returns the objects under a root with an empty id, the name Root and
            // enabled set, so the expectation wraps the original array the same way.
            AssertSameObject(Obj("", "Root", true, objects), msg.scene.RootGameObject);
        }

        [Fact]
        public void SetActiveComesBackWithTheSameObjectAndFlag()
        {
            SetActiveMessage msg = Assert.IsType<SetActiveMessage>(RoundTrip(new SetActiveMessage("42", false)));

            Assert.Equal("42", msg.ObjId);
            Assert.False(msg.SetEnabled);
        }

        [Fact]
        public void CommandComesBackAsSimpleMessage()
        {
            SimpleMessage msg = Assert.IsType<SimpleMessage>(RoundTrip(new SimpleMessage(ActionId.TOGGLE_RENDERERS)));

            Assert.Equal(ActionId.TOGGLE_RENDERERS, msg.ActionId);
        }

        [Fact]
        public void ActionIdTravelsByName()
        {
            // BinaryWriter writes a string as a length prefix followed by its UTF-8 bytes, so a
            // command carries nothing but its action name in that form.
            byte[] expected = Bytes(bw => bw.Write("REQUEST_HIERARCHY"));

            Assert.Equal(expected, RemoteInspectorProtocol.CreateMessage(new SimpleMessage(ActionId.REQUEST_HIERARCHY)));
        }

        [Fact]
        public void UnknownActionNameIsRejected()
        {
            // This is a well-formed length-prefixed string whose text matches no action name, and
            // parsing it must raise ArgumentException.
            byte[] data = Bytes(bw => bw.Write("NO_SUCH_ACTION"));

            Assert.Throws<ArgumentException>(() => RemoteInspectorProtocol.ParseMessage(data));
        }

        [Theory]
        [InlineData(-1, 0)]
        [InlineData(4, 0)]
        [InlineData(2, 1)]
        public void ChildCountOutsideTheRemainingBytesIsRejected(int rootChildCount, int cameraChildCount)
        {
            // The 24 bytes after the root hold Camera and one leaf, so at most three objects of at
            // least 7 bytes. With (2, 1) Camera's one child fits alone, but not beside the second
            // child the root still owes.
            byte[] data = Bytes(bw =>
            {
                // Each object is laid out as id, name, enabled flag, then a 32-bit child count;
                // Camera takes 13 bytes and Lens 11, which make the 24.
                bw.Write("HIERARCHY");
                bw.Write("");
                bw.Write("Root");
                bw.Write(true);
                // -1 is a negative count, and 4 asks for more objects than the remaining 24 bytes
                // can hold.
                bw.Write(rootChildCount);
                bw.Write("");
                bw.Write("Camera");
                bw.Write(true);
                bw.Write(cameraChildCount);
                bw.Write("");
                bw.Write("Lens");
                bw.Write(true);
                bw.Write(0);
            });

            Assert.Throws<InvalidDataException>(() => RemoteInspectorProtocol.ParseMessage(data));
        }

        [Fact]
        public void MessageLargerThanMaxSizeIsRefused()
        {
            // Each 'x' takes one UTF-8 byte, so the id alone already reaches MSG_MAX_SIZE before
            // its length prefix and the flag are added.
            SetActiveMessage msg = new SetActiveMessage(new string('x', RemoteInspectorProtocol.MSG_MAX_SIZE), true);

            Assert.Throws<NotSupportedException>(() => RemoteInspectorProtocol.CreateMessage(msg));
        }
    }
}
