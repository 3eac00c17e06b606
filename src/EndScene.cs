/*
 * An empty Unity behaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class EndScene : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

        
    }
}
