/*
 * An empty MonoBehaviour: attaching it adds no fields or behaviour.
 */
using UnityEngine;

namespace Tools.Capture
{
    public class EditorCameraPanner : MonoBehaviour
    {
    }
}
