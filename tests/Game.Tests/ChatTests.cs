using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    public class ChatTests
    {
        [Fact]
        public void The_hall_chat_unlocks_with_coins_and_shows_the_companions_replies() => Isolated.Run(ChatUnlocksAndReplies);

        [Fact]
        public void An_empty_message_is_not_sent_and_spent_messages_are_bought_with_coins() => Isolated.Run(MessageCountRules);

        private static void ChatUnlocksAndReplies()
        {
            using var game = Steps.Enter(new GameServerOptions());
            DataMgr.Coin.Value = 400;
            Assert.Null(game.Click("btn_chat"));
            game.Wait(1);
            // Locked: a companion offers the unlock for Common.UnlockAIAssistant coins.
            Assert.Null(game.Click("ChatChooseUI/btn_0"));
            game.Wait(1);
            Assert.Contains("[SecretUnlockUI]", game.Show());
            Assert.DoesNotContain("[ChatUI]", game.Show());
            Assert.Null(game.Click("SecretUnlockUI/btn_gold"));
            game.Wait(1);
            // 400 − 100 = 300 coins for the unlock.
            Assert.Equal(100, DataMgr.Coin.Value);
            Assert.Null(game.Click("UnlockTipsUI/btn_go"));
            game.Wait(1);
            Assert.Equal(1, DataMgr.IsUnlockChat.Value);

            // The first open greets through chat/initiateAi; the reply comes by chat/checkAiReply.
            Assert.Null(game.Click("ChatChooseUI/btn_0"));
            game.Wait(5);
            Assert.Contains("Hi, I'm Ainsley, and people say I'm playful.", game.Show());
            // Five free messages to start; each one sent takes one.
            Assert.Contains("Free messages left: 5", game.Show());

            Assert.Null(game.Type("ChatUI/input_message", "How are you?"));
            Assert.Null(game.Click("ChatUI/btn_send"));
            game.Wait(8);
            var shown = game.Show();
            Assert.Contains("text_content: How are you?", shown);
            Assert.Contains("You said: \"How are you?\". Tell me more!", shown);
            Assert.Contains("Free messages left: 4", shown);
            var ainsley = DataMgr.ChatData.Value.Single(c => c.role == "Ainsley");
            // Types in order: the greeting (1), the player's message (0), the reply (1).
            Assert.Equal(new[] { 1, 0, 1 }, ainsley.content_list.Select(t => t.type));

            // A reply that comes while the chat is closed marks the companion with a red dot until
            // the chat is read.
            Assert.Null(game.Type("ChatUI/input_message", "Bye"));
            Assert.Null(game.Click("ChatUI/btn_send"));
            Assert.Null(game.Click("ChatUI/btn_close"));
            // The reply to Bye comes while the chat is closed.
            game.Wait(12);
            Assert.True(game.Find("ChatChooseUI/btn_0/red").visible);
            // Only the companion that replied is marked.
            Assert.False(game.Find("ChatChooseUI/btn_1/red").visible);
            Assert.Null(game.Click("ChatChooseUI/btn_0"));
            game.Wait(1);
            Assert.Contains("You said: \"Bye\". Tell me more!", game.Show());
            Assert.Null(game.Click("ChatUI/btn_close"));
            game.Wait(1);
            Assert.False(game.Find("ChatChooseUI/btn_0/red").visible);
        }

        private static void MessageCountRules()
        {
            using var game = Steps.Enter(new GameServerOptions());
            DataMgr.Coin.Value = 150;
            DataMgr.IsUnlockChat.Value = 1;
            Assert.Null(game.Click("btn_chat"));
            game.Wait(1);
            Assert.Null(game.Click("ChatChooseUI/btn_1"));
            game.Wait(5);
            // The greeting comes even while the start's reply check is still waiting.
            Assert.Contains("Hi, I'm Lacey, and people say I'm nurturing.", game.Show());

            // Blank input is refused before anything is spent or sent.
            Assert.Null(game.Type("ChatUI/input_message", "   "));
            Assert.Null(game.Click("ChatUI/btn_send"));
            game.Wait(0.1f);
            Assert.Contains("text_tips: Please wait for a reply.", game.Show());
            Assert.Equal(5, DataMgr.ChatFreeNumber.Value);
            // No message of the player's (type 0) was stored.
            Assert.DoesNotContain(DataMgr.ChatData.Value.Single(c => c.role == "Lacey").content_list, t => t.type == 0);
            game.Wait(1);

            // The free messages are spent first; then the send button offers more.
            for (var i = 0; i < 5; i++)
            {
                Assert.Null(game.Type("ChatUI/input_message", "Hello " + i));
                Assert.Null(game.Click("ChatUI/btn_send"));
                game.Wait(1);
            }
            Assert.Equal(0, DataMgr.ChatFreeNumber.Value);
            // With no messages left, the send button turns into the offer.
            Assert.Equal("Get more", game.Find("ChatUI/btn_send").text);
            Assert.Null(game.Click("ChatUI/btn_send"));
            game.Wait(1);
            Assert.Null(game.Click("ChatNumberUI/btn_coins"));
            game.Wait(1);
            // Common.CoinsAccess: 100 coins buy 5 messages.
            Assert.Equal(50, DataMgr.Coin.Value);
            // 150 − 100 = 50, and the bought 5 are counted apart from the free ones.
            Assert.Equal(5, DataMgr.ChatNumber.Value);
            Assert.Equal("5", game.Find("ChatUI/btn_send/text_remainNum").text);
            Assert.Null(game.Type("ChatUI/input_message", "Again"));
            Assert.Null(game.Click("ChatUI/btn_send"));
            game.Wait(1);
            Assert.Equal(4, DataMgr.ChatNumber.Value);

            // Too few coins buy nothing.
            for (var i = 0; i < 4; i++)
            {
                Assert.Null(game.Type("ChatUI/input_message", "More " + i));
                Assert.Null(game.Click("ChatUI/btn_send"));
                game.Wait(1);
            }
            // The four sends above used up the bought messages, and 50 coins are short of the 100
            // a pack costs.
            Assert.Null(game.Click("ChatUI/btn_send"));
            game.Wait(1);
            Assert.Null(game.Click("ChatNumberUI/btn_coins"));
            game.Wait(0.5f);
            Assert.Equal(50, DataMgr.Coin.Value);
            Assert.Equal(0, DataMgr.ChatNumber.Value);
            // The offer stays open when the coins fall short.
            Assert.Contains("[ChatNumberUI]", game.Show());
        }
    }
}
