/*
 * Gives the first child renderer the concrete material when the stored location index is 0, which
 * is also the default when none is stored, and the wood material otherwise.
 */
using UnityEngine;

public class LocationGridController : MonoBehaviour 
{
	[SerializeField] private Material concreteMaterial;
	[SerializeField] private Material woodMaterial;
	private Renderer rend;

	private void Start()
	{
		rend = GetComponentInChildren<Renderer>();
		int locationIndex = PlayerPrefs.GetInt(DataHelper.LocationIndexKey);
		rend.material = locationIndex == 0 ? concreteMaterial : woodMaterial;
	}
}
