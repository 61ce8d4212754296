/*
 * Shows one numbered child on a cube and sets the cube's shared material to the original colour on
 * an update and to the missed colour when the child despawner raises Despawned. Because
 * sharedMaterial is changed, every renderer using that material changes too.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectableShapeController : MonoBehaviour
{
    [SerializeField] List<GameObject> numbers;
    [SerializeField] MeshRenderer cube;

    readonly Color32 originalColor = new Color32(139, 195, 74, 255), missedColor = new Color32(255, 193, 7, 255);
    #region UNITY_FUNCTIONS
    void Awake()
    {
        // reset shape when hit
        GetComponentInChildren<ObjectDespawner>(true).Despawned += ()
        =>
        {
            cube.sharedMaterial.color = missedColor;
        };
        cube.sharedMaterial.color = originalColor;
    }
    #endregion
    public void UpdateNumber(int index)
    {
        // An index of 5 maps to 4, the last entry used, while 0 to 4 pass through unchanged.
        index = index == 5 ? 4 : index; 
        cube.sharedMaterial.color = originalColor;
        foreach (GameObject g in numbers)
        {
            g.SetActive(false);
        }
        numbers[index].SetActive(true);
    }
}
