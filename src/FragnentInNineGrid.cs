/*
 * A component that stores a single integer index for its object.
 */
using UnityEngine;
using UnityEngine.Events;



public class FragnentInNineGrid : MonoBehaviour
{
    public int index;


}
