/*
 * Pushes dents into MeshDeformer objects by raycasting from the main camera. A ray is cast every
 * frame while the left mouse button is held. Every 2.5 seconds a ray is also cast at a random
 * screen point with a random force, and MeshDeformed is then raised.
 */
using UnityEngine;
using System.Collections;

public class MeshDeformerInput : MonoBehaviour 
{
	public event System.Action MeshDeformed;
	private Camera mainCamera;
	[SerializeField] private float force       = 10f;
	[SerializeField] private float forceOffset = 0.1f;
	/// <summary>
	/// A single cached WaitForSeconds serves both the initial delay and each wait inside the loop.
	/// </summary>
	private WaitForSeconds waitForSeconds = new WaitForSeconds(2.5f);

	private void Start()
	{
		mainCamera = Camera.main;
		StartCoroutine(RandomRay());
	}

	private void Update()
	{
		if(Input.GetMouseButton(0)) 
		{
			HandleInput();
		}
	}

	private void HandleInput()
	{
		Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		Raycast(ray, out hit, force);
	}

	private IEnumerator RandomRay()
	{
		yield return waitForSeconds;
		
		while(true)
		{
			Ray ray = mainCamera.ScreenPointToRay(new Vector3(Random.Range(0,Screen.width), Random.Range(0,Screen.height),0));
			// Integer Random.Range excludes its upper bound, so the forces run from 20 to 39.
			int randomforce = Random.Range (20, 40);
			RaycastHit hit;
			Raycast(ray, out hit, randomforce);
			// Raised after every random ray, whether or not it hit a deformer.
			OnMeshDeformed();
			yield return waitForSeconds;
		}
	}

	private void Raycast(Ray ray, out RaycastHit hit, float force)
	{
		if (Physics.Raycast(ray, out hit)) 
		{ 
			var deformer = hit.collider.GetComponent<MeshDeformer>();
			
			if(deformer) 
			{ 
				Vector3 point = hit.point;
				// Before the force is applied, the point is moved off the surface along its normal
				// by forceOffset.
				point += hit.normal * forceOffset;
				deformer.AddDeformingForce(point, force);
			}
		}
	}

	private void OnMeshDeformed()
	{
		var handler = MeshDeformed;
		if(handler != null) handler();
	}
}
