/*
 * Drives the mahjong table client through scripted server frames and checks what it draws, sends
 * and logs. Each test builds a table with Table, which enters the room and subscribes to event
 * 106. With a bank chair it also starts a round and lets five seconds of dice and dealing pass.
 * Send pushes one game sub-message and blocks until the client raises another 106 event, so the
 * assertions that follow see the handled state. Seat 0 is always alice's own view and seat 2 is
 * bob's. Sprite and text lines are read back from the rendered screen dump.
 */
using System.Linq;
using Xunit;

namespace GameClient.Tests
{
    /// <summary>Mahjong (gameid 2, scene Level_2): alice (1001, chair 0, view 0) and bob (1002, chair 1, view 2).</summary>
    public class LpmjTests
    {
        /// <summary>
        /// Paths of the two seat views. Chair 0 maps to view 0 and chair 1 to view 2, so bob's
        /// assertions use P2.
        /// </summary>
        private const string P0 = "LpmjTable/mPlayerList/0/", P2 = "LpmjTable/mPlayerList/2/";
        /// <summary>
        /// Thirteen tiles. As the assertions read them, card 33 draws as font_2_1 and card 17 is
        /// the tenth tile once a 5 is put in front.
        /// </summary>
        private const string Hand13 = "[1,2,3,4,6,7,8,9,17,18,19,33,33]";

