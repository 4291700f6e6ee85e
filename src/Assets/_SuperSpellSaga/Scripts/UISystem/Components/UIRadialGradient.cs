/*
 * Extends UIGradient by also writing the radial centre offsets, 0..1 on each axis, into the
 * material each time it is rebuilt.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    [ExecuteInEditMode]
    public class UIRadialGradient : UIGradient
    {
        [SerializeField, Range(0, 1)]
        private float centerOffsetX;

        [SerializeField, Range(0, 1)]
        private float centerOffsetY;

        public override Material GetModifiedMaterial(Material baseMaterial)
        {
            var modifiedMat = base.GetModifiedMaterial(baseMaterial);

            modifiedMat.SetFloat("_CenterOffsetX", centerOffsetX);
            modifiedMat.SetFloat("_CenterOffsetY", centerOffsetY);
            return modifiedMat;
        }
    }
}
