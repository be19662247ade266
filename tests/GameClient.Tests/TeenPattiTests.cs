/*
 * Plays a game 3 table by pushing each server step as command 11 with a sub-command, then checks
 * the text dump, sent frames and timing. The helpers build on each other: Enter joins the room,
 * Start sends the boot, MyTurn hands the turn to chair 0 (the local seat), and Sub wraps any sub
 * message. Frames calls give animations time, so several tests check the screen both before and
 * after a wait. The cases cover boot and deal, see, chaal and stake changes, pack, side show, show
 * and conclusion, turn countdown, the toolbar slide, the last-round result and scene restore.
 */
using System.Text.Json;
using Xunit;

namespace GameClient.Tests
{
    public class TeenPattiTests
    {
        /// <summary>
        /// Me and Bob are the seat paths of chairs 0 and 1 under mPlayerArray, and Bar is the local
        /// seat's toolbar.
        /// </summary>
        private const string Me = "TeenPattiTable/mPlayerArray/0/", Bob = "TeenPattiTable/mPlayerArray/1/", Bar = Me + "mToolBar/";
        /// <summary>
        /// These are text prefixes as Screen prints them; checking a prefix alone tells whether the
        /// pot or tip text is shown at all.
        /// </summary>
        private const string Pot = "mTableScore/mTableScoreText  text=", Tips = "mTeenPattiTips/mTipsText  text=";
        /// <summary>
        /// Adds a third member for the side-show tests. With the default list there is no seat 2,
        /// as the result test checks.
        /// </summary>
        private const string Three = "{\"id\":\"1001\",\"name\":\"alice\",\"chair\":0},{\"id\":\"1002\",\"name\":\"bob\",\"chair\":1},"
            + "{\"id\":\"1003\",\"name\":\"carol\",\"chair\":2}";

