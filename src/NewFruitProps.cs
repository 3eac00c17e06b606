/*
 * Holds a fruit type and a score value; its Update and OnTriggerEnter bodies are empty.
 */
using UnityEngine;

public class NewFruitProps : MonoBehaviour {
    public newFruitType type;
    public int getscore;

    void Enable()
    {
    }
	// Update is called once per frame
	void Update () {
        
	}

    private void OnTriggerEnter(Collider other)
    {

    }

    public enum newFruitType
    {
        PineappleNew = 1,
        StrawBerryNew = 2,
        OrangeNew = 3,
    }
}
