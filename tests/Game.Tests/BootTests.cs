using GameServer;
using Player;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void The_entry_page_leads_to_the_hall_with_gift_mode_off() => Isolated.Run(EntryPageLeadsToHall);

        [Fact]
        public void The_entry_page_leads_to_the_arrow_puzzle_with_gift_mode_on() => Isolated.Run(EntryPageLeadsToArrowPuzzle);

        private static void EntryPageLeadsToHall()
        {
            using var game = GameDriver.Start(new GameServerOptions());
            game.Wait(5);
            Assert.Contains("[GameLoginUI]", game.Show());
            // The page's error button: the error goes to the server's debug log.
            Assert.Null(game.Click("btn_error"));
            game.Wait(1);
            // The error button's log carries the .NET index-out-of-range message, which holds
            // "outside the bounds".
            Assert.Contains(game.Server.State.Posts(), p => p.Path == "event/cliDebugLog" && p.Body.Contains("outside the bounds"));
            Assert.Null(game.Click("btn_login"));
            game.Wait(3);
            var shown = game.Show();
            Assert.Contains("[HallUI]", shown);
            // With gift mode off, the hall stands alone: the entry page, the ticker and the puzzle
            // are all gone.
            Assert.DoesNotContain("[GameLoginUI]", shown);
            Assert.DoesNotContain("[BroadcastUI]", shown);
            Assert.DoesNotContain("[ArrowGameUI]", shown);
        }

        private static void EntryPageLeadsToArrowPuzzle()
        {
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true });
            var shown = game.Show();
            Assert.Contains("[ArrowGameUI]", shown);
            // The withdrawal ticker runs over the puzzle in gift mode.
            Assert.Contains("[BroadcastUI]", shown);
            Assert.DoesNotContain("[HallUI]", shown);
        }
    }
}
