using UnityEngine;

/// <summary>Marks a pet model that is animated through its PetAnimsCtrl (pets without it are Spine pets).</summary>
[RequireComponent(typeof(PetAnimsCtrl))]
public class PetModelCtrl : MonoBehaviour
{
}
