using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameClient.Tests
{
    /// <summary>
    /// Starts the program as the Player does, in a fresh load context (the program's static state is its
    /// own), with the server stand-in in-process on the port the code uses and GAME_SERVER_HOST set.
    /// Frames run with a fixed step and no sleeping; waits for what crosses the loopback socket are bounded.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public const int Port = 22322;
        private static readonly string[] s_ownAssemblies = { "UnityEngine", "Plugins", "GameClient", "Player", "protobuf-net" };

        public GameServer Server { get; private set; }
        public string PrefsDir { get; }
        private readonly AssemblyLoadContext mContext;
        private readonly object mHost;
        private readonly Type mEngine;

        public Game(string prefsDir = null, bool startServer = true, string firstScene = "Boot")
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
            PrefsDir = prefsDir ?? Directory.CreateTempSubdirectory("prefs").FullName;
            mContext = new ProgramContext();
            Assembly player = mContext.LoadFromAssemblyName(new AssemblyName("Player"));
            Assembly engine = mContext.LoadFromAssemblyName(new AssemblyName("UnityEngine"));
            mEngine = engine.GetType("UnityEngine.Engine");
            mEngine.GetProperty("PersistentDataPath").SetValue(null, PrefsDir);
            mEngine.GetProperty("Output").SetValue(null, TextWriter.Null);
            mHost = Activator.CreateInstance(player.GetType("PlayerHost"), new object[] { true });
            if (startServer) StartServer();
            Call("Start", firstScene);
        }

        public void StartServer(int port = Port)
        {
            Server = new GameServer(port);
            Server.Start();
        }

        public Assembly Load(string name) => mContext.LoadFromAssemblyName(new AssemblyName(name));

        public object Call(string method, params object[] args) => mHost.GetType().GetMethod(method).Invoke(mHost, args);

        public string Cmd(string line)
        {
            string output = (string)Call("Execute", line);
            Assert.False(output.StartsWith("no ") || output.StartsWith("unknown"), output);
            return output;
        }

        public void Frames(float seconds) => Call("Run", seconds);

        /// <summary>The object at PATH (active objects, as GameObject.Find), or null.</summary>
        public object Find(string path) => Load("UnityEngine").GetType("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { path });

        /// <summary>A component of the named type on the object at PATH, or null.</summary>
        public object Component(string path, string typeName)
        {
            object go = Find(path);
            return go?.GetType().GetMethod("GetComponent", new[] { typeof(Type) }).Invoke(go, new object[] { TypeOf(typeName) });
        }

        public Type TypeOf(string fullName) => new[] { "GameClient", "UnityEngine", "Plugins" }.Select(a => Load(a).GetType(fullName)).First(t => t != null);

        public static object Get(object target, string member)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            Type type = target.GetType();
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(member, all);
                if (field != null) return field.GetValue(target);
                PropertyInfo property = type.GetProperty(member, all);
                if (property != null) return property.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        /// <summary>A singleton of the program (LMMonoSingleton&lt;T&gt;.GetInstance()).</summary>
        public object Singleton(string typeName) => TypeOf(typeName).GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);

        /// <summary>Subscribes to a global event; the list collects the args of each delivery.</summary>
        public List<object> Subscribe(int eventId)
        {
            var received = new List<object>();
            Type notify = TypeOf("EventNotify");
            var id = System.Linq.Expressions.Expression.Parameter(typeof(int));
            var args = System.Linq.Expressions.Expression.Parameter(typeof(object));
            var body = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(received), typeof(List<object>).GetMethod("Add"), args);
            Delegate handler = System.Linq.Expressions.Expression.Lambda(notify, body, id, args).Compile();
            object channel = Singleton("GlobalEventNotify");
            channel.GetType().GetMethod("SubscribeEvent").Invoke(channel, new object[] { eventId, handler });
            return received;
        }

        public string Screen() => Cmd("screen");

        public List<string> Logs => ((List<string>)mEngine.GetProperty("LogLines").GetValue(null)).ToList();

        /// <summary>Runs frames until the condition holds; fails after the time limit.</summary>
        public void Until(Func<bool> condition, string what, double seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out waiting for " + what + "\nscreen:\n" + Screen() + "\nlog:\n" + string.Join("\n", Logs.TakeLast(30)));
                Call("Frame");
                Thread.Sleep(2);
            }
        }

        public void UntilScreen(string text, double seconds = 10) => Until(() => Screen().Contains(text), "screen: " + text, seconds);

        public void UntilLog(string text, double seconds = 10) => Until(() => Logs.Any(l => l.Contains(text)), "log: " + text, seconds);

        /// <summary>Waits for the client to send a frame containing every given part; returns it.</summary>
        public string UntilSent(params string[] parts)
        {
            string found = null;
            Until(() => (found = Server.Frames.LastOrDefault(f => parts.All(f.Contains))) != null, "sent: " + string.Join(" ", parts));
            return found;
        }

        /// <summary>The server stand-in sends a frame; once it has reached the client's socket, frames run.</summary>
        public void Push(string frame)
        {
            Server.Send(frame);
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            object socket = TypeOf("WebSocketImp").GetField("mWebSocket", hidden).GetValue(null);
            var queue = (System.Collections.ICollection)socket.GetType().GetField("mMessages", hidden).GetValue(socket);
            DateTime end = DateTime.UtcNow.AddSeconds(10);
            while (queue.Count == 0 && DateTime.UtcNow < end) Thread.Sleep(1);
            Frames(0.2f);
        }

        /// <summary>From the login scene, the server's login answer for NAME (id ID) brings the lobby.</summary>
        public void LogIn(string name = "alice", string id = "1001", int cards = 10)
        {
            UntilScreen("scene: Login");
            Push("{\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"name\":\"" + name + "\",\"id\":\"" + id + "\",\"icon\":\"\",\"card\":" + cards + ",\"vipTime\":0}}}");
            UntilScreen("scene: Lobby");
        }

        /// <summary>Logged in, the server's join answer for a room of GAMEID brings its Level scene.
        /// The room: id 123456, owner alice (1001, chair 0), bob (1002, chair 1), 4 players, 8 rounds.</summary>
        public void EnterRoom(string gameid, string privaterule = "", string members = null)
        {
            LogIn();
            members ??= "{\"id\":\"1001\",\"name\":\"alice\",\"chair\":0,\"sex\":1},{\"id\":\"1002\",\"name\":\"bob\",\"chair\":1,\"sex\":2}";
            Push("{\"cmd\":9,\"body\":{\"result\":true,\"roominfo\":{\"roomid\":\"123456\",\"ownerid\":\"1001\",\"gameid\":\"" + gameid
                + "\",\"playercount\":4,\"gamecount\":8,\"privaterule\":" + System.Text.Json.JsonSerializer.Serialize(privaterule) + ",\"memberlist\":[" + members + "]}}}");
            UntilScreen("scene: Level_" + gameid);
        }

        public void Dispose()
        {
            Server?.Stop();
            Call("Execute", "quit");
        }

        private sealed class ProgramContext : AssemblyLoadContext
        {
            public ProgramContext() : base(isCollectible: false) { }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return s_ownAssemblies.Contains(name.Name) && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
