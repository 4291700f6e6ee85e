/*
 * Mini visualizer for mana entries. After the base attachment handling runs, it shows the attached
 * mana type's mini-grid icon as the background sprite.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.MiniScrollVisualizers
{
	public class MiniManaEntryVisualizer : AMiniEntryVisualizer<ManaEntryAttachment>
	{
		#region Variables
		
		[SerializeField] private SpriteRenderer manaBackground;
        
		#endregion
        
		#region Override
        
		protected override void SetAttachment(ManaEntryAttachment attachment)
		{
			base.SetAttachment(attachment);

			// The background is reassigned on every SetAttachment, so a visualizer reused for
			// another mana entry shows the new type's icon.
			manaBackground.sprite = attachment.ManaType.MiniGridIcon;
		}
        
		#endregion
	}
}
