/*
 * Drives the game client through its lobby panels with scripted clicks, typed input and pushed
 * server frames. It checks the rendered screen text, the frames the test server received, the logs
 * and the current state-machine state. Most tests start from Lobby(), which logs in and pushes a
 * three-game list, so the create, score and about panels have games to show. Results that depend
 * on a pushed frame are awaited with the Until helpers, while click results are read right after
 * Cmd. In paths, [n] picks a sibling clone by zero-based index.
 */
using System;
using System.Linq;
using Xunit;

namespace GameClient.Tests
{
    public class LobbyTests
    {
        /// <summary>
        /// Game ids 1, 2 and 3 in this order; the create panel and the first score and about tabs
        /// follow the first entry, so tests expecting game 1 rely on it leading.
        /// </summary>
        private const string GameList = "{\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"1\",\"name\":\"13z\"},{\"gameid\":\"2\",\"name\":\"lpmj\"},{\"gameid\":\"3\",\"name\":\"tp\"}]}}";

        /// <summary>
        /// Returns an undisposed Game; each caller owns it and disposes it through using.
        /// </summary>
        private static Game Lobby()
        {
            var game = new Game();
            game.LogIn();
            game.Push(GameList);
            return game;
        }

        /// <summary>
        /// A null Find result counts as hidden; tests use it for panels that are closed or
        /// destroyed.
        /// </summary>
        private static bool Shown(Game game, string path) => game.Find(path) != null;

        /// <summary>
        /// GetCurrentState is invoked with a null target, which works only because it is static;
        /// the cast expects a state name such as CStateHome.
        /// </summary>
        private static string State(Game game) => (string)game.TypeOf("com.CalriTia.StateMachine.CStateMachine").GetMethod("GetCurrentState").Invoke(null, null);

        [Fact]
        public void HeadShowsTheActorAndTheRoomNoticeOffersResumeOrCreate()
        {
            // Built without LogIn because this test sends the login answer itself.
            using var game = new Game();
            game.UntilScreen("scene: Login");
            game.Server.Send("{\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"name\":\"alice\",\"id\":\"1001\",\"icon\":\"\",\"card\":10,\"vipTime\":0}}}");
            // The room-list answer with existroom true arrives before the lobby opens, so the
            // lobby must start out offering resume instead of create.
            game.Server.Send("{\"cmd\":5,\"body\":{\"existroom\":true,\"roomlist\":[{\"roomid\":\"654321\"}]}}");
            game.UntilScreen("scene: Lobby");
            string screen = game.Screen();
            Assert.Contains("mNameText  text=\"alice\"", screen);
            Assert.Contains("mIDText  text=\"ID:1001\"", screen);
            Assert.Contains("mCardText  text=\"10\"", screen);
            Assert.True(Shown(game, "UILobby/mResumeButton") && !Shown(game, "UILobby/mCreateButton"));

            // A later room list with existroom false swaps the buttons back, so the lobby follows
            // each cmd 5 frame and not only the first.
            game.Push("{\"cmd\":5,\"body\":{\"existroom\":false,\"roomlist\":[]}}");
            game.Until(() => !Shown(game, "UILobby/mResumeButton") && Shown(game, "UILobby/mCreateButton"), "create offered");
            game.Push("{\"cmd\":8,\"body\":{\"roomcard\":25,\"viptime\":0}}");
            game.UntilScreen("mCardText  text=\"25\"");
        }

