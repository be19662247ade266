/*
 * Starts the client through the Game harness and checks its first steps. Without a server it must
 * stay on the logo state. With a server it must connect and reach the login scene, and a server
 * picked from the dropdown must be kept in prefs for the next run. Frames must reach listeners by
 * command and sub-command. A dropped connection must raise the offline event, keep retrying, and
 * reconnect once the server is back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Xunit;

namespace GameClient.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartShowsTheLogoAndStaysThereWithoutAServer()
        {
            using var game = new Game(startServer: false);
            game.Frames(3);
            Assert.StartsWith("scene: Logo", game.Screen());
            Assert.NotNull(game.Component("UILogo", "UILogo"));
            Assert.Equal("CStateLogo", game.TypeOf("com.CalriTia.StateMachine.CStateMachine").GetMethod("GetCurrentState").Invoke(null, null));
        }

        [Fact]
        public void ConnectingReachesTheLoginScene()
        {
            using var game = new Game();
            // The connection must come first and then the login scene; the log line checks the
            // address and port the client dials by default.
            game.Until(() => game.Server.ClientCount == 1, "a connection");
            game.UntilScreen("scene: Login");
            Assert.Contains(game.Logs, l => l.Contains("Begin Connet : 203.0.113.10:22322"));
        }

        [Fact]
        public void PickedServerConnectsToItsPortAndIsKept()
        {
            // The prefs directory outlives the first game, so the second game can start from the
            // choice the first one saved.
            string prefs;
            using (var game = new Game(startServer: false))
            {
                prefs = game.PrefsDir;
                game.StartServer(22422);
                game.Frames(0.5f);
                // Entry 3 is the choice the second run must remember: that run only clicks OK and
                // must still reach port 22422.
                game.Cmd("select UILogo/mUrlDropdown 3");
                game.Cmd("click UILogo/mOkButton");
                game.Until(() => game.Server.ClientCount == 1, "a connection on 22422");
                game.UntilScreen("scene: Login");
            }
            using (var again = new Game(prefs, startServer: false))
            {
                again.StartServer(22422);
                again.Frames(0.5f);
                again.Cmd("click UILogo/mOkButton");
                again.Until(() => again.Server.ClientCount == 1, "the kept server index");
                Assert.Contains(again.Logs, l => l.Contains("Begin Connet : game-server.example:22422"));
            }
        }

        [Fact]
        public void FramesReachTheOneListenerOfTheirId()
        {
            using var game = new Game();
            game.UntilScreen("scene: Login");
            Type network = game.TypeOf("NetworkManager");
            Type jsonMessage = game.TypeOf("JsonMessage");
            Type callback = network.GetNestedType("JsonMessageDelegate");
            var got = new List<string>();
            // The delegate type is known only at runtime. Each listener is therefore built as an
            // expression tree that appends its tag plus the message's strMsg to got, then compiled
            // to that type.
            Delegate Listener(string tag)
            {
                var msg = Expression.Parameter(jsonMessage);
                var text = Expression.Call(typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) }), Expression.Constant(tag), Expression.Field(msg, "strMsg"));
                return Expression.Lambda(callback, Expression.Call(Expression.Constant(got), typeof(List<string>).GetMethod("Add"), text), msg).Compile();
            }
            // Command 18 as the client's enum value; both AddListerner calls below register for
            // it.
            object chat = Enum.ToObject(game.TypeOf("ClientProto.command"), 18);
            network.GetMethod("AddListerner").Invoke(null, new object[] { chat, Listener("first:") });
            network.GetMethod("AddListerner").Invoke(null, new object[] { chat, Listener("second:") });
            network.GetMethod("AddGSListerner").Invoke(null, new object[] { 5, Listener("sub5:") });

            // Frame 77 has no listener and sub-command 6 has none, so only two deliveries are
            // expected. The expected list shows that the second listener for 18 replaced the
            // first, and that a command 11 frame reaches the GS listener of its subcmd.
            game.Push("{\"cmd\":77}");
            game.Push("{\"cmd\":11,\"subcmd\":6}");
            game.Push("{\"cmd\":11,\"subcmd\":5}");
            game.Push("{\"cmd\":18}");
            game.Until(() => got.Count == 2, "two deliveries");
            Assert.Equal(new[] { "sub5:{\"cmd\":11,\"subcmd\":5}", "second:{\"cmd\":18}" }, got);
        }

        [Fact]
        public void ADroppedConnectionIsReportedAndReconnectedOnLogin()
        {
            using var game = new Game();
            game.UntilScreen("scene: Login");
            // Event 144's arguments are collected so the wait below can find one whose bOffLine is
            // true.
            List<object> offline = game.Subscribe(144);
            game.Server.Stop();
            game.Until(() => offline.Any(a => (bool)Game.Get(a, "bOffLine")), "the offline event");
            // Two failed attempts show that retries go on while the server is down, before it is
            // started again.
            game.Until(() => game.Logs.Count(l => l.StartsWith("Connected Failed")) >= 2, "the first retry to fail");
            game.StartServer();
            game.Until(() => game.Server.ClientCount == 1, "the reconnection");
        }
    }
}
