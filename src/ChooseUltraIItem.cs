/*
 * Shows one character slot in a row and places it along the row. Refresh fills the slot in one of
 * two ways. It can use a sprite from ItemManager, or it can parent a pet spine model from
 * PetModelManager under avatarPos. It then moves the slot horizontally by its showIndex among
 * totalCount slots across bacWidth. When isShow is false, it only hides the slot.
 */
using UnityEngine;

public class ChooseUltraIItem : MonoBehaviour {	
    public int roleId;
    public UISprite avatar;
    public Transform avatarPos;
    private int bacWidth = 530;
    private int disSnap = 5;
    public void Refresh(int roleid, bool isShow, int showIndex, int totalCount)
    {        
        if (isShow)
        {
            roleId = roleid;
            gameObject.SetActive(true);
            // The lower bound is inclusive and the upper exclusive, so 31 plus the pet count takes the sprite branch.
            if (roleid >= 31
               && roleid < 31 + PetManager.SharedPetManager().GetPetCount())
            {//宠物
                // Role 34 falls inside the pet range but is shown as a sprite, the same way as the
                // non-pet branch.
                if (roleid == 34) {//在这里判断是宠物还是雷欧
                    // Clearing avatarPos first keeps a model left from an earlier refresh from
                    // showing beside the new avatar.
                    UI_TransformExtension.DeleteAllChild(avatarPos);
                    avatar.gameObject.SetActive(true);
                    avatar.spriteName = ItemManager.instance.GetItem(roleid).spriteName;
                    avatar.SetMaxScale(110);
                } else {//宠物
                    UI_TransformExtension.DeleteAllChild(avatarPos);                    
                    avatar.gameObject.SetActive(false);
                    GameObject pet = PetModelManager.SharedPetModelManager().getPetSpine(roleid);
                    // The spine is reparented and its local transform reset, so it sits exactly at
                    // avatarPos with no leftover offset, rotation or scale.
                    pet.transform.parent = avatarPos;
                    pet.transform.localPosition = Vector3.zero;
                    pet.transform.localRotation = Quaternion.identity;
                    pet.transform.localScale = Vector3.one;
                }
            }
            else
            {//雷欧
                UI_TransformExtension.DeleteAllChild(avatarPos);
                avatar.gameObject.SetActive(true);
                avatar.spriteName = ItemManager.instance.GetItem(roleid).spriteName;
                avatar.SetMaxScale(110);
            }

            // Integer division, minus a gap of disSnap for each slot under six; with totalCount 3
            // the step is 530/2 - 3*5 = 250.
            int disItem = (int)(bacWidth / (totalCount - 1) - (6 - totalCount) * disSnap);
            // Slots are centred on half of bacWidth: with totalCount 3 and step 250, showIndex 1,
            // 2 and 3 give posx 15, 265 and 515.
            float posx = (bacWidth / 2 - ((totalCount + 1) / 2.0f - showIndex) * disItem);
            Debug.Log(" TOTAL IS" + totalCount + "  showindex" + showIndex + " posx" + posx);            
            this.transform.localPosition = new Vector3(posx, 0, 0);
           
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