        [Fact]
        public void SixDigitsJoinTheRoomAndTheAnswerEntersTheGame()
        {
            using var game = Lobby();
            // By the expectations, number buttons 0 to 8 enter digits 1 to 9 and button 9 enters
            // 0: keys 0, 1, 2 give 1, 2, 3, and remove drops the last, so slot 1 still shows 2 and
            // slot 2 no longer shows 3.
            game.Cmd("click UILobby/mJoinButton");
            foreach (int key in new[] { 0, 1, 2 }) game.Cmd("click UILobby/mLobbyEnterRoom/mNumButton/" + key);
            game.Cmd("click UILobby/mLobbyEnterRoom/mRemoveButton");
            Assert.Contains("mNumText/1  text=\"2\"", game.Screen());
            Assert.DoesNotContain("mNumText/2  text=\"3\"", game.Screen());
            // Re-input clears every slot, including slot 0.
            game.Cmd("click UILobby/mLobbyEnterRoom/mReInputButton");
            Assert.DoesNotContain("mNumText/0  text=\"1\"", game.Screen());
            // Keys 0, 1, 2, 3, 4, 9 fill six slots with 123450; the seventh key (5) must not
            // overwrite slot 5, which still shows 0, and six digits send cmd 9 without any confirm
            // click.
            foreach (int key in new[] { 0, 1, 2, 3, 4, 9, 5 }) game.Cmd("click UILobby/mLobbyEnterRoom/mNumButton/" + key);
            Assert.Contains("mNumText/5  text=\"0\"", game.Screen());
            game.UntilSent("\"cmd\":9", "\"roomid\":\"123450\"");

            // A true join answer moves the client to the Level_1 scene and the game state.
            game.Push("{\"cmd\":9,\"body\":{\"result\":true,\"roominfo\":{\"roomid\":\"123450\",\"gameid\":\"1\",\"memberlist\":[]}}}");
            game.UntilScreen("scene: Level_1");
            Assert.Equal("CStateGame", State(game));
        }

        /// <summary>
        /// Error strings are matched exactly; any other text, including an empty one, falls back to
        /// the common message, whose trailing space is part of the expected text.
        /// </summary>
        [Theory]
        [InlineData(9, "房间已经满了", "The room is full !!!!")]
        [InlineData(9, "其他", "Common Error !!!! ")]
        [InlineData(10, "房卡不足", "Room Card not enough !!!!")]
        [InlineData(10, "扣除房卡失败", "Consume Room Card Failed !!!!")]
        [InlineData(10, "玩家已经在房间里了", "The player is already in the room !!!!")]
        [InlineData(10, "房间已经满了", "The room is full !!!!")]
        [InlineData(10, "", "Common Error !!!! ")]
        public void RefusedJoinOrCreateShowsTheMessageBoxUntilClosed(int cmd, string error, string text)
        {
            using var game = new Game();
            game.LogIn();
            // cmd 9 is the join answer and cmd 10 the create answer; both refusals use the same
            // message box.
            game.Push("{\"cmd\":" + cmd + ",\"body\":{\"result\":false,\"error\":\"" + error + "\"}}");
            game.UntilScreen("UIRoot/MessageBox(Clone)/mContentText  text=\"" + text + "\"");
            game.Cmd("click UIRoot/MessageBox(Clone)/mCloseButton");
            Assert.False(Shown(game, "UIRoot/MessageBox(Clone)"));
            // Closing the box must leave the client in the home state.
            Assert.Equal("CStateHome", State(game));
        }

        [Fact]
        public void ResumeJoinsTheFirstListedRoom()
        {
            using var game = Lobby();
            // With two rooms listed, resume must join only the first.
            game.Push("{\"cmd\":5,\"body\":{\"existroom\":true,\"roomlist\":[{\"roomid\":\"654321\"},{\"roomid\":\"111111\"}]}}");
            game.Until(() => Shown(game, "UILobby/mResumeButton"), "resume offered");
            game.Cmd("click UILobby/mResumeButton");
            game.UntilSent("\"cmd\":9", "\"roomid\":\"654321\"");
        }

        [Fact]
        public void CreateA13CardRoomWithTheChosenRules()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mCreateButton");
            // Opening the create panel asks for the first listed game's config with cmd 12 before
            // any rule panel shows.
            game.UntilSent("\"cmd\":12", "\"gameid\":\"1\"", "\"mode\":1");
            game.Push("{\"cmd\":12,\"body\":{\"gameid\":\"1\",\"result\":true,\"configList\":[{\"gamecount\":10,\"cost\":2},{\"gamecount\":20,\"cost\":3}]}}");
            const string panel = "UILobby/mLobbyCreateRoom/mCreateRuleRoot/CreateRoomRule_1(Clone)/";
            // X8 is the cost shown before any choice is made.
            game.UntilScreen(panel + "mRoomCard  text=\"X8\"");
            // One game-name entry per listed game, three here.
            Assert.Equal(3, game.Screen().Split('\n').Count(l => l.Contains("mGameNameText")));

