// The inventory and the pay pipeline, in-process: spending refuses when too few, a deal pays from the
// inventory and grants, a lack of diamonds goes to billing, which answers unpaid (nothing granted, the
// player is told), and only the test's own switch makes it answer paid.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ItemsTests
    {
        static ItemManager Items => GameRun.Items;

        static void SetCount(int id, int count) => Items.AddItem(id, count - Items.GetItem(id).Count);
        static bool TipShown(string text) => Object.FindObjectsOfType<Text>().Any(t => t.text.Contains(text));

        [Fact]
        public void UseItemSpendsOnlyWhenThereAreEnoughAndRaisesTheCountEvent()
        {
            var seen = new System.Collections.Generic.List<ItemID>();
            OnGameEvent listener = (s, e) => seen.Add(((ItemCountChangeEvent)e).itemId);
            GameEventDispatcher.addListener("ItemCountChangeEvent", listener);
            SetCount(9001, 3);
            Assert.False(Items.UseItem(9001, 5));
            Assert.Equal(3, Items.GetItem(9001).Count);
            Assert.True(Items.UseItem(9001, 3));
            Assert.Equal(0, Items.GetItem(9001).Count);
            GameEventDispatcher.removeListener("ItemCountChangeEvent", listener);
            Assert.Contains((ItemID)9001, seen);
        }

        [Fact]
        public void DealPaysDiamondsFromTheInventoryAndGrantsTheGift()
        {
            SetCount(1, 12);
            int shields = Items.GetItem(ItemID.SHIELD).Count;
            var gift = new GiftAttr { itemID = 9100, unlockPayID = 12, GiftContent = "3_2" };
            bool done = false;
            GameHelper.dealPay(gift, DealReason.购买, PayPos.钻石商店, () => done = true);
            Assert.True(done);
            Assert.Equal(7, Items.GetItem(1).Count);
            Assert.Equal(shields + 2, Items.GetItem(ItemID.SHIELD).Count);
            Assert.True(gift.isGet());
        }

        [Fact]
        public void TooFewDiamondsGoToBillingWhichAnswersUnpaid()
        {
            GMGSDK.TestChargeAnswersPaid = false;
            SetCount(1, 3);
            int shields = Items.GetItem(ItemID.SHIELD).Count;
            var gift = new GiftAttr { itemID = 9101, unlockPayID = 12, GiftContent = "3_1" };
            bool? result = null;
            GameHelper.dealPay(gift, DealReason.购买, PayPos.钻石商店, ok => result = ok);
            Assert.Null(result);
            PayConfirmDialog.instance.OnClickOK();
            Assert.False(result);
            Assert.Equal(3, Items.GetItem(1).Count);
            Assert.Equal(shields, Items.GetItem(ItemID.SHIELD).Count);
            Assert.True(TipShown("支付未完成"));
        }

        [Fact]
        public void APaidChargeGrantsItsDiamondsAndIsCounted()
        {
            int diamonds = Items.GetItem(1).Count, times = PaymentManager.instance.GetPaySuccessTimes(2);
            int? granted = null;
            GMGSDK.TestChargeAnswersPaid = true;
            try { PaymentManager.instance.StartBuyItem(100, 1, 50, (paid, id, n) => granted = paid ? n : 0); }
            finally { GMGSDK.TestChargeAnswersPaid = false; }
            Assert.Equal(70, granted);
            Assert.Equal(diamonds + 70, Items.GetItem(1).Count);
            Assert.Equal(times + 1, PaymentManager.instance.GetPaySuccessTimes(2));
        }
    }
}
