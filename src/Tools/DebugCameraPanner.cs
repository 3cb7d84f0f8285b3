/*
 * A component that only logs one fixed message at Start; its per-frame Update does nothing.
 */
using UnityEngine;

namespace Tools
{
    public class DebugCameraPanner : MonoBehaviour
    {
        private void Start()
        {
            Debug.Log("Debug Camera Controller needs fixing to work with the new input system");
        }

        private void Update()
        {
        }
    }
}
