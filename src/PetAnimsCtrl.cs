using UnityEngine;

/// <summary>A pet model's animations: PlayUISelect plays the pet's "select" clip, then its idle.</summary>
public class PetAnimsCtrl : MonoBehaviour
{
    public void PlayUISelect(int petId)
    {
        Animation anim = GetComponent<Animation>();
        if (anim == null) anim = gameObject.AddComponent<Animation>();
        anim.Play("select" + petId);
        anim.PlayQueued("idle");
    }
}
