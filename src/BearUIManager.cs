/*
 * Lazily created singleton that holds the BearUIInf reference passed to initialize.
 */
using UnityEngine;


public class BearUIManager
{
    private static BearUIManager instance;

    /// <summary>
    /// Null until initialize is called.
    /// </summary>
    public BearUIInf mInf;


    public void initialize(BearUIInf inf)
    {
        mInf = inf;
    }
    private BearUIManager()
    {

    }
    public static BearUIManager getInstance()
    {

        if (instance == null)
        {
            instance = new BearUIManager();
        }
        return instance;
    }

}
