/*
 * Base for the small grid-entry visualizers, giving all of them one shared cast reaction: any
 * shaking stops and the cast animation plays. The spell chain and execution turn passed to OnCast
 * are not read here.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.MiniScrollVisualizers
{
	public abstract class AMiniEntryVisualizer<T> : AGridEntryVisualizer<T>
		where T : class, IGridEntryAttachment
	{
		
		#region Override

		protected override void OnCast(ISpellChain spellChain, ObscuredInt executionTurn)
		{
			shaker.StopShaking();
			animator.Cast();
		}

		#endregion
	}
}
