/*
 * Lazily created singleton holding the PriviVelInf passed to initialize. The private constructor
 * forces all access through getInstance.
 */
using UnityEngine;


/* 
 *游戏中引入的全局变量 
 * 
 * 
 */

public class PriviVelManager
{
    private static PriviVelManager instance;

    /// <summary>
    /// Null until initialize runs.
    /// </summary>
    public PriviVelInf mInf;

    public void initialize(PriviVelInf inf)
    {
        mInf = inf;
    }
    private PriviVelManager()
    {
    }
    public static PriviVelManager getInstance()
    {

        if (instance == null)
        {
            instance = new PriviVelManager();

        }

        return instance;
    }


}
