/*
 * Gives a UI Graphic its own copy of its material, with the gradient's start and end colors and
 * offsets written into shader properties. The Graphic calls GetModifiedMaterial whenever it
 * rebuilds its material, so marking the material dirty is how changes reach the shader. The same
 * copy is reused for every rebuild.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIGradient : UIBehaviour, IMaterialModifier
{
    [SerializeField]
    private Color startColor = Color.white;

    [SerializeField]
    private Color endColor = Color.black;

    [SerializeField, Range(0, 1)]
    private float startOffset = 0f;

    [SerializeField, Range(0, 1)]
    private float endOffset = 0f;

    /// <summary>
    /// Copied from the first base material seen. Later base materials are ignored, because only the
    /// properties are rewritten.
    /// </summary>
    private Material materialInstance;

    public Color StartColor
    {
        get { return startColor; }
        set
        {
            startColor = value;
            // Setters mark the material dirty so new values reach the material.
            Graphic.SetMaterialDirty();
        }
    }

    public Color EndColor
    {
        get { return endColor; }
        set
        {
            endColor = value;
            Graphic.SetMaterialDirty();
        }
    }

    public float StartOffset
    {
        get { return startOffset; }
        set
        {
            startOffset = value;
            Graphic.SetMaterialDirty();
        }
    }

    public float EndOffset
    {
        get { return endOffset; }
        set
        {
            endOffset = value;
            Graphic.SetMaterialDirty();
        }
    }

    private Graphic graphic;
    /// <summary>
    /// Looks up the Graphic on the same GameObject on first use.
    /// </summary>
    public Graphic Graphic
    {
        get
        {
            if (graphic == null)
            {
                graphic = GetComponent<Graphic>();
            }
            return graphic;
        }
    }

    public virtual Material GetModifiedMaterial(Material baseMaterial)
    {
        var localMaterial = baseMaterial;

        if (materialInstance == null)
        {
            // HideAndDontSave keeps the runtime copy out of the hierarchy and out of saved scenes.
            materialInstance = new Material(localMaterial)
            {
                hideFlags = HideFlags.HideAndDontSave
            };
        }
        materialInstance.SetColor("_StartColor", startColor);
        materialInstance.SetColor("_EndColor", endColor);
        materialInstance.SetFloat("_StartOffset", startOffset);
        materialInstance.SetFloat("_EndOffset", endOffset);
        return materialInstance;
    }

    /// <summary>
    /// Animation writes the serialized fields directly, bypassing the property setters, so this
    /// marks the material dirty for those changes.
    /// </summary>
    protected override void OnDidApplyAnimationProperties()
    {
        base.OnDidApplyAnimationProperties();
        Graphic.SetMaterialDirty();
    }
}
