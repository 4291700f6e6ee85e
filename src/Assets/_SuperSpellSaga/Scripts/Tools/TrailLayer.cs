/*
 * Applies the serialized sorting layer name and order to the attached TrailRenderer once, at
 * Start; changing the fields later has no effect until the component starts again.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Tools
{
    [RequireComponent(typeof(TrailRenderer))]
    public class TrailLayer : MonoBehaviour
    {
        [SerializeField]
        private int layerOrder;
        [SerializeField]
        private String layerName = "VFX";

        void Start()
        {
            TrailRenderer rootObjectRenderer = GetComponent<TrailRenderer>();
            rootObjectRenderer.sortingLayerName = layerName;
            rootObjectRenderer.sortingOrder = layerOrder;
        }
    }
}