            // Picks 20 games (cost 3 in the config) and three players and clicks the two yes/no
            // choices; the cost shown becomes X9, and choosing AA payment lowers it to X3.
            foreach (string toggle in new[] { "mToggle20Button", "mToggle3", "mToggleMingPaiButton", "mToggleNoButton" })
                game.Cmd("click " + panel + toggle);
            Assert.Contains(panel + "mRoomCard  text=\"X9\"", game.Screen());
            game.Cmd("click " + panel + "mToggleAAButton");
            Assert.Contains(panel + "mRoomCard  text=\"X3\"", game.Screen());

            // The horse-card picker: button 1 chooses a card, OK closes the canvas and the choice
            // shows as a sprite.
            game.Cmd("click " + panel + "mMaCardButton");
            game.Cmd("click " + panel + "mMaCardCanvas/mToggleButton_1");
            game.Cmd("click " + panel + "mMaCardCanvas/mOkButton");
            Assert.False(Shown(game, panel + "mMaCardCanvas"));
            Assert.Contains("mMaImage  sprite=Poker13Card/10_black", game.Screen());

            game.Cmd("click " + panel + "mCreateButton");
            // The rules travel inside the cmd 10 frame as a JSON string, so their quotes are
            // matched escaped with backslashes, while gamecount, playercount and payWay sit at the
            // top level; the card from button 1 is expected as horseCardId 410.
            game.UntilSent("\"cmd\":10", "\"gameid\":\"1\"", "\"gamecount\":20", "\"playercount\":3", "\"payWay\":1",
                "\\\"bIsMingPai\\\":false", "\\\"bHasHorse\\\":false", "\\\"horseCardId\\\":410");
        }

        [Fact]
        public void CreateRoomOpensWhenTheFirstGameHasNoRulePanel()
        {
            using var game = new Game();
            game.LogIn();
            // Game 2 comes first here and has no rule panel; the create click must still open the
            // panel and no KeyNotFoundException may be logged.
            game.Push("{\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"2\",\"name\":\"lpmj\"},{\"gameid\":\"1\",\"name\":\"13z\"}]}}");
            game.Cmd("click UILobby/mCreateButton");
            Assert.True(Shown(game, "UILobby/mLobbyCreateRoom"));
            Assert.DoesNotContain(game.Logs, l => l.StartsWith("KeyNotFoundException"));
        }

