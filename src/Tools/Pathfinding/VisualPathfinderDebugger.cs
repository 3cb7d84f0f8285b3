/*
 * Debug UI nodes for showing pathfinding. A shared base stores a world position and moves its
 * RectTransform by anchored position. Two node kinds show costs as text with one decimal place.
 * Each kind has a Zenject MonoMemoryPool: on spawn it activates the object, stores the world
 * position and fills the text from a pathfinder node, and on despawn it deactivates the object.
 * The ScriptableObject installer holds two prefabs but binds nothing.
 */
using Fennelia.Pathfinding;
using Fennelia.Pathfinding.Internal.Jobs;
using SongsOfConquest.Client.UI;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace Tools.Pathfinding
{
    public class AbstractVisualPathfinderNode : MonoBehaviour
    {
        /// <summary>
        /// Set by the pools on spawn. SetPosition does not read it; callers pass the anchored
        /// position separately.
        /// </summary>
        [HideInInspector] public Vector3 worldPosition;
        private RectTransform _rectTransform;
        /// <summary>
        /// Caches the RectTransform on first use, so GetComponent repeats only while the cache is
        /// null.
        /// </summary>
        private RectTransform GetRectTransform()
        {
            if (_rectTransform != null)
                return _rectTransform;
            _rectTransform = GetComponent<RectTransform>();
            return _rectTransform;
        }

        public void SetPosition(Vector2 position)
        {
            GetRectTransform().anchoredPosition = position;
        }
    }
    
    [CreateAssetMenu(fileName = "VisualPathfinderDebugger", menuName = "Installers/Debugging/Visual Pathfinder")]
    public class VisualPathfinderDebugger : ScriptableObjectInstaller<VisualPathfinderDebugger>
    {
        [SerializeField] private GameObject _travelNodePrefab;
        [SerializeField] private GameObject _pathNodePrefab;

        public override void InstallBindings()
        {
        }
    }

    public class VisualPathfinderNode : AbstractVisualPathfinderNode
    {
        public class Pool : MonoMemoryPool<float3, Node, VisualPathfinderNode>
        {
            /// <summary>
            /// Runs each time a node is taken from the pool, so every reused node gets fresh cost
            /// text rather than values from its last use.
            /// </summary>
            protected override void Reinitialize(float3 position, Node pathfinderNode, VisualPathfinderNode node)
            {
                node.gameObject.SetActive(true);
                node.worldPosition = position;
                node.Setup(pathfinderNode.GCost, pathfinderNode.HCost);
            }

            /// <summary>
            /// Despawned nodes stay alive but hidden until Reinitialize activates them again.
            /// </summary>
            protected override void OnDespawned(VisualPathfinderNode node)
            {
                node.gameObject.SetActive(false);
            }
        }
        
        [SerializeField] private UITextMesh _gCostText;
        [SerializeField] private UITextMesh _hCostText;
        [SerializeField] private UITextMesh _fCostText;

        /// <summary>
        /// F1 gives one decimal. Example: g 1.5 and h 2 show "1.5", "2.0" and "3.5".
        /// </summary>
        public void Setup(float gCost, float hCost)
        {
            _gCostText.Text = $"{gCost:F1}";
            _hCostText.Text = $"{hCost:F1}";
            // f is computed here as g plus h, not read from the pathfinder node.
            var fCost = gCost + hCost;
            _fCostText.Text = $"{fCost:F1}";
        }
    }
    
    public class VisualPathfinderPathNode : AbstractVisualPathfinderNode
    {
        public class Pool : MonoMemoryPool<float3, PathNode, VisualPathfinderPathNode>
        {
            /// <summary>
            /// Only travelCost is taken from the path node; the position comes from the separate
            /// spawn argument.
            /// </summary>
            protected override void Reinitialize(float3 position, PathNode pathfinderNode, VisualPathfinderPathNode node)
            {
                node.gameObject.SetActive(true);
                node.worldPosition = position;
                node.Setup(pathfinderNode.travelCost);
            }

            protected override void OnDespawned(VisualPathfinderPathNode node)
            {
                node.gameObject.SetActive(false);
            }
        }
        
        [SerializeField] private UITextMesh _travelCostText;

        public void Setup(float travelCost)
        {
            _travelCostText.Text = $"{travelCost:F1}";
        }
    }
}
