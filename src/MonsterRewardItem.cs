/*
 * Animates and credits one monster reward. StartAni picks a path by itemid. Ids 1502 and 1505 spin
 * toward tragetFee with a sprite named after the count. Id 2 (gold) hides its own icon and spawns
 * DropCoinPrefab copies through createCoin. Any other id flies upright toward targetOtner using
 * the item's sprite. OnAniOver adds the reward to the matching store, then deactivates the object
 * and sets isHide.
 */
using UnityEngine;

public class MonsterRewardItem : MonoBehaviour
{
    public int count = 1;
    public bool isHide = false;
    public int itemid;
    public TweenPosition tp;
    public Vector3 targetCoin;
    public Vector3 tragetFee;
    public Vector3 targetOtner;
    public UISprite iconSprite;
    public TweenRotation tr;
    public TweenScale ts;
    public float XoffSet = 20;
    public float YoffSet = 20;
    public GameObject DropCoinPrefab;
    public void StartAni()
    {
        if (itemid == 1502 || itemid == 1505)
        {
            tp.SetStartToCurrentValue();
            tp.delay = 0;
            tp.to = tragetFee;
            tp.duration = 1;
            tr.to = new UnityEngine.Vector3(0, 0, 359);
            tr.ResetToBeginning();
            tr.PlayForward();
            // The sprite name is the count followed by a suffix; a count of 3 with id 1502 gives
            // "3yuan", so an art asset must exist for each count used.
            string id = itemid == 1502 ? "yuan" : "zuan";
            this.iconSprite.spriteName = count + id;
            iconSprite.MakePixelPerfect();
            tp.ResetToBeginning();
            tp.PlayForward();



        }
        else
        {
            if (itemid == 2)  //金币
            {
                // The spawned coins carry the visuals for gold, so the item's own icon is blanked
                // and tp plays with whatever from/to it already has.
                iconSprite.spriteName = "";
                createCoin(count);
                tp.delay = 0;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
            else
            {
                iconSprite.spriteName = ItemManager.instance.GetItem(itemid).spriteName;
                iconSprite.MakePixelPerfect();
                tp.SetStartToCurrentValue();
                tp.delay = 0;
                // Rotation is switched off and reset so ordinary items arrive upright even if an
                // earlier reward left them rotated.
                tr.enabled = false;
                this.transform.localRotation = Quaternion.identity;
                tp.duration = 1;
                tp.to = targetOtner;
                tp.ResetToBeginning();
                tp.PlayForward();
            }
        }

    }
    public void OnAniOver()
    {
        // Gold goes to PlayerGold and the monster coin tally rather than to ItemManager; other ids
        // are added as items, and 1502, 1505 and the rest each update a different
        // MonsterModelManager tally.
        if (itemid == 2)  //金币
        {
            GameDataManager.addVal(G_DataType.PlayerGold, count);
            MonsterModelManager.instance.monsterCoinCount += count;
        }
        else
        {
            ItemManager.instance.AddItem(itemid, count);
            if (itemid == 1502)
            {
                MonsterModelManager.instance.monsterFeeCount += count;
            }
            else if (itemid == 1505)
            {
                MonsterModelManager.instance.monsterDiamondCount += count;
            }
            else
            {
                MonsterModelManager.instance.AddMonsterReward(itemid, count);
            }
        }
        // isHide lets the owner see that this reward has finished and been credited.
        gameObject.SetActive(false);
        isHide = true;
    }
    private void createCoin(int count)
    {
        int showcount;
        // The number of coins shown is visual only: below 50 shows 1, 50–199 shows 3, 200 or more
        // shows 5. For example, 120 shows 3 coins, while the full 120 is still credited in
        // OnAniOver.
        if (count < 50)
        {
            showcount = 1;
        }
        else if (count < 200)
        {
            showcount = 3;
        }
        else
        {
            showcount = 5;
        }

        for (int i = 0; i < showcount; i++)
        {
            GameObject go = Instantiate(DropCoinPrefab) as GameObject;
            // Coins share this item's parent, so the copied localPosition is in the same space.
            go.transform.parent = this.transform.parent;
            Vector3 originPosition = this.transform.localPosition;
            // The first coin starts exactly on the item; the others are scattered within ±XoffSet
            // horizontally and ±YoffSet vertically.
            if (i == 0)
            {
                go.transform.localPosition = originPosition;
            }
            else
            {
                float _dis11 = UnityEngine.Random.Range(-XoffSet, XoffSet);
                float _dis12 = UnityEngine.Random.Range(-YoffSet, YoffSet); 
                go.transform.localPosition = originPosition + new Vector3(_dis11, _dis12, 0);
            }

            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            DropCoinItem item = go.GetComponent<DropCoinItem>();

            // The target must be set before PlayCoinAni, because DropCoinItem reads it later when
            // its scale tween ends.
            item.SetCoinTargetPos(targetCoin);
           
            item.PlayCoinAni();


        }


    }
}