        [Fact]
        public void CreateRoomTogglesAreOneChoicePerSet()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mCreateButton");
            const string panel = "UILobby/mLobbyCreateRoom/mCreateRuleRoot/CreateRoomRule_1(Clone)/";
            // mToggle10Button is clicked twice and stays on, so a toggle in a set picks a choice
            // rather than flipping; the picker clicks _1, _2, _1 and ends on _1.
            foreach (string toggle in new[] { "mToggle20Button", "mToggle10Button", "mToggle10Button", "mToggle2", "mToggle4", "mToggleNoButton", "mToggleYesButton",
                "mToggleAAButton", "mToggleRoomOwnerButton", "mMaCardButton", "mMaCardCanvas/mToggleButton_1", "mMaCardCanvas/mToggleButton_2", "mMaCardCanvas/mToggleButton_1" })
                game.Cmd("click " + panel + toggle);
            // Every toggle reported on, in screen order with the panel prefix cut: one per set,
            // and mToggleMingPaiButton is on without ever being clicked.
            Assert.Equal(new[] { "mMaCardCanvas/mToggleButton_1", "mToggle10Button", "mToggleMingPaiButton", "mToggleYesButton", "mToggle4", "mToggleRoomOwnerButton" },
                game.Screen().Split('\n').Where(l => l.EndsWith("  toggle=on")).Select(l => l.Replace(panel, "").Replace("  toggle=on", "")));
            game.Cmd("click " + panel + "mMaCardCanvas/mOkButton");
            game.Cmd("click " + panel + "mCreateButton");
            // Room-owner payment gives payWay 0 (AA gave 1 above); horse yes gives bHasHorse true.
            game.UntilSent("\"cmd\":10", "\"gamecount\":10", "\"playercount\":4", "\"payWay\":0", "\\\"bHasHorse\\\":true", "\\\"horseCardId\\\":410");
        }

        [Fact]
        public void ScoresShowEachGamesRecordsByTab()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mScoresButton");
            // The score request carries gameid as a number, unlike the quoted id in the create
            // frames.
            game.UntilSent("\"cmd\":7", "\"gameid\":1");
            game.Push("{\"cmd\":7,\"body\":{\"recordList\":[{\"roomid\":\"123456\",\"time\":\"2024-05-01 20:00:00\",\"isWin\":true,"
                + "\"scoreList\":[{\"playerName\":\"alice\",\"score\":5},{\"playerName\":\"bob\",\"score\":-5}]}]}}");
            const string row = "UILobby/mLobbyRecord/mRuleRoot/Record_1(Clone)/mRecordRoot/RecordItem(Clone)/";
            game.UntilScreen(row + "mRoomIDText  text=\"Room ID : 123456\"");
            string screen = game.Screen();
            Assert.Contains(row + "mDateText  text=\"2024-05-01 20:00:00\"", screen);
            Assert.Contains(row + "mPlayerNameText/1  text=\"bob\"", screen);
            // A positive score is shown with a plus sign; a negative one keeps its minus.
            Assert.Contains(row + "mPlayerScoreText/0  text=\"+5\"", screen);
            Assert.Contains(row + "mPlayerScoreText/1  text=\"-5\"", screen);
            // Only as many player slots as scoreList entries are shown, so slot 2 is absent with
            // two scores.
            Assert.False(Shown(game, row + "mPlayerNameText/2"));

            const string tabs = "UILobby/mLobbyRecord/mUILobbyRecordRuleSelect/mRootObj/";
            // Tab [2] exists, so all three games have tabs.
            Assert.Contains(tabs + "RuleItem(Clone)[2]/mGameNameText", game.Screen());
            // Tab [1] is the second game, so it requests gameid 2, and its record panel replaces
            // Record_1.
            game.Cmd("click " + tabs + "RuleItem(Clone)[1]/mButton");
            game.UntilSent("\"cmd\":7", "\"gameid\":2");
            Assert.True(Shown(game, "UILobby/mLobbyRecord/mRuleRoot/Record_2(Clone)"));
            Assert.False(Shown(game, "UILobby/mLobbyRecord/mRuleRoot/Record_1(Clone)"));
        }

        [Fact]
        public void SettingsKeepSoundAndMusicAndSoundManagerObeysThem()
        {
            string prefs;
            using (var game = Lobby())
            {
                // The prefs directory outlives this Game so the second Game reads the saved
                // settings.
                prefs = game.PrefsDir;
                game.Cmd("click UILobby/mSettingButton");
                // Opening the settings plays the button sound.
                Assert.Contains("sound: TeenPatti_game_button", game.Logs);
                Assert.True(Shown(game, "UILobby/mLobbySetting/mSoundOnButton"));
                game.Cmd("click UILobby/mLobbySetting/mSoundOnButton");
                game.Cmd("click UILobby/mLobbySetting/mMusicOnButton");
                // After sound and music are both turned off, reopening the settings must add no
                // sound line.
                int sounds = game.Logs.Count(l => l.StartsWith("sound: "));
                game.Cmd("click UILobby/mSettingButton");
                Assert.Equal(sounds, game.Logs.Count(l => l.StartsWith("sound: ")));
                // Logout goes back to the Logo scene and the logo state.
                game.Cmd("click UILobby/mLobbySetting/mLogoutButton");
                game.UntilScreen("scene: Logo");
                Assert.Equal("CStateLogo", State(game));
            }
            // Reuses the saved prefs, so sound and music start out off.
            using var again = new Game(prefs);
            again.LogIn();
            // With music off, logging in must not start the background music.
            Assert.DoesNotContain("sound: TeenPatti_bg_music", again.Logs);
            again.Cmd("click UILobby/mSettingButton");
            // Waits briefly before checking the buttons that show the off settings.
            again.Frames(0.1f);
            Assert.True(Shown(again, "UILobby/mLobbySetting/mSoundOffButton") && Shown(again, "UILobby/mLobbySetting/mMusicOffButton"));
            // Turning music back on starts the background music.
            again.Cmd("click UILobby/mLobbySetting/mMusicOffButton");
            Assert.Contains("sound: TeenPatti_bg_music", again.Logs);
        }

        [Fact]
        public void AboutShowsEachGamesRulesText()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mAboutButton");
            const string root = "UILobby/mLobbyAbout/mRoot/";
            // The first game's rules show by default.
            Assert.Contains(root + "AboutRuleContent_1(Clone)/mContentText  text=\"十三张：", game.Screen());
            // Each rule item swaps in its own content and removes the previous one.
            game.Cmd("click UILobby/mLobbyAbout/mLobbyAboutRuleList/mRoot/AboutRuleItem(Clone)[1]");
            Assert.Contains(root + "AboutRuleContent_2(Clone)/mContentText  text=\"麻将：", game.Screen());
            Assert.False(Shown(game, root + "AboutRuleContent_1(Clone)"));
            game.Cmd("click UILobby/mLobbyAbout/mLobbyAboutRuleList/mRoot/AboutRuleItem(Clone)[2]");
            // The third game's content holds its text in a child named Text, not mContentText.
            Assert.Contains(root + "AboutRuleContent_3(Clone)/Text  text=\"TeenPatti: each player", game.Screen());
        }

        [Fact]
        public void ShareButtonsCallTheShareStandIn()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mShareButton");
            game.Cmd("click UILobby/mLobbyShare/mShare0Button");
            game.Cmd("click UILobby/mLobbyShare/mShare1Button");
            // Keeps only share calls that carry the expected title, description and link.
            var shares = game.Logs.Where(l => l.Contains("WXEntryActivity.ShareMessage(") && l.Contains("浙西游戏大厅：经典玩法,乐在其中")
                && l.Contains("快跟我一起玩经典浙西棋牌游戏吧！") && l.Contains("https://download.example/share")).ToList();
            Assert.Equal(2, shares.Count);
            // The last argument is True for share button 0 and False for button 1, in click order.
            Assert.EndsWith("True)", shares[0]);
            Assert.EndsWith("False)", shares[1]);
        }

        [Fact]
        public void InvitationCodeIsSentAndTheAnswerShown()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mInviteButton");
            // OK with an empty code sends nothing, which the Single check below confirms.
            game.Cmd("click UILobby/mLobbyInvitation/mOkButton");
            game.Cmd("type UILobby/mLobbyInvitation/mCodeInput 8888");
            game.Cmd("click UILobby/mLobbyInvitation/mOkButton");
            game.UntilSent("\"cmd\":24", "\"agentCode\":\"8888\"");
            Assert.Single(game.Server.Frames, f => f.Contains("\"cmd\":24"));
            // A refusal shows the server's errmsg; a later acceptance replaces it with fixed text.
            game.Push("{\"cmd\":24,\"body\":{\"result\":false,\"errmsg\":\"unknown code\"}}");
            game.UntilScreen("mResultText  text=\"unknown code\"");
            game.Push("{\"cmd\":24,\"body\":{\"result\":true}}");
            game.UntilScreen("mResultText  text=\"Invitation code accepted\"");
        }

        /// <summary>
        /// Opens the shop, checks the single item's display, orders it and waits for the payment
        /// call; the caller then checks the payment outcome.
        /// </summary>
        private static void Buy(Game game)
        {
            game.Cmd("click UILobby/mShopButton");
            game.UntilSent("{\"cmd\":19}");
            // Prices come in hundredths: 600 shows as ¥6 and 500 as ¥5; isPayed false shows the
            // first-pay mark, and an empty addtionText hides the extra-text object.
            game.Push("{\"cmd\":19,\"body\":{\"isPayed\":false,\"itemList\":[{\"itemID\":7,\"price\":600,\"discountprice\":500,\"itemSubject\":\"10 cards\",\"itemText\":\"t\",\"addtionText\":\"\"}]}}");
            const string item = "UILobby/mLobbyShop/mRoot/ShopItem(Clone)/";
            game.UntilScreen(item + "mNormalPrice  text=\"¥6\"");
            Assert.Contains(item + "mDiscountPrice  text=\"¥5\"", game.Screen());
            Assert.True(Shown(game, item + "mFirstPayNotifyObj") && !Shown(game, item + "mAddTionObj"));
            game.Cmd("click " + item + "mShopItemButton");
            game.UntilSent("\"cmd\":20", "\"itemId\":7");
            // The order answer starts the payment with the discount price, item text and subject,
            // and the order id last.
            game.Push("{\"cmd\":20,\"body\":{\"itemId\":7,\"orderID\":\"order-1\"}}");
            game.UntilLog("PayWeChat(");
            Assert.Contains(game.Logs, l => l.Contains("PayWeChat(") && l.Contains("#500#t#10 cards#") && l.EndsWith("#order-1)"));
        }

        [Fact]
        public void ShopOrdersAnItemAndBillingAnswersUnpaid()
        {
            using var game = Lobby();
            Buy(game);
            game.UntilLog("payment error:-1");
            // An unpaid result logs error -1 and must not ask for the assets again with cmd 8.
            Assert.DoesNotContain(game.Server.Frames, f => f.Contains("\"cmd\":8"));
        }

        [Fact]
        public void PaidAnswerRefreshesTheAssetsAndDropsTheFirstPayMark()
        {
            using var game = Lobby();
            // Paid is a static field set through reflection before Buy, so the payment reports
            // success.
            game.TypeOf("UnityEngine.AndroidJavaObject").GetField("Paid").SetValue(null, true);
            Buy(game);
            // Success asks for the assets with cmd 8 and hides the first-pay mark.
            game.UntilSent("{\"cmd\":8}");
            Assert.False(Shown(game, "UILobby/mLobbyShop/mRoot/ShopItem(Clone)/mFirstPayNotifyObj"));
        }

        [Fact]
        public void OfflineShowsTheOfflineObjectAndRetryGoesBackToTheLogo()
        {
            using var game = Lobby();
            Assert.False(Shown(game, "UILobby/mObj"));
            // Stopping the server must bring up the offline object; retry goes back to the logo.
            game.Server.Stop();
            game.Until(() => Shown(game, "UILobby/mObj"), "the offline object");
            game.Cmd("click UILobby/mObj/mReTryButton");
            game.UntilScreen("scene: Logo");
            Assert.Equal("CStateLogo", State(game));
        }

        [Fact]
        public void ConfigAnswerWithoutGameIdIsIgnoredWithoutError()
        {
            using var game = Lobby();
            game.Cmd("click UILobby/mCreateButton");
            // This answer has no gameid and must be dropped; the next, with a single cost-1
            // config, must still show X4 with no exception logged.
            game.Push("{\"cmd\":12,\"body\":{\"result\":false,\"errmsg\":\"busy\"}}");
            game.Push("{\"cmd\":12,\"body\":{\"gameid\":\"1\",\"result\":true,\"configList\":[{\"gamecount\":10,\"cost\":1}]}}");
            game.UntilScreen("mRoomCard  text=\"X4\"");
            Assert.DoesNotContain(game.Logs, l => l.Contains("Exception"));
        }
    }
}
