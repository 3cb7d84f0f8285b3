using System;
using Fennelia.Pathfinding;
using Fennelia.Pathfinding.Internal.Jobs;
using Tools.Pathfinding;
using Unity.Mathematics;
using UnityEngine;
using Zenject;
using static Example.Kit;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// A pool injected with its label prefab, as its installer would bind it.
        /// </summary>
        private static T Pool<T>(GameObject prefab) where T : new()
        {
            var container = new DiContainer();
            container.BindInstance(prefab);
            var pool = new T();
            container.Inject(pool);
            return pool;
        }

        /// <summary>
        /// Spawns two node labels and a path node label, despawns the first node label, spawns
        /// again (reusing it) and moves that label, then despawns the second.
        /// </summary>
        private static Action PathfinderLabels(DiContainer container)
        {
            var nodeLabel = Prefab("Node Label");
            Add<VisualPathfinderNode>(nodeLabel, "_gCostText", Text("G", nodeLabel), "_hCostText", Text("H", nodeLabel), "_fCostText", Text("F", nodeLabel));
            var pathNodeLabel = Prefab("Path Node Label");
            Add<VisualPathfinderPathNode>(pathNodeLabel, "_travelCostText", Text("Travel Cost", pathNodeLabel));
            Asset<VisualPathfinderDebugger>("Visual Pathfinder", "_travelNodePrefab", nodeLabel, "_pathNodePrefab", pathNodeLabel).InstallBindings();

            var nodes = Pool<VisualPathfinderNode.Pool>(nodeLabel);
            var pathNodes = Pool<VisualPathfinderPathNode.Pool>(pathNodeLabel);
            return () =>
            {
                var first = nodes.Spawn(new float3(1, 0, 2), new Node { GCost = 1.25f, HCost = 2.5f });
                var second = nodes.Spawn(new float3(2, 0, 2), new Node { GCost = 3, HCost = 0.04f });
                pathNodes.Spawn(new float3(1, 0, 2), new PathNode { travelCost = 1.5f });
                nodes.Despawn(first);
                nodes.Spawn(new float3(3, 0, 2), new Node { GCost = 4, HCost = 1 }).SetPosition(new Vector2(30, 20));
                nodes.Despawn(second);
            };
        }
    }
}
