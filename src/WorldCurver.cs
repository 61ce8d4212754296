/*
 * Pushes two curvature values into global shader properties on Start, in edit mode as well, so
 * shaders reading those property names share the same bend.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldCurver : MonoBehaviour
{
    [SerializeField]
    [Range(-0.1f, 0.1f)]
    private float curveStrength = 0.003f;
    
    private float bendStrength = 0.0013f;

    private void Start()
    {
        int curve = Shader.PropertyToID("_CurveStrength");
        int bend = Shader.PropertyToID("_Curvature");

        Shader.SetGlobalFloat(curve, curveStrength);
        Shader.SetGlobalFloat(bend, bendStrength);
    }
}
