/*
 * Plays the thirteen-card poker table client through server frames and checks its screen dump,
 * sent frames and logs. Server wraps each game body in an inner cmd/body message and serializes
 * that as the privatedata string. Unless the sub id is 7, it blocks until the client raises event
 * 106. Push subscribes to an event before sending, so the reply cannot be missed. Sent waits for a
 * client frame whose escaped sub message contains every given part. Shows returns one path's
 * rendered attributes, or null when the path is not drawn.
 */
using System;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace GameClient.Tests
{
    /// <summary>
    /// Alice sits at chair 0, seat Me, and bob at chair 1, seat Bob. After a deal, HandCard0 shows
    /// 1_black and HandCard12 shows 2_black.
    /// </summary>
    public class Poker13Tests
    {
        private const string Me = "Poker13CardTable/mPoker13CardPlayerArray/0/", Bob = "Poker13CardTable/mPoker13CardPlayerArray/1/";
        private const string Hand = "[414,313,212,111,410,309,208,107,406,305,204,103,402]";
        /// <summary>
        /// Filter list with one type-2 entry holding two card pairs, the first two and the next two
        /// cards of Hand. Type 2 lights tip button 0 and leaves tip button 1 grey.
        /// </summary>
        private const string Pairs = "[{\"type\":2,\"cardList\":[{\"list\":[414,313]},{\"list\":[212,111]}]}]";

        /// <summary>
        /// Enters gameid 1. privaterule carries the create-room rules, such as the show-hand or
        /// horse-card options.
        /// </summary>
        private static Game Table(string privaterule = "")
        {
            var game = new Game();
            game.EnterRoom("1", privaterule);
            return game;
        }

        // The server sends FRAME; frames run until the client has raised the event EVENT it brings.
        private static void Push(Game game, string frame, int eventId)
        {
            // Subscribing before the send means an event raised while the frame is handled is
            // still counted.
            var seen = game.Subscribe(eventId);
            game.Server.Send(frame);
            game.Until(() => seen.Count > 0, "event " + eventId + " of " + frame);
        }

        // A game frame from the server: sub id SUB, the sub message's body BODY (game over raises no event).
        private static void Server(Game game, int sub, string body)
        {
            // JsonSerializer.Serialize turns the inner message into a quoted, escaped JSON string,
            // which becomes the privatedata value.
            string frame = "{\"cmd\":11,\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize("{\"cmd\":" + sub + ",\"body\":" + body + "}") + "}}";
            // Sub 7, the game-over totals, raises no 106 event, so it is sent without waiting. A
            // test must then let frames run before relying on it.
            if (sub == 7) game.Server.Send(frame); else Push(game, frame, 106);
        }

        // The client's game frame of sub id SUB whose sub message contains every part.
        private static string Sent(Game game, int sub, params string[] parts) =>
            game.UntilSent(parts.Select(p => p.Replace("\"", "\\\"")).Prepend("\"subcmd\":" + sub).ToArray());

        /// <summary>
        /// Deal (sub 1) gives alice the thirteen cards of Hand and the two-pair filter list.
        /// </summary>
        private static void Deal(Game game) =>
            Server(game, 1, "{\"result\":true,\"chairId\":0,\"id\":\"1001\",\"cardData\":" + Hand + ",\"filterCardList\":" + Pairs + "}");

        /// <summary>
        /// The two spaces after the path keep a prefix from matching longer paths. For example,
        /// ".../mPokerCardButton/1" never matches the line for ".../mPokerCardButton/12".
        /// </summary>
        private static string Shows(Game game, string path) =>
            game.Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + "  "))?.Substring(path.Length + 2);

        /// <summary>
        /// Calls the card item's IsSetlected method by reflection on the hand button with that
        /// index.
        /// </summary>
        private static bool Selected(Game game, int button) =>
            (bool)game.TypeOf("Poker13CardItem").GetMethod("IsSetlected").Invoke(game.Component(Me + "mCards/mPokerCardButton/" + button, "Poker13CardItem"), null);

        /// <summary>
        /// Server acknowledgement for row DAO (sub 5): no dao-shui and an empty filter list.
        /// </summary>
        private static void Check(Game game, int dao) =>
            Server(game, 5, "{\"bIsDaoShui\":false,\"curDao\":" + dao + ",\"filterCardList\":[]}");

        /// <summary>
        /// Only chairs 0 and 1 are seated, so seat 2 shows no arranging mark while bob's does.
        /// </summary>
        [Fact]
        public void DealShowsTheHandTheAllowedTipsAndTheOthersArranging()
        {
            using var game = Table();
            Deal(game);
            Assert.Equal("sprite=Poker13Card/1_black", Shows(game, Me + "mCards/mPokerCardButton/0"));
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mCards/mPokerCardButton/12"));
            Assert.Equal("sprite=Poker13Card/Tip/duizi", Shows(game, Me + "mCards/mRuleCardButton/0/mButtonIcon"));
            Assert.Equal("sprite=Poker13Card/Tip/liangdui_grey", Shows(game, Me + "mCards/mRuleCardButton/1/mButtonGreyIcon"));
            Assert.Equal("sprite=Poker13Card/peipaizhong", Shows(game, Bob + "mPeiPaiZhongObj"));
            Assert.Null(Shows(game, "Poker13CardTable/mPoker13CardPlayerArray/2/mPeiPaiZhongObj"));
        }

        /// <summary>
        /// The suit sort puts 10_black second and 13_red fifth. The size sort then moves 13_red to
        /// second place.
        /// </summary>
        [Fact]
        public void SortButtonsOrderBySuitAndBySize()
        {
            using var game = Table();
            Deal(game);
            game.Cmd("click " + Me + "mCards/mHuaSeButton");
            Assert.Equal("sprite=Poker13Card/10_black", Shows(game, Me + "mCards/mPokerCardButton/1"));
            Assert.Equal("sprite=Poker13Card/13_red", Shows(game, Me + "mCards/mPokerCardButton/4"));
            game.Cmd("click " + Me + "mCards/mDaXiaoButton");
            Assert.Equal("sprite=Poker13Card/13_red", Shows(game, Me + "mCards/mPokerCardButton/1"));
        }

        /// <summary>
        /// A second click on a card deselects it. Tip 0 walks its two pairs in turn (buttons 0–1,
        /// then 2–3) and wraps. Clicking the greyed tip 1 afterwards still leaves two cards
        /// selected.
        /// </summary>
        [Fact]
        public void ClicksSelectCardsAndATipCyclesThroughItsSuggestions()
        {
            using var game = Table();
            Deal(game);
            game.Cmd("click " + Me + "mCards/mPokerCardButton/5");
            Assert.True(Selected(game, 5));
            game.Cmd("click " + Me + "mCards/mPokerCardButton/5");
            Assert.False(Selected(game, 5));
            foreach (int first in new[] { 0, 2, 0, 2 })
            {
                game.Cmd("click " + Me + "mCards/mRuleCardButton/0");
                // Each tip click must leave exactly one pair selected, starting at FIRST.
                Assert.Equal(new[] { first, first + 1 }, Enumerable.Range(0, 13).Where(i => Selected(game, i)));
            }
            game.Cmd("click " + Me + "mCards/mRuleCardButton/1");
            Assert.Equal(2, Enumerable.Range(0, 13).Count(i => Selected(game, i)));
        }

        /// <summary>
        /// Three cards sent to row 0 report curDao 1. Once confirmed, the head row shows them and
        /// the hand shrinks to ten buttons. Clicking row 0 again returns the row, sending an empty
        /// firstList with curDao 4. After head and middle are placed, the client sends the
        /// remaining five cards as lastList (curDao 3) without any click.
        /// </summary>
        [Fact]
        public void RowsTakeTheCheckedCardsTheLastRowFillsItselfAndARowComesBack()
        {
            using var game = Table();
            Deal(game);
            foreach (int i in new[] { 0, 1, 2 }) game.Cmd("click " + Me + "mCards/mPokerCardButton/" + i);
            game.Cmd("click " + Me + "mCards/mPokerCardOutPutButton/0");
            Sent(game, 5, "\"firstList\":[414,313,212]", "\"curDao\":1");
            Check(game, 1);
            Assert.Equal("sprite=Poker13Card/12_blossom", Shows(game, Me + "mCards/mHeadImage/2"));
            Assert.Null(Shows(game, Me + "mCards/mPokerCardButton/10"));
            game.Cmd("click " + Me + "mCards/mPokerCardOutPutButton/0");
            Sent(game, 5, "\"firstList\":[]", "\"curDao\":4");
            Check(game, 4);
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mCards/mPokerCardButton/12"));
            foreach (int i in new[] { 0, 1, 2 }) game.Cmd("click " + Me + "mCards/mPokerCardButton/" + i);
            game.Cmd("click " + Me + "mCards/mPokerCardOutPutButton/0");
            Check(game, 1);
            foreach (int i in new[] { 0, 1, 2, 3, 4 }) game.Cmd("click " + Me + "mCards/mPokerCardButton/" + i);
            game.Cmd("click " + Me + "mCards/mPokerCardOutPutButton/1");
            // With the head row placed, buttons 0–4 now hold the next five cards of Hand in order.
            Sent(game, 5, "\"firstList\":[414,313,212],\"middleList\":[111,410,309,208,107]", "\"curDao\":2");
            Check(game, 2);
            Sent(game, 5, "\"lastList\":[406,305,204,103,402]", "\"curDao\":3");
            Check(game, 3);
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mFinishCards/mFinishEndImage/4"));
        }

        /// <summary>
        /// One card offered to the five-card middle row brings up a tip that is gone after 2.5 s. A
        /// dao-shui reply clears the selection and gives the whole hand back, so the thirteenth
        /// button returns.
        /// </summary>
        [Fact]
        public void AWrongCountShowsTheRowSizeTipAndDaoShuiItsWarning()
        {
            using var game = Table();
            Deal(game);
            game.Cmd("click " + Me + "mCards/mPokerCardButton/0");
            game.Cmd("click " + Me + "mCards/mPokerCardOutPutButton/1");
            Assert.Contains("中道只能上五张牌", Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
            game.Frames(2.5f);
            Assert.Null(Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
            Server(game, 5, "{\"bIsDaoShui\":true,\"curDao\":1,\"filterCardList\":" + Pairs + "}");
            Assert.Contains("倒水啦", Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
            Assert.False(Selected(game, 0));
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mCards/mPokerCardButton/12"));
        }
        /// <summary>
        /// One-key arrange: the click sends sub 4 and the server answers with all three rows, the
        /// cards of Hand in order.
        /// </summary>
        private static void OneKey(Game game)
        {
            game.Cmd("click " + Me + "mCards/mOneKeyButton");
            Sent(game, 4, "\"cmd\":4");
            Server(game, 4, "{\"firstList\":[414,313,212],\"middleList\":[111,410,309,208,107],\"lastList\":[406,305,204,103,402]}");
        }

        /// <summary>
        /// One seat's compare entry. Each row scores SCORE, the total is 6 × SCORE, SHOT lists the
        /// chairs shot and SWEEP sets hongbolang. For example, Compare(1, -2, "[]") totals -12, the
        /// score bob's result row later shows.
        /// </summary>
        private static string Compare(int chair, int score, string shot, bool sweep = false) =>
            "{\"chairId\":" + chair + ",\"resList\":[{\"cardList\":[414,313,212],\"iScore\":" + score + ",\"cardType\":1},{\"cardList\":[111,410,309,208,107],\"iScore\":" + score
            + ",\"cardType\":5},{\"cardList\":[406,305,204,103,402],\"iScore\":" + score + ",\"cardType\":6}],\"iTotalScore\":" + 6 * score + ",\"daqiangList\":" + shot + ",\"hongbolang\":" + (sweep ? "true" : "false") + "}";

        /// <summary>
        /// The one-key rows replace the hand, so button 0 disappears. Cancel sends sub 9. The
        /// server's new filter list, with type 3, restores the hand and swaps the tips: tip 1
        /// lights and tip 0 greys.
        /// </summary>
        [Fact]
        public void OneKeyShowsTheAnswersThreeRowsAndCancelRestoresTheHandWithItsTips()
        {
            using var game = Table();
            Deal(game);
            OneKey(game);
            Assert.Equal("sprite=Poker13Card/12_blossom", Shows(game, Me + "mFinishCards/mFinishHeadImage/2"));
            Assert.Equal("sprite=Poker13Card/7_square", Shows(game, Me + "mFinishCards/mFinishMidImage/4"));
            Assert.Null(Shows(game, Me + "mCards/mPokerCardButton/0"));
            game.Cmd("click " + Me + "mFinishCards/mFinishCancelButton");
            Sent(game, 9, "\"cmd\":9");
            Server(game, 9, "{\"filterCardList\":[{\"type\":3,\"cardList\":[{\"list\":[414,313,212,111]}]}]}");
            Assert.Equal("sprite=Poker13Card/1_black", Shows(game, Me + "mCards/mPokerCardButton/0"));
            Assert.Equal("sprite=Poker13Card/Tip/liangdui", Shows(game, Me + "mCards/mRuleCardButton/1/mButtonIcon"));
            Assert.Equal("sprite=Poker13Card/Tip/duizi_grey", Shows(game, Me + "mCards/mRuleCardButton/0/mButtonGreyIcon"));
        }

        /// <summary>
        /// Needs the bIsMingPai rule. The show-hand button sends the rows with showType 2 and the
        /// OK button sends showType 1. A showType 1 reply marks that chair finished: bob gets a
        /// finish mark, and alice's own reply shows her rows. showType 4 reveals the rows listed in
        /// MinPaiList. The no-change button sends showType 3. A failed reply brings up the dao-shui
        /// warning.
        /// </summary>
        [Fact]
        public void ShowButtonsSendTheirTypesAndTheAnswerShowsEachSeat()
        {
            using var game = Table("{\"bIsMingPai\":true}");
            Deal(game);
            OneKey(game);
            game.Cmd("click " + Me + "mFinishCards/mFinishMingPaiButton");
            Sent(game, 2, "\"firstList\":[414,313,212]", "\"showType\":2");
            Assert.Equal("sprite=Poker13Card/mingpai", Shows(game, Me + "mMingPaiImageMaster"));
            game.Cmd("click " + Me + "mFinishCards/mFinishOkButton");
            Sent(game, 2, "\"lastList\":[406,305,204,103,402]", "\"showType\":1");
            Server(game, 2, "{\"iCharId\":1,\"result\":true,\"showType\":1}");
            Assert.Equal("sprite=Poker13Card/finish", Shows(game, Bob + "mFinsihObj"));
            Server(game, 2, "{\"iCharId\":0,\"result\":true,\"showType\":1}");
            Assert.Equal("sprite=Poker13Card/7_square", Shows(game, Me + "mShowCards/mCompareMidImage/4"));
            Server(game, 2, "{\"iCharId\":0,\"result\":true,\"showType\":4,\"MinPaiList\":[{\"chairId\":1,\"firstList\":[114,113,112],\"middleList\":[211,210,209,208,207],\"lastList\":[306,305,304,303,302]}]}");
            Assert.Equal("sprite=Poker13Card/12_square", Shows(game, Bob + "mMingPaiObj/mMHeadImage/2"));
            game.Cmd("click " + Me + "mShowCards/mNoChangeButton");
            Sent(game, 2, "\"showType\":3");
            Server(game, 2, "{\"iCharId\":0,\"result\":false,\"showType\":1}");
            Assert.Contains("倒水啦", Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
        }

        /// <summary>
        /// Alice scores +2 per row and shoots bob. Row types and numbers appear first, at 1 s for
        /// row 0. Row 2's type is up by 2.6 s, with still no result panel. The shoot effects log by
        /// 4.1 s and the result panel with bob's -12 shows by 4.6 s. Exit sends the cmd 13 ready
        /// and closes the panel.
        /// </summary>
        [Fact]
        public void CompareShowsRowsScoresAndTheShotThenTheResultWhoseExitReadiesAgain()
        {
            using var game = Table();
            Deal(game);
            Server(game, 3, "{\"compareSeq\":[" + Compare(0, 2, "[1]") + "," + Compare(1, -2, "[]") + "]}");
            game.Frames(1);
            Assert.Equal("sprite=Poker13Card/12_blossom", Shows(game, Bob + "mCompareCardObj/mSHeadImage/2"));
            Assert.Equal("sprite=Poker13Card/add_2", Shows(game, Me + "mAddNumber/0/mNumberArray/0"));
            Assert.Equal("sprite=Poker13Card/cut_2", Shows(game, Bob + "mCutNumber/0/mNumberArray/0"));
            Assert.Equal("sprite=Poker13Card/Type/wulong2", Shows(game, Me + "mTypeImage/0/Type"));
            game.Frames(1.6f);
            Assert.Equal("sprite=Poker13Card/Type/tonghua2", Shows(game, Me + "mTypeImage/2/Type"));
            Assert.Null(Shows(game, "Poker13CardTable/mPoker13CardResult/mWinObj"));
            game.Frames(1.5f);
            Assert.Contains(game.Logs, l => l.Contains("DoShootEffect : alice"));
            Assert.Contains(game.Logs, l => l.Contains("DoBeShootEffect : bob"));
            game.Frames(0.5f);
            Assert.Equal("sprite=Poker13Card/win", Shows(game, "Poker13CardTable/mPoker13CardResult/mWinObj"));
            Assert.Equal("text=\"bob\"", Shows(game, "Poker13CardTable/mPoker13CardResult/mPoker13CardResultItemArray/1/mNameText"));
            Assert.Equal("text=\"-12\"", Shows(game, "Poker13CardTable/mPoker13CardResult/mPoker13CardResultItemArray/1/mScoreText"));
            game.Cmd("click Poker13CardTable/mPoker13CardResult/mExitButton");
            game.UntilSent("\"cmd\":13");
            Assert.Null(Shows(game, "Poker13CardTable/mPoker13CardResult/mWinObj"));
        }

        /// <summary>
        /// The game-over totals arrive before the compare, with hongbolang set for alice. Exiting
        /// the result then opens the final totals panel. Its win text colours counts and its total
        /// text includes the -20. Share logs ShareScreenPic and back returns to the Lobby scene.
        /// </summary>
        [Fact]
        public void AfterGameOverTheResultExitShowsTheTotalsBackGoesToTheLobbyAndShareShares()
        {
            using var game = Table();
            Server(game, 7, "{\"playerGameResList\":[{\"chairId\":0,\"winCount\":3,\"loseCount\":1,\"totalScore\":20},{\"chairId\":1,\"winCount\":1,\"loseCount\":3,\"totalScore\":-20}]}");
            Server(game, 3, "{\"compareSeq\":[" + Compare(0, 1, "[]", true) + "," + Compare(1, -1, "[]") + "]}");
            game.Frames(4.2f);
            Assert.Contains(game.Logs, l => l.Contains("DoHongBoLangEffect : alice"));
            Assert.Contains(game.Logs, l => l.Contains("DoBeHongBoLangEffect : bob"));
            game.Cmd("click Poker13CardTable/mPoker13CardResult/mExitButton");
            Assert.Null(Shows(game, "Poker13CardTable/mPoker13CardResult/mWinObj"));
            Assert.Equal("text=\"alice\"", Shows(game, "Poker13CardTable/mPoker13CardResultFinish/mResultFinishItemArray/0/mNameText"));
            Assert.Contains(">-20<", Shows(game, "Poker13CardTable/mPoker13CardResultFinish/mResultFinishItemArray/1/mTotalText"));
            Assert.Contains(">3</color><color=", Shows(game, "Poker13CardTable/mPoker13CardResultFinish/mResultFinishItemArray/0/mWinText"));
            game.Cmd("click Poker13CardTable/mPoker13CardResultFinish/mShareButton");
            game.UntilLog("ShareScreenPic");
            game.Cmd("click Poker13CardTable/mPoker13CardResultFinish/mBackButton");
            game.UntilScreen("scene: Lobby");
        }

        /// <summary>
        /// Scene info (sub 8, "memeberList" as spelled) sets seat scores and the round counter. A
        /// cmd 9 room update (event 107) with members out of chair order seats each by its chair
        /// field. Carol's icon URL must start a head-icon load without a coroutine error. Ready
        /// marks follow bReady and the cmd 13 ready notice (event 102), and neither card backs nor
        /// head info are drawn.
        /// </summary>
        [Fact]
        public void SceneInfoScoresRoomUpdatesAndReadyMarksFollowTheMemberList()
        {
            using var game = Table();
            Server(game, 8, "{\"iCurTurn\":2,\"memeberList\":[{\"iCharId\":0,\"iScore\":5},{\"iCharId\":1,\"iScore\":-5}]}");
            Assert.Equal("text=\"道数: -5\"", Shows(game, Bob + "mPoker13CardPlayerHead/mPlayerScoreText"));
            Assert.Equal("text=\"2/8\"", Shows(game, "UITableRule/mTableRoomInfo/mRoundsText"));
            Push(game, "{\"cmd\":9,\"body\":{\"result\":true,\"roominfo\":{\"roomid\":\"123456\",\"ownerid\":\"1001\",\"gameid\":\"1\",\"playercount\":4,\"gamecount\":8,\"memberlist\":["
                + "{\"id\":\"1001\",\"name\":\"alice\",\"chair\":0},{\"id\":\"1003\",\"name\":\"carol\",\"chair\":2,\"bReady\":true,\"icon\":\"http://127.0.0.1:1/carol.png\"},{\"id\":\"1002\",\"name\":\"bob\",\"chair\":1}]}}}", 107);
            Assert.Equal("text=\"carol\"", Shows(game, "Poker13CardTable/mPoker13CardPlayerArray/2/mPoker13CardPlayerHead/mPlayerNameText"));
            Assert.Equal("text=\"bob\"", Shows(game, Bob + "mPoker13CardPlayerHead/mPlayerNameText"));
            game.UntilLog("SetHeadICon : ");
            Assert.DoesNotContain(game.Logs, l => l.StartsWith("Coroutine couldn't be started"));
            Assert.Equal("sprite=Poker13Card/ready", Shows(game, "Poker13CardTable/mPoker13CardPlayerArray/2/mIsReadyObj"));
            Push(game, "{\"cmd\":13,\"body\":{\"result\":true,\"userid\":\"1002\"}}", 102);
            Assert.Equal("sprite=Poker13Card/ready", Shows(game, Bob + "mIsReadyObj"));
            Assert.Null(Shows(game, Me + "mIsReadyObj"));
            Assert.DoesNotContain("card_back", game.Screen());
            Assert.DoesNotContain("mHeadInfo", game.Screen());
        }

        [Fact]
        public void AHorseAceFromTheCreateRuleIsShownAndGreyedInTheHand()
        {
            using var game = new Game();
            // Asks PokerCardConfig for the server id of the black ace, so the rule carries the
            // same number the client uses.
            int ace = (int)game.TypeOf("PokerCardConfig").GetMethod("GetPokerServerData")
                .Invoke(null, new[] { Enum.Parse(game.TypeOf("enPokerCard"), "BLACK"), Enum.Parse(game.TypeOf("enPokerCard_Num"), "CARD_A") });
            game.EnterRoom("1", "{\"bHasHorse\":true,\"horseCardId\":" + ace + "}");
            Assert.Contains("sprite=Poker13Card/1_black", game.Screen().Split('\n').Single(l => l.Contains("Poker13CardRoomInfo/mMaPaiImage")));
            Deal(game);
            // Red channel of a hand card's image tint. The horse card in button 0 is dimmed to
            // 125/255, while button 1 keeps full red.
            Func<int, float> red = i => ((dynamic)game.Component(Me + "mCards/mPokerCardButton/" + i, "UnityEngine.UI.Image")).color.r;
            Assert.Equal(125f / 255f, red(0), 3);
            Assert.Equal(1f, red(1));
        }

        /// <summary>
        /// Event 124 marks a chat message. A phrase appears only over bob's head and is gone after
        /// 2.6 s, and an emoji shows over alice's own head.
        /// </summary>
        [Fact]
        public void AChatPhraseOrEmojiShowsOverTheSendersHeadForTwoAndAHalfSeconds()
        {
            using var game = Table();
            Push(game, "{\"cmd\":18,\"body\":{\"playerId\":\"1002\",\"content\":{\"type\":2,\"tent\":\"1\"}}}", 124);
            Assert.Equal("text=\"快点吧，等到花儿都谢了\"", Shows(game, Bob + "mPoker13CardPlayerHead/mCommonInfo/Text"));
            Assert.Null(Shows(game, Me + "mPoker13CardPlayerHead/mCommonInfo/Text"));
            game.Frames(2.6f);
            Assert.Null(Shows(game, Bob + "mPoker13CardPlayerHead/mCommonInfo/Text"));
            Push(game, "{\"cmd\":18,\"body\":{\"playerId\":\"1001\",\"content\":{\"type\":3,\"tent\":\"2\"}}}", 124);
            Assert.Equal("sprite=Emoj/emoj_02", Shows(game, Me + "mPoker13CardPlayerHead/mEmojInfo/Image"));
        }
    }
}
