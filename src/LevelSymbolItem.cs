/*
 * Renders a level marker from its bound message: the number, body materials by open state, star
 * sprites and a next-level highlight. Call bindMessage first, since Flush reads the stored
 * message.
 */
using UnityEngine;

class LevelSymbolItem : MonoBehaviour
{
    ModelLevelSimpleMessage message;

    public SpriteRenderer[] stars;
    public TextMesh num;
    public SkinnedMeshRenderer body;
    public Sprite lightSprite;
    public Sprite darkSprite;
    public Material lightBody;
    public Material darkBody;
    public GameObject guidParticle; //下一关出现光效

    public void bindMessage(ModelLevelSimpleMessage msg)
    {
        message = msg;
        Flush();
    }

    public void Flush()
    {
        num.text = "" + message.id;
        {
            // Every material slot is replaced, and the edited array is assigned back at the end so
            // the renderer applies it.
            var mats = body.materials;
            for (var i = 0; i < mats.Length; i++)
            {
                if (message.isOpen)
                {
                    mats[i] = lightBody;
                }
                else
                {
                    mats[i] = darkBody;
                    body.material = darkBody;
                }


            }
            body.materials = mats;
        }
        // With three stars and starNumber 2, all three show, with the first two lit and the last
        // dark; zero hides them all.
        if (message.starNumber > 0)
        {
            for (var i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(true);
                if (i < message.starNumber)
                {
                    stars[i].sprite = lightSprite;
                }
                else
                {
                    stars[i].sprite = darkSprite;
                }
            }
        }
        else
        {
            for (var i = 0; i < stars.Length; i++)
            {
                stars[i].gameObject.SetActive(false);
            }
        }


        // Only the level equal to the manager's next challenge level shows the particle, and every
        // other level hides it.
        if(message.id == ModelLevelCompleteManager.instance.NextChallengeLevel())
        {
            guidParticle.SetActive(true);
        }
        else
        {
            guidParticle.SetActive(false);
        }

    }
}
