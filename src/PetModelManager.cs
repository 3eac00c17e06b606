/*
 * SharedPetModelManager creates the single instance on a persistent object the first time it is
 * called. 3-D prefabs are cached in m_Loaded by pet id. LoadPetAsset fills the cache
 * asynchronously when run as a coroutine, and Prefab loads synchronously on a miss or a null
 * entry. Spine models bypass the cache and are loaded from Resources every time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pet models: loaded on demand from Resources "Pet/Pet_&lt;id&gt;" (3-D, carrying PetModelCtrl)
/// or "Pet/PetSpine_&lt;id&gt;" (Spine), and kept once loaded.
/// </summary>
public class PetModelManager : MonoBehaviour
{
    private static PetModelManager s_instance;
    private readonly Dictionary<int, GameObject> m_Loaded = new Dictionary<int, GameObject>();

    public static PetModelManager SharedPetModelManager()
    {
        if (s_instance == null)
        {
            GameObject go = new GameObject("PetModelManager");
            DontDestroyOnLoad(go);
            s_instance = go.AddComponent<PetModelManager>();
        }
        return s_instance;
    }

    /// <summary>
    /// Also true when the stored prefab is null, such as after a load that found nothing.
    /// </summary>
    public bool IsLoadPetModel(int petId) { return m_Loaded.ContainsKey(petId); }

    public bool IsAllPetLoaded()
    {
        // Checks consecutive ids from ItemID.PetOne; a count of 3 checks PetOne, PetOne+1 and
        // PetOne+2.
        int count = PetManager.instance.PetCount;
        for (int i = 0; i < count; i++)
        {
            if (!IsLoadPetModel((int)ItemID.PetOne + i)) return false;
        }
        return true;
    }

    public IEnumerator LoadPetAsset(int petId)
    {
        ResourceRequest request = Resources.LoadAsync<GameObject>("Pet/Pet_" + petId);
        yield return request;
        // The result is stored even when null; Prefab retries such entries later.
        m_Loaded[petId] = request.asset as GameObject;
    }

    private GameObject Prefab(int petId)
    {
        GameObject prefab;
        // A null cached entry counts as a miss and is loaded again synchronously.
        if (!m_Loaded.TryGetValue(petId, out prefab) || prefab == null)
        {
            prefab = Resources.Load<GameObject>("Pet/Pet_" + petId);
            m_Loaded[petId] = prefab;
        }
        return prefab;
    }

    /// <summary>A new copy of the pet's 3-D model, named after where it is shown.</summary>
    public GameObject GetPetModel(int petId, ModelType type)
    {
        GameObject pet = Instantiate(Prefab(petId));
        pet.name = "Pet_" + petId + "_" + type;
        // PetModelCtrl is added only when the prefab does not already carry one.
        if (pet.GetComponent<PetModelCtrl>() == null) pet.AddComponent<PetModelCtrl>();
        return pet;
    }

    public GameObject getPetSpine(int petId)
    {
        GameObject pet = Instantiate(Resources.Load<GameObject>("Pet/PetSpine_" + petId));
        pet.name = "PetSpine_" + petId;
        return pet;
    }
}
