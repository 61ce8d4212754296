// Stand-in for RippleEffect, a camera image effect (a renderer's part): a plain MonoBehaviour whose
// enabled state is kept.
using UnityEngine;

public class RippleEffect : MonoBehaviour
{
}
