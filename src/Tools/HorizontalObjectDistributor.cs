/*
 * Lays this object's direct children out in rows. Along local x, each child's measured left edge
 * follows the previous child's right edge plus spacing.x. Rows step along local z by spacing.y,
 * and y is set to 0. Once a row has content, a child named "break" in any letter case starts a new
 * row, and so does reaching the maximum width when it is positive. A child's width comes from its
 * renderers on this object's layer, excluding emission, fx, particle and selection-ignored ones.
 * An optional layout component widens it by padding.
 */
using System.Collections.Generic;
using System.Linq;
using Fennelia.Selection;
using SongsOfConquest.Client;
using Unity.Mathematics;
using UnityEngine;

namespace Tools
{
    public class HorizontalObjectDistributor : MonoBehaviour
    {
        [SerializeField] private float2 _spacing = 1;
        [SerializeField] private float _maxWidth;

        public void Distribute()
        {
            // The children are copied into a list first, then walked in sibling order.
            var children = new List<Transform>();
            for (var i = 0; i < transform.childCount; i++)
            {
                children.Add(transform.GetChild(i));
            }

            var distance = 0.0f;
            var rows = 0;
            foreach (var child in children)
            {
                if (distance > 0 && child.name.ToLower() == "break")
                {
                    rows++;
                    distance = 0;
                    continue;
                }
                
                var bounds = GetTotalBounds(child);
                // pivotOffset is the distance from the pivot to the left edge of the bounds, so
                // adding the running distance puts the left edge there. Example: pivot x 5, bounds
                // min x 3, distance 4 gives pos.x 6.
                var pivotOffset = child.position.x - bounds.min.x;
                var width = bounds.max.x - bounds.min.x;
                var pos = child.localPosition;
                pos.x = pivotOffset + distance;
                // Example: width 2 and spacing.x 1 move the running distance from 4 to 7.
                distance += width + _spacing.x;
                pos.y = 0;
                pos.z = rows * _spacing.y;
                // The check runs after this child is placed, so the child that reaches the limit
                // stays on the current row and the next child starts the new one.
                if (_maxWidth > 0 && distance >= _maxWidth)
                {
                    rows++;
                    distance = 0;
                }
                child.localPosition = pos;
            }
        }

        private Bounds GetTotalBounds(Transform child)
        {
            var childRenderers = child.GetComponentsInChildren<Renderer>(true).Where(x => 
                x.gameObject.layer.Equals(gameObject.layer) 
                && x.GetComponent<EmissionController>() == null
                && !x.gameObject.name.ToLower().Contains("emission")
                && !x.gameObject.name.ToLower().Contains("fx")
                && x.GetComponent<SelectableIgnoreBehavior>() == null
                && x.GetComponent<ParticleSystem>() == null
                ).ToArray();
            // An empty Bounds has zero size at the child's position, so such a child only takes up
            // the spacing.
            if (!childRenderers.Any()) return new Bounds(child.position, Vector3.zero);
            
            var bounds = new Bounds();
            for (var i = 0; i < childRenderers.Length; i++)
            {
                // The first renderer's bounds seed the total, because Encapsulate on a default
                // Bounds would also pull in the origin.
                if (i == 0)
                {
                    bounds = childRenderers[i].bounds;
                    continue;
                }
                bounds.Encapsulate(childRenderers[i].bounds);
            }

            var padding = 0.0f;
            var layout = child.GetComponent<IObjectDistributorLayout>();
            if (layout != null)
            {
                padding = layout.padding;
            }
            // Setting size keeps the centre, so padding is added on both sides of x only. Example:
            // width 4 with padding 0.5 becomes 5.
            bounds.size = new Vector3(bounds.size.x + padding * 2, bounds.size.y, bounds.size.z);
            return bounds;
        }
    }
}