        // A game frame from the server: the sub message (written with ' for ") as escaped privatedata.
        private static void Sub(Game game, int sub, string body)
        {
            // Serializing a string yields a quoted JSON string literal, so privatedata arrives as
            // a JSON string rather than a nested object.
            game.Push("{\"cmd\":11,\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize(body.Replace('\'', '"')) + "}}");
        }

        /// <summary>
        /// Returns a live game that the caller must dispose. members is passed on unchanged, null
        /// included, with an empty private rule.
        /// </summary>
        private static Game Enter(string members = null)
        {
            var game = new Game();
            game.EnterRoom("3", "", members);
            return game;
        }

        // The boot (bob banker) and the time its chips and deal take.
        private static void Start(Game game, int curTurn = 1, float deal = 3)
        {
            // totalStake 20 is both seats' boot of 10. Rounds show as curTurn over totalTurn, so
            // curTurn 1 reads 1/8.
            Sub(game, 1, "{'bankUser':1,'curTurn':" + curTurn + ",'totalTurn':8,'stake':10,'totalStake':20,'totalTurnTime':15,"
                + "'scoreList':[{'chair':0,'score':100},{'chair':1,'score':90}]}");
            // Passing 0, as the turn-notify test does, skips the wait.
            game.Frames(deal);
        }

        private static void MyTurn(Game game, int stake = 10, string extra = "")
        {
            // extra is spliced inside the object after stake, so it must begin with a comma. The
            // 0.5 wait lets the toolbar finish its slide, which the toolbar test shows clicks
            // need.
            Sub(game, 10, "{'chair':0,'time':15,'stake':" + stake + extra + "}");
            game.Frames(0.5f);
        }

        /// <summary>
        /// Builds a Screen line, e.g. Text(Me + "mNameText", "x") gives
        /// TeenPattiTable/mPlayerArray/0/mNameText  text="x".
        /// </summary>
        private static string Text(string path, string text) => path + "  text=\"" + text + "\"";

        [Fact]
        public void BootSeatsTheBankerFliesTheChipsAndDealsThenOffersTheSeeButton()
        {
            using var game = Enter();
            Sub(game, 1, "{'bankUser':1,'curTurn':1,'totalTurn':8,'stake':10,'totalStake':20,'totalTurnTime':15,"
                + "'scoreList':[{'chair':0,'score':100},{'chair':1,'score':90}]}");
            // Right after the boot, before any frames: names and scores, the banker mark on chair
            // 1 only, a chip text of 10 on each seat, round 1/8, and no pot yet.
            string screen = game.Screen();
            Assert.Contains(Text(Me + "mNameText", "alice"), screen);
            Assert.Contains(Text(Bob + "mScoreText", "90"), screen);
            Assert.Contains(Bob + "mZhuangJia  sprite=TeenPatti/zhuang", screen);
            Assert.DoesNotContain(Me + "mZhuangJia", screen);
            Assert.Contains(Text(Bob + "mStateText", "Blind"), screen);
            Assert.Contains(Text(Me + "mFaMaText", "10"), screen);
            Assert.Contains(Text(Bob + "mFaMaText", "10"), screen);
            Assert.Contains(Text("UITableRule/mTableRoomInfo/mRoundsText", "1/8"), screen);
            Assert.DoesNotContain(Pot, screen);

            // After the flight the chip texts are gone and the pot reads 20 (10 + 10). Each seat
            // has a third face-down card, and the local seat gets the see button while its toolbar
            // still says Blind.
            game.Frames(3);
            screen = game.Screen();
            Assert.DoesNotContain("mFaMaText", screen);
            Assert.Contains("TeenPattiTable/" + Pot + "\"20\"", screen);
            Assert.Contains(Me + "mUnOpenPoker/mPokerImageArray/2  sprite=TeenPatti/poker_back", screen);
            Assert.Contains(Bob + "mUnOpenPoker/mPokerImageArray/2  sprite=TeenPatti/poker_back", screen);
            Assert.Contains(Me + "mSeeButton  sprite=TeenPatti/see", screen);
            Assert.Contains(Text(Bar + "mTeenPattiChaalText", "Blind"), screen);
        }

        [Fact]
        public void SeeSendsTheRequestAndTheAnswerShowsTheFacesAsChaal()
        {
            using var game = Enter();
            Start(game);
            MyTurn(game);
            Assert.Contains(Text(Bar + "mTeenPattiValueText", "10"), game.Screen());
            game.Cmd("click " + Me + "mSeeButton");
            game.UntilSent("{\"cmd\":11,\"subcmd\":2,");
            // The see answer replaces the face-down cards with the listed card sprites in order
            // and removes the see button. It also switches the toolbar to Chaal with the answered
            // stake of 20.
            Sub(game, 2, "{'chair':0,'szCardList':[1,14,40],'isMyOpTurn':true,'stake':20}");
            string screen = game.Screen();
            Assert.Contains(Me + "mOpenCardArray/0  sprite=TeenPatti/1_black", screen);
            Assert.Contains(Me + "mOpenCardArray/1  sprite=TeenPatti/1_red", screen);
            Assert.Contains(Me + "mOpenCardArray/2  sprite=TeenPatti/1_blossom", screen);
            Assert.DoesNotContain(Me + "mUnOpenPoker", screen);
            Assert.Null(game.Find(Me + "mSeeButton"));
            Assert.Contains(Text(Bar + "mTeenPattiChaalText", "Chaal"), screen);
            Assert.Contains(Text(Bar + "mTeenPattiValueText", "20"), screen);
        }

        [Fact]
        public void ChaalAndStakeChangesFollowTheAnswers()
        {
            using var game = Enter();
            Start(game);
            MyTurn(game);
            game.Cmd("click " + Bar + "mTeenPattiAddButton");
            // The client sends its sub message as escaped JSON inside the frame, hence the
            // backslash-quote in the expected fragment.
            game.UntilSent("\"subcmd\":11", "{\\\"isAdd\\\":true}");
            // newStake sets the toolbar value, and canAddStake and canSubStake choose the used or
            // unused sprite of each button.
            Sub(game, 11, "{'newStake':20,'canAddStake':false,'canSubStake':true}");
            string screen = game.Screen();
            Assert.Contains(Text(Bar + "mTeenPattiValueText", "20"), screen);
            Assert.Contains(Bar + "mTeenPattiAddButton  sprite=TeenPatti/add_nouse", screen);
            Assert.Contains(Bar + "mTeenPattiCutButton  sprite=TeenPatti/cut_use", screen);
            game.Cmd("click " + Bar + "mTeenPattiCutButton");
            game.UntilSent("\"subcmd\":11", "{\\\"isAdd\\\":false}");

            game.Cmd("click " + Bar + "mTeenPattiChaalButton");
            game.UntilSent("{\"cmd\":11,\"subcmd\":4,");
            // The seat's chip text shows 20 at once. The pot only reads the answer's totoalStake
            // of 40 after a second of frames, and 60 after chair 1's chaal.
            Sub(game, 4, "{'chair':0,'stake':20,'totoalStake':40}");
            Assert.Contains(Text(Me + "mFaMaText", "20"), game.Screen());
            game.Frames(1);
            Assert.Contains(Pot + "\"40\"", game.Screen());
            Sub(game, 4, "{'chair':1,'stake':20,'totoalStake':60}");
            game.Frames(1);
            Assert.Contains(Pot + "\"60\"", game.Screen());
        }

        [Fact]
        public void PackSendsTheRequestAndTheAnswerPacksTheSeat()
        {
            using var game = Enter();
            Start(game);
            MyTurn(game);
            game.Cmd("click " + Bar + "mTeenPattiPackButton");
            game.UntilSent("{\"cmd\":11,\"subcmd\":3,");
            Sub(game, 3, "{'chair':0}");
            Assert.Contains(Text(Me + "mStateText", "Packed"), game.Screen());
            Assert.Null(game.Find(Me + "mTimeText"));
            // A packed local seat loses its countdown, and its toolbar's mShow turns false.
            Assert.Equal(false, Game.Get(game.Component(Me + "mToolBar", "TeenPattiToolBar"), "mShow"));
        }

        [Fact]
        public void SideShowRequestShowsThePanelAndTheAcceptedAnswerPacksTheLoserWithATip()
        {
            using var game = Enter(Three);
            Start(game);
            // The local seat has already seen its cards when chair 1's side-show request arrives.
            Sub(game, 2, "{'chair':0,'szCardList':[1,14,40],'stake':10}");
            Sub(game, 6, "{'recvChair':0,'reqchair':1,'stake':20}");
            string screen = game.Screen();
            Assert.Contains(Me + "mSideShowAcceptButton  sprite=TeenPatti/accept", screen);
            Assert.Contains(Me + "mSideShowRefuseButton  sprite=TeenPatti/refuse", screen);
            Assert.Contains(Text(Bob + "mStateText", "Side Show"), screen);
            // The request's stake reaches the pot after a second: 20 from the boot plus 20 gives
            // 40.
            game.Frames(1);
            Assert.Contains(Pot + "\"40\"", game.Screen());

            game.Cmd("click " + Me + "mSideShowAcceptButton");
            game.UntilSent("\"subcmd\":13", "{\\\"isAccept\\\":true}");
            Assert.Null(game.Find(Me + "mSideShowAcceptButton"));
            // An accepted side show won by chair 1 packs the local seat, marks chair 1 Seen, and
            // shows a loss tip that is gone after 3.5 of frames.
            Sub(game, 13, "{'isAccept':true,'winChair':1,'playerList':[{'chair':0,'szCardList':[1,14,40]},{'chair':1,'szCardList':[2,3,4]}]}");
            screen = game.Screen();
            Assert.Contains(Tips + "\"alice have lose this round!\"", screen);
            Assert.Contains(Text(Me + "mStateText", "Packed"), screen);
            Assert.Contains(Text(Bob + "mStateText", "Seen"), screen);
            game.Frames(3.5f);
            Assert.DoesNotContain(Tips, game.Screen());
        }

        [Fact]
        public void RefusedSideShowClosesThePanelAndPacksNobody()
        {
            using var game = Enter(Three);
            Start(game);
            Sub(game, 2, "{'chair':0,'szCardList':[1,14,40],'stake':10}");
            Sub(game, 6, "{'recvChair':0,'reqchair':1,'stake':20}");
            game.Cmd("click " + Me + "mSideShowRefuseButton");
            game.UntilSent("\"subcmd\":13", "{\\\"isAccept\\\":false}");
            Assert.Null(game.Find(Me + "mSideShowRefuseButton"));
            // A refused answer marks the requester Seen but packs no seat and shows no tip.
            Sub(game, 13, "{'isAccept':false,'winChair':0,'playerList':[{'chair':0},{'chair':1}]}");
            string screen = game.Screen();
            Assert.Contains(Text(Bob + "mStateText", "Seen"), screen);
            Assert.DoesNotContain("Packed", screen);
            Assert.DoesNotContain(Tips, screen);
        }

        [Fact]
        public void ShowAndConcludeGiveThePotToTheWinnerAndBringThePlayButtonBack()
        {
            using var game = Enter();
            // Readying first hides the play button, so the end of the round can be seen bringing
            // it back.
            game.Cmd("click UITableRule/mPlayButton");
            game.UntilSent("{\"cmd\":13}");
            game.Push("{\"cmd\":13,\"body\":{\"result\":true,\"userid\":\"1001\"}}");
            game.Until(() => game.Find("UITableRule/mPlayButton") == null, "the play button hidden");
            Start(game);
            Sub(game, 7, "{'winChair':1,'showChair':0,'showStake':20,'playerList':[{'chair':0,'szCardList':[1,14,40]},{'chair':1,'szCardList':[2,3,4]}]}");
            // The show frame alone opens no cards; they appear with the conclusion (sub 12).
            Assert.DoesNotContain("mOpenCardArray", game.Screen());
            // winType 3 is labeled Sequence. The tip shows after 1, and the new scores with an
            // empty pot come 2.5 later. After 4 more, the tip is gone and the play button is back.
            Sub(game, 12, "{'winScore':40,'winchair':1,'winType':3,'scoreList':[{'chair':0,'score':80},{'chair':1,'score':130}]}");
            Assert.Contains(Bob + "mOpenCardArray/2  sprite=TeenPatti/4_black", game.Screen());
            game.Frames(1);
            Assert.Contains(Tips + "\"[Sequence] bob have won the round!\"", game.Screen());
            game.Frames(2.5f);
            string screen = game.Screen();
            Assert.Contains(Text(Bob + "mScoreText", "130"), screen);
            Assert.Contains(Text(Me + "mScoreText", "80"), screen);
            Assert.DoesNotContain(Pot, screen);
            game.Frames(4);
            Assert.DoesNotContain(Tips, game.Screen());
            Assert.NotNull(game.Find("UITableRule/mPlayButton"));
        }

        [Fact]
        public void TurnNotifyCountsDownAndGivesTheLocalSeatItsToolbarForcedSeeAndSound()
        {
            using var game = Enter();
            // With no wait, the forced see arrives before the usual 3 of dealing has passed. Three
            // frames later the open cards must still stand, with no face-down set coming back.
            Start(game, 1, 0);
            // forceSee with a card list opens the local cards within the turn notify itself.
            MyTurn(game, 20, ",'forceSee':true,'cardList':[27,28,29]");
            string screen = game.Screen();
            Assert.Contains(Me + "mOpenCardArray/0  sprite=TeenPatti/1_square", screen);
            Assert.Contains(Text(Bar + "mTeenPattiChaalText", "Chaal"), screen);
            Assert.Contains(Text(Bar + "mTeenPattiValueText", "20"), screen);
            Assert.Contains(Text(Me + "mTimeText", "15"), screen);
            Assert.Equal(true, Game.Get(game.Component(Me + "mToolBar", "TeenPattiToolBar"), "mShow"));
            // A turn for the local seat starts its 15 count, shows the toolbar and logs the turn
            // sound.
            Assert.Contains("sound: TeenPatti_game_turn", game.Logs);
            game.Frames(3);
            Assert.Contains(Me + "mOpenCardArray/0  sprite=TeenPatti/1_square", game.Screen());
            Assert.DoesNotContain(Me + "mUnOpenPoker", game.Screen());

            Sub(game, 10, "{'chair':1,'time':15,'stake':10}");
            Assert.Contains(Text(Bob + "mTimeText", "15"), game.Screen());
            // Chair 1's countdown follows the frames: 15 after the notify, 15 - 5 = 10 after
            // Frames(5).
            game.Frames(5);
            Assert.Contains(Text(Bob + "mTimeText", "10"), game.Screen());
        }

        [Fact]
        public void ToolbarIgnoresClicksUntilItsSlideHasFinished()
        {
            using var game = Enter();
            Start(game);
            Sub(game, 10, "{'chair':0,'time':15,'stake':10}");
            // A click 0.1 into the slide sends nothing; after 0.5 in total, the same click sends
            // sub 4.
            game.Cmd("click " + Bar + "mTeenPattiChaalButton");
            game.Frames(0.1f);
            Assert.DoesNotContain(game.Server.Frames, f => f.Contains("\"subcmd\":4"));
            game.Frames(0.4f);
            game.Cmd("click " + Bar + "mTeenPattiChaalButton");
            game.UntilSent("{\"cmd\":11,\"subcmd\":4,");
        }

        [Fact]
        public void LastRoundResultWaitsForTheRecordAndLeaveReturnsToTheLobby()
        {
            using var game = Enter();
            // curTurn 8 of 8 makes this the last round, so the conclusion shows no tip after a
            // second. The tip waits for the record (sub 9), and the result panel waits until that
            // tip is gone.
            Start(game, 8);
            Sub(game, 12, "{'winScore':20,'winchair':0,'winType':1,'scoreList':[{'chair':0,'score':120},{'chair':1,'score':80}]}");
            game.Frames(1);
            Assert.DoesNotContain(Tips, game.Screen());
            Sub(game, 9, "{'szRecordList':[{'chair':0,'score':20,'thirdCount':1},{'chair':1,'score':-20,'thirdCount':0}]}");
            // winType 1 is labeled Pair, and because the local chair won, its name shows as You.
            Assert.Contains(Tips + "\"[Pair] You have won this round!\"", game.Screen());
            Assert.DoesNotContain("mTeenPattiResult", game.Screen());
            game.Frames(6);
            string screen = game.Screen();
            Assert.DoesNotContain(Tips, screen);
            // Result rows follow the record list; with two members there is no row 2.
            Assert.Contains(Text("TeenPattiTable/mTeenPattiResult/mTeenPattiResultItemArray/1/mNameText", "bob"), screen);
            Assert.Contains(Text("TeenPattiTable/mTeenPattiResult/mTeenPattiResultItemArray/1/mFaMaText", "-20"), screen);
            Assert.DoesNotContain("mTeenPattiResultItemArray/2", screen);
            game.Cmd("click TeenPattiTable/mTeenPattiResult/mLeaveButton");
            game.UntilScreen("scene: Lobby");
        }

        [Fact]
        public void SceneRestoreShowsScoresBankerTurnAndPotAndCountsTheRound()
        {
            using var game = Enter();
            // The scene restore (sub 8) rebuilds the table at once. It sets rounds from curTurn
            // and totoalTurn, the local score from selfScore, other seats from scoreList, and the
            // banker. The current user's leftTime goes on its timer, curStake on the toolbar and
            // totalStake into the pot.
            Sub(game, 8, "{'isInGame':true,'curTurn':3,'totoalTurn':8,'selfScore':120,'statusPlay':{'bankUser':1,'isPassedWait':true,"
                + "'curUser':0,'curStake':20,'leftTime':9,'totalTurnTime':15,'totalStake':60,'scoreList':[{'chair':1,'score':80}]}}");
            string screen = game.Screen();
            Assert.Contains(Text("UITableRule/mTableRoomInfo/mRoundsText", "3/8"), screen);
            Assert.Contains(Text(Me + "mScoreText", "120"), screen);
            Assert.Contains(Text(Bob + "mScoreText", "80"), screen);
            Assert.Contains(Bob + "mZhuangJia  sprite=TeenPatti/zhuang", screen);
            Assert.Contains(Text(Me + "mTimeText", "9"), screen);
            Assert.Contains(Text(Bar + "mTeenPattiValueText", "20"), screen);
            Assert.Contains(Pot + "\"60\"", screen);
            // winType 0 is labeled High Card; after a restore the tip is on screen without any
            // frame wait.
            Sub(game, 12, "{'winScore':60,'winchair':1,'winType':0,'scoreList':[{'chair':0,'score':60},{'chair':1,'score':140}]}");
            Assert.Contains(Tips + "\"[High Card] bob have won the round!\"", game.Screen());
        }
    }
}
