using Xunit;

namespace GameClient.Tests
{
    public class LpmjTests
    {
        [Fact]
        public void Scratch()
        {
            using var game = new Game();
            game.EnterRoom("2", "{\"isLimit\":true}");
            game.Frames(1); System.IO.File.WriteAllText("/tmp/i8/out.txt", game.Screen() + "\n----\n" + string.Join("\n", game.Logs));
        }
    }
}
