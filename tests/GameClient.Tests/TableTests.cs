/*
 * Drives the shared table screen, UITableRule, after EnterRoom. It covers sub-rule loading and
 * release, ready, chat, settings, invite, leave, the dismiss vote, offline retry and dropped
 * member icons. Server answers are pushed as JSON frames, and sent requests are awaited by text
 * fragments. Client events are raised through the GlobalEventNotify singleton or collected with
 * Subscribe. Many assertions read the Screen text dump, so element paths and text values are part
 * of what is checked.
 */
using System.Linq;
using Xunit;

namespace GameClient.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Path prefix of the quit panel: mMasterRoot holds the leave and dismiss choices, and
        /// mVoteRoot a running vote.
        /// </summary>
        private const string Quit = "UITableRule/mTableQuit/";

        /// <summary>
        /// Asks the TableManager singleton for its table, then for the sub-rule under the given
        /// game id string. A null result shows the rule was never loaded or has been released.
        /// </summary>
        private static object SubRule(Game game, string gameid)
        {
            object table = game.TypeOf("TableManager").GetMethod("GetTable").Invoke(game.Singleton("TableManager"), null);
            return table.GetType().GetMethod("GetTableSubRuleByGameID").Invoke(table, new object[] { gameid });
        }

        /// <summary>
        /// Fires the event id with its arguments through the GlobalEventNotify singleton, then runs
        /// 0.2 of frames so the reaction shows before the next assertion.
        /// </summary>
        private static void Raise(Game game, int eventId, object args = null)
        {
            object channel = game.Singleton("GlobalEventNotify");
            channel.GetType().GetMethod("SetEvent").Invoke(channel, new[] { eventId, args });
            game.Frames(0.2f);
        }

        [Fact]
        public void JoinAnswerLoadsTheGameSceneWithItsSubRuleAndRoomInfo()
        {
            using var game = new Game();
            game.EnterRoom("2", "{\"isLimit\":true}");
            Assert.NotNull(game.Component("UITableRule", "UITableRule"));
            // Only the entered game's sub-rule exists: game 2 gives LpmjSubRule and game 1 has
            // none.
            Assert.Equal("LpmjSubRule", SubRule(game, "2")?.GetType().Name);
            Assert.Null(SubRule(game, "1"));
            string screen = game.Screen();
            Assert.Contains("mRoomIDText  text=\"123456\"", screen);
            Assert.Contains("mRoundsText  text=\"0/8\"", screen);
        }

        [Fact]
        public void ReadyHidesThePlayButtonOnlyForTheLocalPlayer()
        {
            using var game = new Game();
            game.EnterRoom("1");
            var ready = game.Subscribe(102);
            game.Cmd("click UITableRule/mPlayButton");
            game.UntilSent("{\"cmd\":13}");
            // A true answer for another user still raises event 102 once but leaves the play
            // button, and a failed answer only logs its error. Only a true answer for 1001, the
            // local user, removes the button.
            game.Push("{\"cmd\":13,\"body\":{\"result\":true,\"userid\":\"1002\"}}");
            Assert.Single(ready);
            Assert.NotNull(game.Find("UITableRule/mPlayButton"));
            game.Push("{\"cmd\":13,\"body\":{\"result\":false,\"error\":\"busy\"}}");
            game.UntilLog("Ready ErrorMsg : busy");
            Assert.NotNull(game.Find("UITableRule/mPlayButton"));
            game.Push("{\"cmd\":13,\"body\":{\"result\":true,\"userid\":\"1001\"}}");
            Assert.Null(game.Find("UITableRule/mPlayButton"));
        }

        [Fact]
        public void ChatPanelSendsAPhraseOrEmojiAndCloses()
        {
            using var game = new Game();
            game.EnterRoom("3");
            game.Cmd("click UITableRule/mChatButton");
            game.Frames(0.2f);
            string screen = game.Screen();
            // Game 3's phrase list shows the first two phrases checked here but not the last one.
            Assert.Contains("大家好，很高兴见到各位", screen);
            Assert.Contains("和你合作真是太愉快了", screen);
            Assert.DoesNotContain("你的牌打得太好了", screen);
            // (Clone) is the suffix Unity gives instantiated copies. Clicking the phrase item
            // sends a type 2 chat with tent 7 and closes the panel.
            game.Cmd("click UITableRule/mTableChat/mTableChatCommon/mRoot/CommonItem(Clone)/mValueButton");
            game.UntilSent("\"cmd\":18", "\"type\":2", "\"tent\":\"7\"");
            Assert.Null(game.Find("UITableRule/mTableChat"));

            game.Cmd("click UITableRule/mChatButton");
            game.Cmd("click UITableRule/mTableChat/mEmojButton");
            // The emoji tab fills the list with sprite items; clicking one sends type 3 with tent
            // 5.
            Assert.Contains("sprite=Emoj/emoj_01", game.Screen());
            game.Cmd("click UITableRule/mTableChat/mTableChatEmoj/mRoot/EmojItem(Clone)/mValueButton");
            game.UntilSent("\"cmd\":18", "\"type\":3", "\"tent\":\"5\"");
            Assert.Null(game.Find("UITableRule/mTableChat"));

            // An incoming chat frame raises event 124, whose argument carries the parsed message
            // under mChatMsg.body.
            var chat = game.Subscribe(124);
            game.Push("{\"cmd\":18,\"body\":{\"playerId\":\"1002\",\"content\":{\"type\":2,\"tent\":\"8\"}}}");
            game.Until(() => chat.Count == 1, "the chat event");
            object body = Game.Get(Game.Get(chat[0], "mChatMsg"), "body");
            Assert.Equal("1002", Game.Get(body, "playerId"));
            Assert.Equal("8", Game.Get(Game.Get(body, "content"), "tent"));
        }

        [Fact]
        public void SettingsShowTheGamesPanelAndClose()
        {
            using var game = new Game();
            game.EnterRoom("3");
            game.Cmd("click UITableRule/mSettingButton");
            game.Frames(0.2f);
            // The settings content is the game's own prefab, TableSetting_3 for game 3, placed
            // under mRoot.
            Assert.NotNull(game.Find("UITableRule/mTableSetting/mRoot/TableSetting_3(Clone)"));
            game.Cmd("click UITableRule/mTableSetting/mCloseButton");
            Assert.Null(game.Find("UITableRule/mTableSetting"));
        }

        /// <summary>
        /// Each game id must share its own download link. The shared text, found in a log line
        /// starting with java:, must carry room ID 123456, a four-player game and 8 rounds.
        /// </summary>
        [Theory]
        [InlineData("3", "https://fir.im/APP_ID")]
        [InlineData("1", "https://download.example/app")]
        public void InviteSharesTheSubRulesInvitationUntilTheGameBegins(string gameid, string url)
        {
            using var game = new Game();
            game.EnterRoom(gameid);
            game.Cmd("click UITableRule/mInviteButton");
            game.UntilLog("ShareMessage(");
            Assert.Contains(game.Logs, l => l.StartsWith("java: ") && l.Contains("房间ID:123456,4人局,局数:8") && l.Contains(url));
            // Raising event 108 removes the invite button.
            Raise(game, 108);
            Assert.Null(game.Find("UITableRule/mInviteButton"));
        }

        [Fact]
        public void LeaveAnswerForTheLocalPlayerBringsTheLobbyBack()
        {
            using var game = new Game();
            game.EnterRoom("1");
            game.Cmd("click UITableRule/mBackButton");
            // Opening the quit panel outside a vote shows only the master choices.
            Assert.Null(game.Find(Quit + "mVoteRoot"));
            game.Cmd("click " + Quit + "mMasterRoot/mLeaveButton");
            game.UntilSent("{\"cmd\":14}");
            // There are three cmd 14 answers. The local user's answer with an error keeps the
            // room, and another user leaving keeps Level_1. Only the local user's answer without
            // an error returns to the lobby and frees the sub-rule.
            game.Push("{\"cmd\":14,\"body\":{\"userid\":\"1001\",\"error\":\"game started\"}}");
            game.Push("{\"cmd\":14,\"body\":{\"userid\":\"1002\",\"remain\":1}}");
            Assert.StartsWith("scene: Level_1", game.Screen());
            game.Push("{\"cmd\":14,\"body\":{\"userid\":\"1001\",\"remain\":1}}");
            game.UntilScreen("scene: Lobby");
            Assert.Null(SubRule(game, "1"));
        }

        [Fact]
        public void LeavingAMahjongRoomForgetsItsMembersIcons()
        {
            // Answers every icon request with a one-byte body. The loop has no exit; disposing the
            // listener at the end faults its pending GetContextAsync, which ends the task.
            using var icons = new System.Net.HttpListener();
            icons.Prefixes.Add("http://127.0.0.1:22399/");
            icons.Start();
            System.Threading.Tasks.Task.Run(async () => { while (true) (await icons.GetContextAsync()).Response.Close(new byte[] { 1 }, false); });
            object lobby = null;
            // The lambda reads lobby only when called, so it can be built before the LobbyManager
            // singleton is assigned below. It asks for icon 1, the chair whose member has an icon
            // URL.
            System.Func<object> icon = () => lobby.GetType().GetMethod("GetMemberIcon").Invoke(lobby, new object[] { 1 });
            using var game = new Game();
            game.EnterRoom("2", "{}", "{\"id\":\"1001\",\"name\":\"alice\",\"chair\":0},{\"id\":\"1002\",\"name\":\"bob\",\"chair\":1,\"icon\":\"http://127.0.0.1:22399/bob.png\"}");
            lobby = game.Singleton("LobbyManager");
            game.Until(() => icon() != null, "bob's icon");
            game.Cmd("click UITableRule/mBackButton");
            game.Cmd("click " + Quit + "mMasterRoot/mLeaveButton");
            game.Push("{\"cmd\":14,\"body\":{\"userid\":\"1001\",\"remain\":1}}");
            game.UntilScreen("scene: Lobby");
            // A join answer (cmd 9) for a new game 2 room seats a different member in chair 1
            // without an icon. Once that room loads, icon 1 must be null, so the old room's icon
            // was dropped.
            game.Push("{\"cmd\":9,\"body\":{\"result\":true,\"roominfo\":{\"roomid\":\"654321\",\"gameid\":\"2\",\"privaterule\":\"{}\",\"memberlist\":[{\"id\":\"1001\",\"name\":\"alice\",\"chair\":0},{\"id\":\"1003\",\"name\":\"carol\",\"chair\":1}]}}}");
            game.UntilScreen("scene: Level_2");
            game.Frames(0.5f);
            Assert.Null(icon());
        }

        [Fact]
        public void DismissVoteShowsTheChoicesAndSendsTheAnswer()
        {
            using var game = new Game();
            game.EnterRoom("2");
            game.Cmd("click UITableRule/mBackButton");
            game.Cmd("click " + Quit + "mMasterRoot/mDismissButton");
            // The dismiss button sends cmd 17 with agreement, and the close button then hides the
            // whole quit panel.
            game.UntilSent("\"cmd\":17", "\"bAgree\":true");
            game.Cmd("click " + Quit + "mMasterRoot/mCloseButton");
            Assert.Null(game.Find(Quit));

            // chooseState 1 shows as agree and 3 as ..., listed in chooseList order with member
            // names. While the vote runs, mVoteRoot replaces the master choices.
            game.Push("{\"cmd\":17,\"body\":{\"chooseList\":[{\"userid\":\"1002\",\"chooseState\":1},{\"userid\":\"1001\",\"chooseState\":3}],\"remaindSec\":30,\"applyUserId\":\"1002\"}}");
            string screen = game.Screen();
            Assert.Contains("mApplyText  text=\"bob\"", screen);
            Assert.Contains("bob: agree\nalice: ...", screen);
            Assert.Contains("mRemainText  text=\"30\"", screen);
            Assert.Null(game.Find(Quit + "mMasterRoot"));
            game.Cmd("click " + Quit + "mVoteRoot/mRefuseButton");
            game.UntilSent("\"cmd\":17", "\"bAgree\":false");

            // Once the local user's state is 2, the agree button is removed. A cmd 16 answer of
            // false closes the panel and keeps the room, and true goes to the lobby.
            game.Push("{\"cmd\":17,\"body\":{\"chooseList\":[{\"userid\":\"1002\",\"chooseState\":1},{\"userid\":\"1001\",\"chooseState\":2}],\"remaindSec\":28,\"applyUserId\":\"1002\"}}");
            Assert.Null(game.Find(Quit + "mVoteRoot/mAgreeButton"));
            game.Push("{\"cmd\":16,\"body\":{\"result\":false}}");
            Assert.Null(game.Find(Quit));
            Assert.StartsWith("scene: Level_2", game.Screen());
            game.Push("{\"cmd\":16,\"body\":{\"result\":true}}");
            game.UntilScreen("scene: Lobby");
        }

        [Fact]
        public void BackToLobbyReleasesTheSubRule()
        {
            using var game = new Game();
            game.EnterRoom("3");
            // Event 122 returns to the lobby and must also free game 3's sub-rule.
            Raise(game, 122);
            game.UntilScreen("scene: Lobby");
            Assert.Null(SubRule(game, "3"));
        }

        [Fact]
        public void OfflineShowsTheRetryThatConnectsAgainAndGoesToLogin()
        {
            using var game = new Game();
            game.EnterRoom("1");
            // mObj is the offline box: absent while connected and shown once the server stops. Its
            // retry button reconnects and leads to the login scene.
            Assert.Null(game.Find("UITableRule/mObj"));
            game.Server.Stop();
            game.Until(() => game.Find("UITableRule/mObj") != null, "the offline object");
            game.StartServer();
            game.Cmd("click UITableRule/mObj/mReTryButton");
            game.Until(() => game.Server.ClientCount == 1, "the reconnection");
            game.UntilScreen("scene: Login");
        }
    }
}
