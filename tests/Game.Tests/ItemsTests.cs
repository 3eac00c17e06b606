// The pay pipeline, in-process: a deal pays from the inventory and grants, and only the test's own switch
// makes billing answer paid.
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Calls the pay pipeline directly on the shared ItemManager from GameRun.Items. One deal pays
    /// in diamonds (item 1) from the inventory and grants a gift's contents. A billing charge, made
    /// with the test switch set to paid, grants diamonds and bumps a success counter. Values are
    /// read before each action so assertions stay relative to what earlier tests left.
    /// </summary>
    public class ItemsTests
    {
        static ItemManager Items => GameRun.Items;

        static void SetCount(int id, int count) => Items.AddItem(id, count - Items.GetItem(id).Count);

        [Fact]
        public void DealPaysDiamondsFromTheInventoryAndGrantsTheGift()
        {
            // Starting from 12 diamonds, the deal leaves 7, so it costs 5. The gift's content
            // string yields the 2 extra shields checked below, and the gift then counts as owned.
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
        public void APaidChargeGrantsItsDiamondsAndIsCounted()
        {
            // The callback receives the paid flag and a count and records the count only when
            // paid. A paid charge grants 70 diamonds and raises success times for index 2 by one.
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
