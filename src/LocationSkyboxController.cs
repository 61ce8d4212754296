/*
 * Sets the scene skybox in Awake. It uses the menu skybox when isMenu is set, the concrete skybox
 * for stored location 0 or when none is stored, and the wood skybox for any other index.
 */
using UnityEngine;

public class LocationSkyboxController : MonoBehaviour 
{
	[SerializeField] private Material concreteSkybox;
	[SerializeField] private Material woodSkybox;
	[SerializeField] private Material menuSkybox;
	[SerializeField] private bool isMenu;

	private void Awake()
	{
		if(isMenu)
		{
			RenderSettings.skybox = menuSkybox;
		}
		else
		{
			int locationIndex = PlayerPrefs.GetInt(DataHelper.LocationIndexKey, 0);
			RenderSettings.skybox = locationIndex == 0 ? concreteSkybox : woodSkybox;
		}
	}
}
