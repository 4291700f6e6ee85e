/*
 * Mini visualizer for spell entries. It gives its icon renderer the shared default icon material
 * once when it wakes, and on each attachment shows the icon from the attached spell's definition
 * visuals.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

using UnityUtilities.UI.Helpers;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.MiniScrollVisualizers
{
	public class MiniSpellEntryVisualizer : AMiniEntryVisualizer<SpellEntryAttachment>
	{
		#region Variables
		
		[SerializeField] private SpriteRenderer icon;
		
		#endregion

		#region Unity Lifecycle
		
		private void Awake()
		{
			// This runs once per instance, in Awake; later attachments only swap the sprite and
			// keep this material.
			icon.material = SpriteRendererHelper.GetDefaultIconMaterial();
		}

		#endregion
		
		#region Override
        
		protected override void SetAttachment(SpellEntryAttachment attachment)
		{
			base.SetAttachment(attachment);
				
			// The icon is read through the spell's definition, so entries of the same spell show
			// the same icon.
			icon.sprite = attachment.Spell.SpellDefinition.Visuals.Icon;
		}
		
		#endregion
	}
}