        /// <summary>
        /// Turns a JSON object into a JSON string literal so it can sit inside privatedata. Only
        /// double quotes are escaped, which is enough for the JSON written in these tests.
        /// </summary>
        private static string Quote(string json) => "\"" + json.Replace("\"", "\\\"") + "\"";
        /// <summary>
        /// Server frame for game sub-message SUB: cmd 11, with the sub-message JSON carried as the
        /// privatedata string.
        /// </summary>
        private static string Sub(int sub, string json) => "{\"cmd\":11,\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + Quote(json) + "}}";
        /// <summary>
        /// The client's outgoing operate frame (subcmd 7), built without the leading cmd field and
        /// without the closing quote of the privatedata string. It is a fragment of a sent frame,
        /// not a whole frame.
        /// </summary>
        private static string Op(string json) => "\"subcmd\":7,\"body\":{\"privatedata\":" + Quote(json).TrimEnd('"');

        /// <summary>
        /// Event-106 messages the client has raised. Table sets this list, so Send works only on a
        /// game that Table built.
        /// </summary>
        private System.Collections.Generic.List<object> mMessages;

        // A game frame from the server; waits until the client has handled it.
        private void Send(Game game, int sub, string json)
        {
            // Counts before pushing, so only a message raised by this frame ends the wait.
            int count = mMessages.Count;
            game.Push(Sub(sub, json));
            game.Until(() => mMessages.Count > count, "game message " + sub);
        }

        private static void Started(Game game, string json)
        {
            // The game-start frame is cmd 21, outside the cmd 11 sub-message channel, so it raises
            // no 106 event. The wait reads the table's mIsGameStarted flag by reflection instead.
            game.Push("{\"cmd\":21,\"body\":{\"privatedata\":" + Quote(json) + "}}");
            game.Until(() => (bool)Game.Get(game.Component("LpmjTable", "LpmjTable"), "mIsGameStarted"), "the game start");
        }

        // Enters the table; with a bank chair, the game starts (magic card 5, alice's hand HAND plus 5 when she is banker) and is dealt.
        private Game Table(int bank = -1, string hand = Hand13)
        {
            var game = new Game();
            // Enters gameid 2 with the isLimit rule, which the room info later shows as its capped
            // label.
            game.EnterRoom("2", "{\"isLimit\":true}");
            mMessages = game.Subscribe(106);
            // Without a bank chair the table is left unstarted, so a test can send its own start
            // or scene frames.
            if (bank < 0) return game;
            // The banker holds one extra tile. For alice the hand becomes fourteen tiles, led by a
            // 5, the magic card.
            if (bank == 0) hand = hand.Replace("[", "[5,");
            // magicIndex 4 is drawn in the room info as font_0_4. The sliceCount values feed the
            // dice faces.
            Started(game, "{\"curTurn\":1,\"totalTurn\":8,\"bankUser\":" + bank + ",\"sliceCount\":[3,4,2,5],\"tail\":108,\"magicIndex\":4,\"szCardList\":" + hand + "}");
            // Five seconds covers the dice, which are still up at 2.3 s and gone by 4.8 s, and the
            // deal. Tests can then assert on hands at once.
            game.Frames(5);
            return game;
        }

        /// <summary>
        /// Reads UnityEngine.UI.Button.interactable on one of alice's operate buttons. It throws if
        /// the operate root has not been created.
        /// </summary>
        private static bool Interactable(Game game, string button) => (bool)Game.Get(game.Component(P0 + "mOperateRoot/" + button, "UnityEngine.UI.Button"), "interactable");

        /// <summary>
        /// Starts by hand so the dice can be watched. Only the first two sliceCount entries (3 and
        /// 4) are drawn. The 5 is sorted to HandCard0 and flagged as magic even though 1 comes
        /// first in the list. Bob's hidden hand has exactly thirteen slots (HandCard12 exists,
        /// HandCard13 does not). The turn countdown begins at 15 and ticks to 14 after 1.1 s.
        /// </summary>
        [Fact]
        public void StartRollsTheDiceDealsTheHandsAndShowsBaoCountdownAndCardsLeft()
        {
            using var game = Table();
            Started(game, "{\"curTurn\":1,\"totalTurn\":8,\"bankUser\":0,\"sliceCount\":[3,4,2,5],\"tail\":108,\"magicIndex\":4,\"szCardList\":[1,2,3,4,5,6,7,8,9,17,18,19,33,33]}");
            game.Frames(2.3f);
            Assert.Contains("LpmjTable/mRedSlice  sprite=Lpmj/slice/red_3\nLpmjTable/mWhiteSlice  sprite=Lpmj/slice/white_4", game.Screen());
            game.Frames(2.5f);
            string screen = game.Screen();
            Assert.DoesNotContain("mRedSlice", screen);
            Assert.Contains(P0 + "mHandCardRoot/HandCard0/Value  sprite=Lpmj/font_big/font_0_5", screen);
            Assert.Contains(P0 + "mHandCardRoot/HandCard13/Value  sprite=Lpmj/font_big/font_2_1", screen);
            Assert.NotNull(game.Find(P0 + "mHandCardRoot/HandCard0/Value/baoFlag"));
            Assert.Null(game.Find(P0 + "mHandCardRoot/HandCard1/Value/baoFlag"));
            Assert.NotNull(game.Find(P2 + "mHandCardRoot/HandCard12"));
            Assert.Null(game.Find(P2 + "mHandCardRoot/HandCard13"));
            Assert.Contains("LpmjRoomInfo/mBaopaiRoot/Value  sprite=Lpmj/font_small/font_0_4", screen);
            Assert.Contains("LpmjRoomInfo/mIsLimit  text=\"封顶\"", screen);
            Assert.Contains("LpmjTable/mLeftCardCount  text=\"81\"", screen);
            Assert.Contains("mTableRoomInfo/mRoundsText  text=\"1/8\"", screen);
            Assert.Contains("LpmjTable/mCountDown/mText  text=\"15\"", screen);
            game.Frames(1.1f);
            Assert.Contains("LpmjTable/mCountDown/mText  text=\"14\"", game.Screen());
        }

        /// <summary>
        /// Bob is banker, so the direction marker starts on view 2. A draw for chair 0 puts card 20
        /// (font_1_4) in the fourteenth slot, lowers the wall count from 81 to 80 and moves the
        /// marker to view 0.
        /// </summary>
        [Fact]
        public void DrawGivesTheTileToTheSeatAndCountsOneCardLess()
        {
            using var game = Table(bank: 1);
            Assert.NotNull(game.Find("LpmjTable/mDirection/2"));
            Send(game, 3, "{\"userChair\":0,\"card\":20}");
            string screen = game.Screen();
            Assert.Contains(P0 + "mHandCardRoot/HandCard13/Value  sprite=Lpmj/font_big/font_1_4", screen);
            Assert.Contains("LpmjTable/mLeftCardCount  text=\"80\"", screen);
            Assert.NotNull(game.Find("LpmjTable/mDirection/0"));
            Assert.Null(game.Find("LpmjTable/mDirection/2"));
        }

        /// <summary>
        /// Alice is banker and holds fourteen tiles. After the magic 5 is sorted first, HandCard3
        /// holds card 3. The first click raises it and the second sends outCard 3. The server's
        /// echo then removes a hand slot and shows the popping tile. Sub 9 lays it among the
        /// discards with the last-discard flag once the 0.6 s animation ends. Sub 10 takes it away
        /// again, as when another seat claims it.
        /// </summary>
        [Fact]
        public void DiscardSendsTheRaisedTileThenShowsItAmongTheDiscardsUntilClaimed()
        {
            using var game = Table(bank: 0);
            game.Cmd("click " + P0 + "mHandCardRoot/HandCard3");
            game.Cmd("click " + P0 + "mHandCardRoot/HandCard3");
            game.UntilSent("{\"cmd\":11,\"subcmd\":2,\"body\":{\"privatedata\":\"{\\\"outCard\\\":3}\"}}");
            Send(game, 2, "{\"userChair\":0,\"outCard\":3}");
            Assert.Null(game.Find(P0 + "mHandCardRoot/HandCard13"));
            Assert.Contains(P0 + "mPopingCard/mValue  sprite=Lpmj/font_big/font_0_3", game.Screen());
            Send(game, 9, "{\"chair\":0,\"card\":3}");
            game.Frames(0.6f);
            Assert.Contains(P0 + "mDiscardRoot/DiscardCard(Clone)/Value  sprite=Lpmj/font_small/font_0_3", game.Screen());
            Assert.NotNull(game.Find(P0 + "mDiscardRoot/DiscardCard(Clone)/Value/lastflag"));
            Send(game, 10, "{\"chair\":0}");
            Assert.DoesNotContain("font_small/font_0_3", game.Screen());
        }

        /// <summary>
        /// Bob is banker, so it is not alice's turn. Double-clicking must send no subcmd 2 frame
        /// and must leave the tile unclicked rather than raised.
        /// </summary>
        [Fact]
        public void NoDiscardIsSentWhenItIsNotThePlayersTurn()
        {
            using var game = Table(bank: 1);
            game.Cmd("click " + P0 + "mHandCardRoot/HandCard3");
            game.Cmd("click " + P0 + "mHandCardRoot/HandCard3");
            game.Frames(0.5f);
            Assert.DoesNotContain(game.Server.Frames, f => f.Contains("\"subcmd\":2"));
            Assert.False((bool)Game.Get(game.Component(P0 + "mHandCardRoot/HandCard3", "LpmjHandCard"), "mIsClicked"));
        }

        /// <summary>
        /// The operateMask bits, as EachOperateButtonSendsItsChoice pairs them, are eat 1, peng 2,
        /// gang 4 and hu 8. Mask 12 therefore enables only gang and hu, and the pass button is
        /// shown regardless. The ting entry for outcard 17 marks HandCard9, where 17 sits after the
        /// 5 and the first eight tiles. A later mask of 0 removes both the operate root and the
        /// marks.
        /// </summary>
        [Fact]
        public void OperateNotifyShowsTheAllowedButtonsAndTingMarks()
        {
            using var game = Table(bank: 0);
            Send(game, 4, "{\"operateMask\":12,\"isOwnTake\":true,\"szSelfGangList\":[33],\"szTingList\":[{\"outcard\":17,\"szCardList\":[20]}]}");
            Assert.True(Interactable(game, "mBtGang") && Interactable(game, "mBtHu"));
            Assert.False(Interactable(game, "mBtEat") || Interactable(game, "mBtPeng"));
            Assert.NotNull(game.Find(P0 + "mOperateRoot/mBtGuo"));
            Assert.NotNull(game.Find(P0 + "mHandCardRoot/HandCard9/Value/ListenerFlag"));
            Assert.Null(game.Find(P0 + "mHandCardRoot/HandCard8/Value/ListenerFlag"));
            Send(game, 4, "{\"operateMask\":0}");
            Assert.Null(game.Find(P0 + "mOperateRoot"));
            Assert.Null(game.Find(P0 + "mHandCardRoot/HandCard9/Value/ListenerFlag"));
        }

        /// <summary>
        /// An operate notice that arrives while the dice still roll is held back. The buttons only
        /// appear after the five seconds in which the hands are dealt.
        /// </summary>
        [Fact]
        public void NotifyDuringTheDiceIsShownOnceTheHandsAreDealt()
        {
            using var game = Table();
            Started(game, "{\"bankUser\":1,\"sliceCount\":[1,1,1,1],\"tail\":108,\"szCardList\":" + Hand13 + "}");
            Send(game, 4, "{\"operateMask\":2,\"operateCard\":33}");
            Assert.Null(game.Find(P0 + "mOperateRoot"));
            game.Frames(5);
            Assert.True(Interactable(game, "mBtPeng"));
        }

        /// <summary>
        /// chiList is read in triples, so [1,2,3,2,3,4,3,4,5] offers three choices. CardGroup1 is
        /// the second choice, whose first tile is 2, and picking it sends [2,3,4]. Two self-gang
        /// cards yield only CardGroup0 and CardGroup1, and CardGroup1 sends gangCard 18. Mask 10
        /// (peng 2 plus hu 8) is resent before each remaining button, because a click closes the
        /// operate root. The pass button sends operate 0.
        /// </summary>
        [Fact]
        public void EachOperateButtonSendsItsChoice()
        {
            using var game = Table(bank: 1);
            Send(game, 4, "{\"operateMask\":1,\"operateCard\":3,\"chiList\":[1,2,3,2,3,4,3,4,5]}");
            game.Cmd("click " + P0 + "mOperateRoot/mBtEat");
            Assert.Contains(P0 + "mOperateLayerRoot/CardGroup1/Card0/Value  sprite=Lpmj/font_big/font_0_2", game.Screen());
            game.Cmd("click " + P0 + "mOperateLayerRoot/CardGroup1/Button");
            game.UntilSent(Op("{\"operate\":1,\"gangCard\":0,\"chiList\":[2,3,4]}"));
            Send(game, 4, "{\"operateMask\":4,\"isOwnTake\":true,\"szSelfGangList\":[33,18]}");
            game.Cmd("click " + P0 + "mOperateRoot/mBtGang");
            Assert.Null(game.Find(P0 + "mOperateLayerRoot/CardGroup2"));
            game.Cmd("click " + P0 + "mOperateLayerRoot/CardGroup1/Button");
            game.UntilSent(Op("{\"operate\":4,\"gangCard\":18,\"chiList\":[]}"));
            // Each pair is a button and the operate value its click must send.
            foreach (var (button, operate) in new[] { ("mBtPeng", 2), ("mBtHu", 8), ("mBtGuo", 0) })
            {
                Send(game, 4, "{\"operateMask\":10}");
                game.Cmd("click " + P0 + "mOperateRoot/" + button);
                game.UntilSent(Op("{\"operate\":" + operate + ",\"gangCard\":0,\"chiList\":[]}"));
            }
        }

        /// <summary>
        /// A peng of 33 by chair 0 builds a three-tile meld, removes the 33s from the hand and
        /// shows the peng action image. It also logs the male-voice peng sound.
        /// </summary>
        [Fact]
        public void OperateResultShowsTheMeldTakesItsCardsAndPlaysActionAndVoice()
        {
            using var game = Table(bank: 1);
            Send(game, 7, "{\"chair\":0,\"operate\":2,\"operateCard\":33,\"leftHandCardCnt\":11}");
            string screen = game.Screen();
            // Counts screen lines in the first meld that end in 33's sprite. There should be
            // three.
            Assert.Equal(3, screen.Split('\n').Count(l => l.StartsWith(P0 + "mCardGroupRoot/CardGroup0/") && l.EndsWith("font_big/font_2_1")));
            Assert.DoesNotContain(P0 + "mHandCardRoot/HandCard12/Value  sprite=Lpmj/font_big/font_2_1", screen);
            Assert.Contains(P0 + "mHandCardRoot/HandCard13/Value  sprite=Lpmj/font_big/font_1_3", screen);
            Assert.Contains(P0 + "mActionImage  sprite=Lpmj/action/peng", screen);
            game.UntilLog("sound: LPMJ_BOY_PENG");
        }

        /// <summary>
        /// Hand arithmetic: 13 tiles, minus 2 for the peng, plus 1 for the drawn 33, minus 1 for
        /// the gang, leaves 11 in mCardList. The gang grows the existing meld to a fourth tile
        /// (Card3) instead of opening CardGroup1.
        /// </summary>
        [Fact]
        public void GangOnAnEarlierPengGrowsThatMeldAndTakesOneCard()
        {
            using var game = Table(bank: 1);
            Send(game, 7, "{\"chair\":0,\"operate\":2,\"operateCard\":33,\"leftHandCardCnt\":11}");
            Send(game, 3, "{\"userChair\":0,\"card\":33}");
            Send(game, 7, "{\"chair\":0,\"operate\":4,\"operateCard\":33,\"leftHandCardCnt\":11}");
            Assert.Contains(P0 + "mCardGroupRoot/CardGroup0/Card3/Value  sprite=Lpmj/font_big/font_2_1", game.Screen());
            Assert.Null(game.Find(P0 + "mCardGroupRoot/CardGroup1"));
            // Reads the player component's mCardList by reflection on the seat object, whose path
            // is P0 without its trailing slash.
            var cards = (System.Collections.IList)Game.Get(game.Component(P0.TrimEnd('/'), "LpmjPlayer"), "mCardList");
            Assert.Equal(11, cards.Count);
        }

        /// <summary>
        /// Bob's concealed gang creates four tile objects whose faces are not on the screen dump. A
        /// later scene restore (sub 8) redraws his meld from cardGroupList with small face-up
        /// sprites. The "chiar" key is spelled as the frames carry it.
        /// </summary>
        [Fact]
        public void ConcealedGangOfAnotherSeatShowsBacks()
        {
            using var game = Table(bank: 1);
            Send(game, 7, "{\"chair\":1,\"operate\":4,\"operateCard\":17,\"isAnGang\":true,\"leftHandCardCnt\":10}");
            Assert.NotNull(game.Find(P2 + "mCardGroupRoot/CardGroup0/Card3"));
            Assert.DoesNotContain(P2 + "mCardGroupRoot", game.Screen());
            Send(game, 8, "{\"isInGame\":true,\"statusPlay\":{\"bankUser\":1,\"curUser\":1,\"magicIndex\":4,\"leftcardcnt\":50,\"playerInfoList\":[{\"chiar\":0,\"handCardCount\":13,\"handCardList\":"
                + Hand13 + "},{\"chiar\":1,\"handCardCount\":11,\"cardGroupList\":[{\"groupType\":2,\"cardList\":[18,18,18]}]}]}}");
            Assert.Contains(P2 + "mCardGroupRoot/CardGroup0/Card0/Value  sprite=Lpmj/font_small/font_1_2", game.Screen());
        }

        /// <summary>
        /// A room update whose member list lacks alice must neither raise a NullReferenceException
        /// nor offer the play button.
        /// </summary>
        [Fact]
        public void ARoomUpdateWithoutTheLocalPlayerOffersNoPlay()
        {
            using var game = Table();
            game.Push("{\"cmd\":9,\"body\":{\"result\":true,\"roominfo\":{\"roomid\":\"123456\",\"gameid\":\"2\",\"privaterule\":\"{}\",\"memberlist\":[{\"id\":\"1002\",\"name\":\"bob\",\"chair\":1}]}}}");
            Assert.DoesNotContain(game.Logs, l => l.StartsWith("NullReferenceException"));
            Assert.Null(game.Find("UITableRule/mPlayButton"));
        }

        /// <summary>
        /// Round result frame. FIN is replaced with finishGameCnt, and when it equals totalGameCnt
        /// (8) the round is the last one. Chair 0 wins with 12 (huScore 10 plus baoScore 2) and
        /// chair 1 loses 12.
        /// </summary>
        private const string Conclude = "{\"totalGameCnt\":8,\"finishGameCnt\":FIN,\"huCard\":5,\"huProvide\":1,\"resultList\":["
            + "{\"chair\":0,\"huType\":2,\"huKindMask\":65,\"huScore\":10,\"baoScore\":2,\"resultScore\":12,\"cardGroupList\":[{\"groupType\":2,\"cardList\":[9,9,9]}],\"handCardList\":[1,2,3]},"
            + "{\"chair\":1,\"huType\":0,\"resultScore\":-12,\"handCardList\":[20,21]}]}";

        /// <summary>
        /// FIN 1 is not the last round. The hu effect shows for under two seconds before the scores
        /// and result panel appear. Bob's ready, arriving while the panel is up, must survive the
        /// continue click. That click sends the cmd 13 ready and closes the panel.
        /// </summary>
        [Fact]
        public void RoundResultShowsHuEffectScoresAndPanelThenContinueSendsReady()
        {
            using var game = Table(bank: 1);
            Send(game, 5, Conclude.Replace("FIN", "1"));
            Assert.Contains(P0 + "mHuEffect  sprite=Lpmj/hu/hu_6", game.Screen());
            game.Frames(2);
            string screen = game.Screen();
            Assert.DoesNotContain("mHuEffect", screen);
            Assert.Contains(P0 + "mScore  text=\"12\"", screen);
            Assert.Contains(P2 + "mScore  text=\"-12\"", screen);
            const string row = "LpmjTable/mGameResult/mGameConcludeList/";
            Assert.Contains(row + "0/mHuKind  sprite=Lpmj/result/jiepao", screen);
            Assert.Contains(row + "0/mHuType  text=\"清一色\"", screen);
            Assert.Contains(row + "0/mGroupCardRoot/CardGroup0/Card0/Value  sprite=Lpmj/font_big/font_0_9", screen);
            // HandCard3 shows card 1 even though handCardList is [1,2,3], so the hand's slots are
            // not numbered from zero.
            Assert.Contains(row + "0/mHandCardRoot/HandCard3/Value  sprite=Lpmj/font_big/font_0_1", screen);
            Assert.Contains(row + "1/mHuKind  sprite=Lpmj/result/dianpao", screen);
            Assert.Contains(row + "1/mTotalScore  text=\"-12\"", screen);
            game.Push("{\"cmd\":13,\"body\":{\"result\":true,\"userid\":\"1002\"}}");
            game.Until(() => game.Find(P2 + "mReadyFlag") != null, "bob ready");
            game.Cmd("click LpmjTable/mGameResult/mContinueBtn");
            game.UntilSent("{\"cmd\":13}");
            Assert.Null(game.Find("LpmjTable/mGameResult"));
            Assert.NotNull(game.Find(P2 + "mReadyFlag"));
        }

        /// <summary>
        /// FIN 8 equals totalGameCnt, so continue opens the sub-6 record screen. No ready (cmd 13)
        /// is sent. The flags follow isBigWin and isBigPao. Share logs ShareScreenPic and back
        /// returns to the Lobby scene.
        /// </summary>
        [Fact]
        public void FinalRecordShowsAfterTheLastRoundSharesAndGoesBack()
        {
            using var game = Table(bank: 1);
            Send(game, 5, Conclude.Replace("FIN", "8"));
            Send(game, 6, "{\"szRecordList\":[{\"chair\":0,\"zimoCnt\":2,\"totalScore\":40,\"isBigWin\":true},{\"chair\":1,\"dianpaoCnt\":3,\"totalScore\":-40,\"isBigPao\":true}]}");
            game.Frames(2);
            game.Cmd("click LpmjTable/mGameResult/mContinueBtn");
            game.Frames(0.1f);
            string screen = game.Screen();
            const string rec = "LpmjTable/mGameRecordRoot/mRecordList/";
            Assert.Contains(rec + "0/mScoreText  text=\"40\"", screen);
            Assert.Contains(rec + "0/mFlagImage  sprite=Lpmj/record/bigwin", screen);
            Assert.Contains(rec + "1/mDianpaoText  text=\"3\"", screen);
            Assert.Contains(rec + "1/mFlagImage  sprite=Lpmj/record/bigpao", screen);
            Assert.DoesNotContain(game.Server.Frames, f => f.Contains("\"cmd\":13"));
            game.Cmd("click LpmjTable/mGameRecordRoot/mShareBt");
            game.UntilLog("ShareScreenPic");
            game.Cmd("click LpmjTable/mGameRecordRoot/mBackBt");
            game.UntilScreen("scene: Lobby");
        }

        /// <summary>
        /// Scene restore (sub 8) must handle an empty free-state body without a
        /// NullReferenceException. With statusFree it only sets scores and deals no hand. With
        /// statusPlay it rebuilds the whole table: scores, hand, melds, discards with the
        /// last-discard flag on lastDiscardUser, bob's popping card, eleven hidden slots, wall
        /// count, the magic tile and the pending peng offer.
        /// </summary>
        [Fact]
        public void SceneRestoreSetsScoresWhenFreeAndTheWholeTableInPlay()
        {
            using var game = Table();
            Send(game, 8, "{\"isInGame\":false}");
            Assert.DoesNotContain(game.Logs, l => l.StartsWith("NullReferenceException"));
            Send(game, 8, "{\"isInGame\":false,\"statusFree\":{\"scoreList\":[{\"chair\":0,\"score\":30},{\"chair\":1,\"score\":-30}]}}");
            Assert.Contains(P2 + "mScore  text=\"-30\"", game.Screen());
            Assert.Null(game.Find(P0 + "mHandCardRoot"));
            Send(game, 8, "{\"isInGame\":true,\"statusPlay\":{\"bankUser\":1,\"curUser\":1,\"magicIndex\":4,\"popCard\":17,\"lastDiscardUser\":0,\"leftcardcnt\":50,"
                + "\"playerInfoList\":[{\"chiar\":0,\"score\":5,\"handCardCount\":10,\"handCardList\":[1,2,3,4,6,7,8,9,33,33],\"cardGroupList\":[{\"groupType\":2,\"cardList\":[18,18,18]}],\"discardList\":[19]},"
                + "{\"chiar\":1,\"score\":-5,\"handCardCount\":11,\"discardList\":[20]}],\"operateInfo\":{\"operateMask\":2,\"operateCard\":17}}}");
            string screen = game.Screen();
            Assert.Contains(P0 + "mScore  text=\"5\"", screen);
            Assert.Contains(P0 + "mHandCardRoot/HandCard3/Value  sprite=Lpmj/font_big/font_0_1", screen);
            Assert.Contains(P0 + "mCardGroupRoot/CardGroup0/Card2/Value  sprite=Lpmj/font_big/font_1_2", screen);
            Assert.Contains(P0 + "mDiscardRoot/DiscardCard(Clone)/Value  sprite=Lpmj/font_small/font_1_3", screen);
            Assert.NotNull(game.Find(P0 + "mDiscardRoot/DiscardCard(Clone)/Value/lastflag"));
            Assert.Contains(P2 + "mPopingCard/mValue  sprite=Lpmj/font_big/font_1_1", screen);
            Assert.NotNull(game.Find(P2 + "mHandCardRoot/HandCard10"));
            Assert.Contains("LpmjTable/mLeftCardCount  text=\"50\"", screen);
            Assert.Contains("mBaopaiRoot/Value  sprite=Lpmj/font_small/font_0_4", screen);
            Assert.True(Interactable(game, "mBtPeng"));
        }

        /// <summary>
        /// Quick phrase (type 2) over bob's seat. Re-sending it at 1.5 s restarts the timer, so it
        /// is still up 1.2 s after the second message and gone 2.7 s after it. An emoji (type 3)
        /// from alice shows over her own seat.
        /// </summary>
        [Fact]
        public void ChatShowsOverTheSpeakersSeatForAWhile()
        {
            using var game = Table();
            const string bob = "{\"cmd\":18,\"body\":{\"playerId\":\"1002\",\"content\":{\"type\":2,\"tent\":\"5\"}}}";
            game.Push(bob);
            game.UntilScreen(P2 + "mChatCommonObj/Text  text=\"不要走，决战到天亮\"");
            Assert.Null(game.Find(P0 + "mChatCommonObj"));
            game.Frames(1.5f);
            game.Push(bob);
            game.Frames(1.2f);
            Assert.Contains(P2 + "mChatCommonObj", game.Screen());
            game.Frames(1.5f);
            Assert.DoesNotContain("mChatCommonObj", game.Screen());
            game.Push("{\"cmd\":18,\"body\":{\"playerId\":\"1001\",\"content\":{\"type\":3,\"tent\":\"3\"}}}");
            game.UntilScreen(P0 + "mEmotionObj/Image  sprite=Emoj/emoj_01");
        }
    }
}
