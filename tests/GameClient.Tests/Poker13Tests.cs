using System;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace GameClient.Tests
{
    public class Poker13Tests
    {
        private const string Me = "Poker13CardTable/mPoker13CardPlayerArray/0/", Bob = "Poker13CardTable/mPoker13CardPlayerArray/1/";
        private const string Hand = "[414,313,212,111,410,309,208,107,406,305,204,103,402]";
        private const string Pairs = "[{\"type\":2,\"cardList\":[{\"list\":[414,313]},{\"list\":[212,111]}]}]";

        private static Game Table(string privaterule = "")
        {
            var game = new Game();
            game.EnterRoom("1", privaterule);
            Forward(game);
            return game;
        }

        // Until the table frame's UITableRule is in the build: hands each game message (106) to the table as it would.
        private static void Forward(Game game)
        {
            object table = game.Component("Poker13CardTable", "Poker13CardTable");
            var id = System.Linq.Expressions.Expression.Parameter(typeof(int));
            var args = System.Linq.Expressions.Expression.Parameter(typeof(object));
            var method = table.GetType().GetMethod("ProcessGameMessage");
            var body = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(table), method,
                System.Linq.Expressions.Expression.Convert(args, method.GetParameters()[0].ParameterType));
            Delegate handler = System.Linq.Expressions.Expression.Lambda(game.TypeOf("EventNotify"), body, id, args).Compile();
            object channel = game.Singleton("GlobalEventNotify");
            channel.GetType().GetMethod("SubscribeEvent").Invoke(channel, new object[] { 106, handler });
        }

        // A game frame from the server: sub id SUB, the sub message's body BODY.
        private static void Server(Game game, int sub, string body) =>
            game.Push("{\"cmd\":11,\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize("{\"cmd\":" + sub + ",\"body\":" + body + "}") + "}}");

        // The client's game frame of sub id SUB whose sub message contains every part.
        private static string Sent(Game game, int sub, params string[] parts) =>
            game.UntilSent(parts.Select(p => p.Replace("\"", "\\\"")).Prepend("\"subcmd\":" + sub).ToArray());

        private static void Deal(Game game, string filters = Pairs) =>
            Server(game, 1, "{\"result\":true,\"chairId\":0,\"id\":\"1001\",\"cardData\":" + Hand + ",\"filterCardList\":" + filters + "}");

        private static string Shows(Game game, string path) =>
            game.Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + "  "))?.Substring(path.Length + 2);

        private static bool Selected(Game game, int button) =>
            (bool)game.TypeOf("Poker13CardItem").GetMethod("IsSetlected").Invoke(game.Component(Me + "mPokerCardButton/" + button, "Poker13CardItem"), null);

        private static void Check(Game game, int dao, string lists = "") =>
            Server(game, 5, "{\"bIsDaoShui\":false,\"curDao\":" + dao + lists + ",\"filterCardList\":[]}");

        [Fact]
        public void DealShowsTheHandTheAllowedTipsAndTheOthersArranging()
        {
            using var game = Table();
            Deal(game);
            Assert.Equal("sprite=Poker13Card/1_black", Shows(game, Me + "mPokerCardButton/0"));
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mPokerCardButton/12"));
            Assert.Equal("sprite=Poker13Card/Tip/duizi", Shows(game, Me + "mRuleCardButton/0/mButtonIcon"));
            Assert.Equal("sprite=Poker13Card/Tip/liangdui_grey", Shows(game, Me + "mRuleCardButton/1/mButtonGreyIcon"));
            Assert.Equal("sprite=Poker13Card/peipaizhong", Shows(game, Bob + "mPeiPaiZhongObj"));
            Assert.Null(Shows(game, "Poker13CardTable/mPoker13CardPlayerArray/2/mPeiPaiZhongObj"));
        }

        [Fact]
        public void SortButtonsOrderBySuitAndBySize()
        {
            using var game = Table();
            Deal(game);
            game.Cmd("click " + Me + "mHuaSeButton");
            Assert.Equal("sprite=Poker13Card/10_black", Shows(game, Me + "mPokerCardButton/1"));
            Assert.Equal("sprite=Poker13Card/13_red", Shows(game, Me + "mPokerCardButton/4"));
            game.Cmd("click " + Me + "mDaXiaoButton");
            Assert.Equal("sprite=Poker13Card/13_red", Shows(game, Me + "mPokerCardButton/1"));
        }

        [Fact]
        public void ClicksSelectCardsAndATipCyclesThroughItsSuggestions()
        {
            using var game = Table();
            Deal(game);
            game.Cmd("click " + Me + "mPokerCardButton/5");
            Assert.True(Selected(game, 5));
            game.Cmd("click " + Me + "mPokerCardButton/5");
            Assert.False(Selected(game, 5));
            foreach (int first in new[] { 0, 2, 0, 2 })
            {
                game.Cmd("click " + Me + "mRuleCardButton/0");
                Assert.Equal(new[] { first, first + 1 }, Enumerable.Range(0, 13).Where(i => Selected(game, i)));
            }
            game.Cmd("click " + Me + "mRuleCardButton/1");
            Assert.Equal(2, Enumerable.Range(0, 13).Count(i => Selected(game, i)));
        }

        [Fact]
        public void RowsTakeTheCheckedCardsTheLastRowFillsItselfAndARowComesBack()
        {
            using var game = Table();
            Deal(game);
            foreach (int i in new[] { 0, 1, 2 }) game.Cmd("click " + Me + "mPokerCardButton/" + i);
            game.Cmd("click " + Me + "mPokerCardOutPutButton/0");
            Sent(game, 5, "\"firstList\":[414,313,212]", "\"curDao\":1");
            Check(game, 1);
            Assert.Equal("sprite=Poker13Card/12_blossom", Shows(game, Me + "mHeadImage/2"));
            Assert.Null(Shows(game, Me + "mPokerCardButton/10"));
            game.Cmd("click " + Me + "mPokerCardOutPutButton/0");
            Sent(game, 5, "\"firstList\":[]", "\"curDao\":4");
            Check(game, 4);
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mPokerCardButton/12"));
            foreach (int i in new[] { 0, 1, 2 }) game.Cmd("click " + Me + "mPokerCardButton/" + i);
            game.Cmd("click " + Me + "mPokerCardOutPutButton/0");
            Check(game, 1);
            foreach (int i in new[] { 0, 1, 2, 3, 4 }) game.Cmd("click " + Me + "mPokerCardButton/" + i);
            game.Cmd("click " + Me + "mPokerCardOutPutButton/1");
            Sent(game, 5, "\"firstList\":[414,313,212],\"middleList\":[111,410,309,208,107]", "\"curDao\":2");
            Check(game, 2);
            Sent(game, 5, "\"lastList\":[406,305,204,103,402]", "\"curDao\":3");
            Check(game, 3);
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mFinishEndImage/4"));
        }

        [Fact]
        public void AWrongCountShowsTheRowSizeTipAndDaoShuiItsWarning()
        {
            using var game = Table();
            Deal(game);
            game.Cmd("click " + Me + "mPokerCardButton/0");
            game.Cmd("click " + Me + "mPokerCardOutPutButton/1");
            Assert.Contains("中道只能上五张牌", Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
            game.Frames(2.5f);
            Assert.Null(Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
            Server(game, 5, "{\"bIsDaoShui\":true,\"curDao\":1,\"filterCardList\":" + Pairs + "}");
            Assert.Contains("倒水啦", Shows(game, "Poker13CardTable/mTableTips/mTipsText"));
            Assert.False(Selected(game, 0));
            Assert.Equal("sprite=Poker13Card/2_black", Shows(game, Me + "mPokerCardButton/12"));
        }
    }
}
