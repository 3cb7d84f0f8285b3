/*
 * A component exposing an inspector-set padding through the layout interface, for the distributor
 * to read.
 */
using UnityEngine;

namespace Tools
{
    public class ObjectDistributorLayout : MonoBehaviour, IObjectDistributorLayout
    {
        [SerializeField] private float _padding;
        public float padding => _padding;
    }
}
