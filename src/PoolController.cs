/*
 * Keeps spare game pieces in three lists, one per kind, and fills them on Awake from
 * elementsSettings. Each settings entry's type decides which list its prefab copies go into, and
 * every copy gets its pool parent and an OnReturnToPool handler that adds it back to that list.
 * The getters take pieces out of a list. For bears, a new one is made from the first settings
 * entry when none of the requested kind is left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PoolController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it only after this object's Awake has run.
    /// </summary>
    public static PoolController Instance;

    /// <summary>
    /// For an entry with two prefabs whose countElements are 3 and 2, Init makes five objects in
    /// that entry's list.
    /// </summary>
    public List<PoolElementSettings> elementsSettings = new List<PoolElementSettings>();

    /// <summary>
    /// The three lists hold only pieces that are free to hand out. Getters remove pieces, and
    /// OnReturnToPool handlers add them back.
    /// </summary>
    List<GameObject> generatedBears = new List<GameObject>();
    List<GameObject> generatedCrystalls = new List<GameObject>();
    List<GameObject> generatedJars = new List<GameObject>();

    public void Awake()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
        for (int i = 0; i < elementsSettings.Count; i++)
        {
            for (int j = 0; j < elementsSettings[i].elements.Count; j++)
            {
                for (int k = 0; k < elementsSettings[i].elements[j].countElements; k++)
                {
                    GameObject element = Instantiate(elementsSettings[i].elements[j].prefab);
                    switch (elementsSettings[i].type)
                    {
                        case TypeElement.Bear:

                            element.GetComponent<C_Bear>().poolParent = elementsSettings[i].parent;
                            element.GetComponent<C_Bear>().SetPoolParent();

                            // The delegate captures this element, so each time the piece raises
                            // OnReturnToPool, it is added back to generatedBears.
                            element.GetComponent<C_Bear>().OnReturnToPool += delegate ()
                            {
                                generatedBears.Add(element);
                            };
                            generatedBears.Add(element);
                            break;
                        case TypeElement.Crystall:

                            element.GetComponent<C_PowerUp>().poolParent = elementsSettings[i].parent;
                            element.GetComponent<C_PowerUp>().SetPoolParent();

                            element.GetComponent<C_PowerUp>().OnReturnToPool += delegate ()
                            {
                                generatedCrystalls.Add(element);
                            };
                            generatedCrystalls.Add(element);
                            break;
                        case TypeElement.Jar:

                            element.GetComponent<C_Jar>().poolParent = elementsSettings[i].parent;
                            element.GetComponent<C_Jar>().SetPoolParent();

                            element.GetComponent<C_Jar>().OnReturnToPool += delegate ()
                            {

                                generatedJars.Add(element);
                            };
                            generatedJars.Add(element);
                            break;
                    }
                }
            }
        }
    }
    public GameObject GetBearFromPool(int id)
    {
        GameObject needBear = null;
        // Collects the free bears whose m_data.m_BearType equals id.
        List<GameObject> resultSearch = generatedBears.FindAll(delegate (GameObject bear) { return bear.GetComponent<C_Bear>().m_data.m_BearType == id; });
        {
            if (resultSearch.Count > 0)
            {
                needBear = generatedBears.First(delegate (GameObject bear) { return bear.GetComponent<C_Bear>().m_data.m_BearType == id; });
                generatedBears.Remove(needBear);
                needBear.GetComponent<C_Bear>().inPool = false;
            }
            else
            {
                // Assumes elementsSettings[0] holds the bear prefabs, indexed by bear type: id 2
                // makes elements[2].prefab. An id outside that list throws.
                needBear = Instantiate(elementsSettings[0].elements[id].prefab);
                needBear.GetComponent<C_Bear>().poolParent = elementsSettings[0].parent;
                needBear.GetComponent<C_Bear>().SetPoolParent();

                needBear.GetComponent<C_Bear>().OnReturnToPool += delegate ()
                {
                    generatedBears.Add(needBear);
                };
                needBear.GetComponent<C_Bear>().inPool = false;
            }
        }

        // Only bears are activated here. The jar and power-up getters leave the active state as it
        // is.
        needBear.SetActive(true);
        return needBear;
    }

    public GameObject GetJarFromPool()
    {

        // First() throws InvalidOperationException on an empty list, and no new jar is made.
        GameObject jar = generatedJars.First();
        generatedJars.Remove(jar);

        return jar;
    }

    public GameObject GetPowerUpFromPool()
    {

        // Indexing an empty list throws ArgumentOutOfRangeException.
        GameObject powerUp = generatedCrystalls[0];
        generatedCrystalls.Remove(powerUp);

        return powerUp;
    }
}
