// Role select's rules, in-process: the role table, a role bought with coins only when there are
// enough, an owned role upgraded one level through the pay pipeline, and both kept in the saved values.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        static ItemManager Items
        {
            get
            {
                if (ItemManager.instance == null || PaymentManager.instance == null || UIManager.instance == null)
                {
                    var boot = new GameObject("MenuTestsBoot");
                    boot.AddComponent<UIManager>();
                    boot.AddComponent<MusicManager>();
                    boot.AddComponent<ItemManager>();
                    boot.AddComponent<PaymentManager>();
                }
                if (PaymentManager.instance.paymentSdk == null) PaymentManager.instance.paymentSdk = new ServerLib_PAY.PAY_GP();
                return ItemManager.instance;
            }
        }

        static void Set(int id, int count, int level)
        {
            Items.AddItem(id, count - Items.GetItem(id).Count);
            Items.UpgradeItemTo(id, level);
        }

        [Fact]
        public void TheRoleTableStartsWithTheFirstRoleOwned()
        {
            Assert.Equal(5, RoleManager.instance.RoleCount);
            Assert.Equal(100, RoleManager.instance.getRolesbyShowIndex(1).itemID);
            Assert.True(RoleManager.instance.GetRoleAttrsByItemID(100).isGet());
            RoleManager.instance.cur_RoleId = 999;
            Assert.Equal(100, RoleManager.instance.cur_RoleId);
        }

        [Fact]
        public void ARoleIsBoughtWithCoinsOnlyWhenThereAreEnough()
        {
            GMGSDK.TestChargeAnswersPaid = false;
            Set(102, 0, 0);
            Set(104, 0, 0);
            Set(2, 1000, 0);
            RoleAttr cheap = RoleManager.instance.GetRoleAttrsByItemID(102);
            bool bought = false;
            GameHelper.dealPay(cheap, DealReason.购买, PayPos.选人界面, () => bought = true);
            Assert.True(bought);
            Assert.Equal(200, Items.GetItem(2).Count);
            Assert.Equal(1, Items.GetItem(102).Count);
            Assert.Equal(1, Items.GetItem(102).Level);

            RoleAttr dear = RoleManager.instance.GetRoleAttrsByItemID(104);
            bought = false;
            GameHelper.dealPay(dear, DealReason.购买, PayPos.选人界面, () => bought = true);
            Assert.False(bought);
            Assert.Equal(200, Items.GetItem(2).Count);
            Assert.False(dear.isGet());
        }

        [Fact]
        public void AnOwnedRoleIsUpgradedOneLevelAndTheLevelIsSaved()
        {
            Set(103, 1, 2);
            Set(2, 1000, 0);
            RoleAttr role = RoleManager.instance.GetRoleAttrsByItemID(103);
            GameHelper.dealPay(role, DealReason.Upgrade, PayPos.Upgrade, null, -1);
            Assert.Equal(3, Items.GetItem(103).Level);
            Assert.Equal(400, Items.GetItem(2).Count);
            Assert.Equal(3, PlayerUtils.GetInt("item_level_103", 0));
        }
    }
}
