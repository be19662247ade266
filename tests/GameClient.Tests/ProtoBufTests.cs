/*
 * Runs protobuf-net's internal serializers through a real ProtoWriter and ProtoReader over one
 * MemoryStream, and checks the UGUI demo grid. The round-trip test writes every field before
 * reading any back, so field order and framing are checked together. The grid test needs its cell
 * log lines and its cells' mIndex values both to run 0 to 9 in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using ProtoBuf.Serializers;
using Xunit;

namespace GameClient.Tests
{
    public class ProtoBufTests
    {
        // The string serializer the Uri decorator hands on to.
        private sealed class StringTail : IProtoSerializer
        {
            public Type ExpectedType => typeof(string);
            /// <summary>
            /// Read ignores the value passed in and returns the string it reads, which matches
            /// these two flags.
            /// </summary>
            public bool RequiresOldValue => false;
            public bool ReturnsValue => true;
            public void Write(object value, ProtoWriter dest) => ProtoWriter.WriteString((string)value, dest);
            public object Read(object value, ProtoReader source) => source.ReadString();
        }

        /// <summary>
        /// Finds the type by full name in the protobuf-net assembly, throwing if it is missing.
        /// Activator then picks a public or non-public constructor that matches args by position,
        /// so internal serializer types can be built directly.
        /// </summary>
        private static IProtoSerializer Make(string name, params object[] args) => (IProtoSerializer)Activator.CreateInstance(
            typeof(IProtoSerializer).Assembly.GetType("ProtoBuf.Serializers." + name, true), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, args, null);

        [Fact]
        public void SerializersRoundTripTheirValuesThroughWriterAndReader()
        {
            // The maximum values give the longest varints: 3 bytes for ushort.MaxValue, 5 for
            // uint.MaxValue and 10 for ulong.MaxValue.
            var fields = new (IProtoSerializer serializer, WireType wire, object value)[]
            {
                (Make("UInt16Serializer", (object)null), WireType.Variant, ushort.MaxValue),
                (Make("UInt32Serializer", (object)null), WireType.Variant, uint.MaxValue),
                (Make("UInt64Serializer", (object)null), WireType.Variant, ulong.MaxValue),
                (Make("UriDecorator", null, new StringTail()), WireType.String, new Uri("http://game-server.example/a?b=1")),
                (Make("UriDecorator", null, new StringTail()), WireType.String, null),
            };
            var stream = new MemoryStream();
            using (ProtoWriter writer = ProtoWriter.Create(stream, null, null))
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    // Field numbers start at 1 because protobuf reserves 0, and the reader expects
                    // the same i + 1 sequence.
                    ProtoWriter.WriteFieldHeader(i + 1, fields[i].wire, writer);
                    // A null value is written as an empty string without calling the serializer,
                    // and the read below must turn that empty string back into null.
                    if (fields[i].value == null) ProtoWriter.WriteString("", writer);
                    else fields[i].serializer.Write(fields[i].value, writer);
                }
                // Closing flushes the buffered bytes into the stream before it is rewound.
                writer.Close();
            }
            stream.Position = 0;
            using ProtoReader reader = ProtoReader.Create(stream, null, null, -1);
            for (int i = 0; i < fields.Length; i++)
            {
                Assert.Equal(i + 1, reader.ReadFieldHeader());
                Assert.Equal(fields[i].value, fields[i].serializer.Read(null, reader));
            }
            // A header of 0 means the end was reached, so nothing extra was written.
            Assert.Equal(0, reader.ReadFieldHeader());
        }

        [Fact]
        public void DemoGridLogsOneLinePerCell()
        {
            using var game = new Game(startServer: false, firstScene: "UGUIDemo");
            game.Frames(0.2f);
            Assert.StartsWith("scene: UGUIDemo", game.Screen());
            // The log lines must appear for 0 to 9 in order.
            Assert.Equal(Enumerable.Range(0, 10).Select(i => "HandleSetCellEvent :" + i), game.Logs.Where(l => l.StartsWith("HandleSetCellEvent")));
            object grid = game.Component("UGUIDemo/mGrid", "UGUIGrid");
            // The cell type is known only at runtime, so the generic method is closed over it and
            // invoked with a single false argument. The cells must then carry mIndex 0 to 9 in the
            // order they are returned.
            var cells = (Array)grid.GetType().GetMethods().First(m => m.Name == "GetComponentsInChildren" && m.IsGenericMethod)
                .MakeGenericMethod(game.TypeOf("UGUICell")).Invoke(grid, new object[] { false });
            Assert.Equal(Enumerable.Range(0, 10), cells.Cast<object>().Select(c => (int)Game.Get(c, "mIndex")));
        }
    }
}
