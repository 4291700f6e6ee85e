/*
 * Holds one spawned Spine UI character and drives its tint and a single float material parameter
 * from serialized fields that an Animator can animate. Start checks the material parameter and
 * creates a private material copy. SetCharacter replaces the current character, hands it to a
 * HeroAnchor, and assigns the copy. Each time animation properties are applied, UpdateMaterial
 * pushes the color and parameter value onto the character's skeleton. Start must run before
 * SetCharacter for the material copy to be assigned.
 */
using Galbezo.Scripts.Logger;

using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets
{
	/// <inheritdoc />
	/// <summary>
	/// Utility component that will maintain a UI character instance and allows animating on it
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class AnimateableUICharacter : UIBehaviour
	{
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AnimateableUICharacter));

		[SerializeField]
		private HeroAnchor heroAnchor;
		[SerializeField]
		private Material   material;
		[SerializeField]
		private string     materialParameterName;
		[SerializeField]
		private float      materialParameterValue;
		[SerializeField]
		private Color      color = Color.white;

		private UISpineCharacter  widget;
		private Material          materialInstance;
		private bool              animateMaterial;


		protected override void Start()
		{
			base.Start();

			// Animating stays on when no material is assigned. In that case UpdateMaterial sets
			// the parameter on whatever material the skeleton already has.
			animateMaterial = !string.IsNullOrEmpty(materialParameterName);

			if (material != null && !material.HasProperty(materialParameterName))
			{
				animateMaterial = false;
				LOGGER.LogWarning("Material '{0}' does not have a parameter called '{1}'!", material.name, materialParameterName);
			}

			// Create material instance to set attributes at
			if (material != null)
			{
				// The copy keeps SetFloat calls from changing the shared material asset.
				materialInstance = new Material(material);
			}
		}


		public void SetCharacter(CharacterDefinition definition)
		{
			DestroyCharacter();

			// The character is parented under this transform without keeping its world position;
			// HeroAnchor then repositions it.
			widget = Instantiate(definition.UiSpinePrefab, this.transform, false);
			heroAnchor.SetHero(widget);

			if (materialInstance != null)
			{
				widget.Skeleton.material = materialInstance;
				UpdateMaterial();
			}
		}


		public void DestroyCharacter()
		{
			if (widget != null)
			{
				Destroy(widget.gameObject);
				widget = null;
			}
		}


		protected override void OnDidApplyAnimationProperties()
		{
			base.OnDidApplyAnimationProperties();

			// Unity calls this after the Animator writes animated fields, so animated color and
			// parameter values reach the skeleton here.
			UpdateMaterial();
		}


		private void UpdateMaterial()
		{
			if (widget != null)
			{
				widget.Skeleton.color = color;

				if (animateMaterial)
				{
					widget.Skeleton.material.SetFloat(materialParameterName, materialParameterValue);
					// The material is marked dirty so the graphic rebuilds with the new parameter
					// value.
					widget.Skeleton.SetMaterialDirty();
				}
			}
		}
	}
}
