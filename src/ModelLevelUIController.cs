/*
 * Keeps one static ModelLevelInterface instance that any code can read or replace through
 * ModelLevelImpl.
 */
using UnityEngine;

public class ModelLevelUIController
{
    private static ModelLevelInterface modelLevelImpl = null;

    public static ModelLevelInterface ModelLevelImpl
    {
        get
        {
			return modelLevelImpl;
        }
		set
		{
			modelLevelImpl = value;
		}
    }
}
