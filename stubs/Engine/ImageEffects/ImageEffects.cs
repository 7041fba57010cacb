// Stand-ins for the Standard Assets image effects: switched on and off, nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class SepiaTone : MonoBehaviour
    {
    }

    public class VignetteAndChromaticAberration : MonoBehaviour
    {
    }
}
