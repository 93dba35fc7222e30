/*
 * Shows the inspector protocol without a network: each message is serialized with CreateMessage
 * and parsed straight back with ParseMessage, and the parsed copy is printed, so the output is
 * what a receiving peer would see.
 */
using System;

namespace TorvaRio.RemoteInspector.Example
{
    /// <summary>
    /// Plays both peers in one process: each message is turned into bytes and parsed back.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // There are two top-level objects, one with a child and one disabled, so the printout
            // shows both nesting and the disabled marker.
            RemoteGameObject[] objects =
            {
                new RemoteGameObject("1", "Player", null, true, new[]
                {
                    new RemoteGameObject("2", "Camera", null, true, new RemoteGameObject[0])
                }),
                new RemoteGameObject("3", "Light", null, false, new RemoteGameObject[0])
            };
            byte[] bytes = RemoteInspectorProtocol.CreateMessage(new HierarchyMessage(new RemoteScene(objects)));
            HierarchyMessage hierarchy = (HierarchyMessage)RemoteInspectorProtocol.ParseMessage(bytes);
            Console.WriteLine("Hierarchy (" + bytes.Length + " bytes):");
            // Printing starts at the scene's root object, which wraps the two objects above, so
            // Player and Light appear one level in.
            Print(hierarchy.scene.RootGameObject, 0);

            bytes = RemoteInspectorProtocol.CreateMessage(new SetActiveMessage("3", true));
            SetActiveMessage setActive = (SetActiveMessage)RemoteInspectorProtocol.ParseMessage(bytes);
            // Only the id and the flag travel; nothing here applies them to the tree printed
            // above.
            Console.WriteLine("Set active: object " + setActive.ObjId + " enabled=" + setActive.SetEnabled);

            bytes = RemoteInspectorProtocol.CreateMessage(new SimpleMessage(ActionId.REQUEST_HIERARCHY));
            Console.WriteLine("Command: " + RemoteInspectorProtocol.ParseMessage(bytes).ActionId);
        }

        private static void Print(RemoteGameObject obj, int depth)
        {
            // Indents two spaces per level, so Camera, under Player under the root, gets four
            // spaces.
            Console.WriteLine(new string(' ', depth * 2) + "[" + obj.Id + "] " + obj.Name + (obj.Enabled ? "" : " (disabled)"));
            foreach (RemoteGameObject child in obj.ChildObjects)
            {
                Print(child, depth + 1);
            }
        }
    }
}
