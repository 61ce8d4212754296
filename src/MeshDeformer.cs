using UnityEngine;

/// <summary>
/// Pushes the menu cube's vertices away from a poked point; each vertex is held by a damped spring
/// to its original place, so the mesh wobbles back into shape.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class MeshDeformer : MonoBehaviour
{
    [SerializeField] private float springForce = 20f;
    [SerializeField] private float damping = 5f;
    private Mesh mesh;
    private Vector3[] originalVertices, displacedVertices, vertexVelocities;

    private void Awake()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        originalVertices = mesh.vertices;
        displacedVertices = (Vector3[])originalVertices.Clone();
        vertexVelocities = new Vector3[originalVertices.Length];
    }

    private void Update()
    {
        float dt = Time.deltaTime;

        for (int i = 0; i < displacedVertices.Length; i++)
        {
            Vector3 velocity = vertexVelocities[i] - (displacedVertices[i] - originalVertices[i]) * springForce * dt;
            vertexVelocities[i] = velocity * (1f - damping * dt);
            displacedVertices[i] += vertexVelocities[i] * dt;
        }

        mesh.vertices = displacedVertices;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// The push on a vertex falls off with the square of its distance from the point.
    /// </summary>
    public void AddDeformingForce(Vector3 point, float force)
    {
        point = transform.InverseTransformPoint(point);

        for (int i = 0; i < displacedVertices.Length; i++)
        {
            Vector3 pointToVertex = displacedVertices[i] - point;
            float attenuatedForce = force / (1f + pointToVertex.sqrMagnitude);
            vertexVelocities[i] += pointToVertex.normalized * attenuatedForce * Time.deltaTime;
        }
    }
}
