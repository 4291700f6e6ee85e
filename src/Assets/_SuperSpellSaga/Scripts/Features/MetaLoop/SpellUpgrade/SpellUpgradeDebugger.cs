/*
 * Debug component that opens the spell upgrade dialog with a fabricated upgrade result. It runs
 * after a configurable delay on Start, or on demand from the context menu. It copies a random
 * spell definition and can replace its detail entries with random categories. It then wraps the
 * copy in a level 1 SpellVO owned by a new spell tree and the active character, and dispatches the
 * dialog signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade
{
	public class SpellUpgradeDebugger : MonoBehaviour
	{
		[SerializeField]
		SpellDefinition[] spells;
		[SerializeField]
		SpellTreeDefinition spellTreeDefinition;
		[SerializeField]
		bool fakeDetails;

		[SerializeField]
		SpellDetailsCategoryDefinition[] categoriesToUse;

		[SerializeField]
		float delay = 0.5f;
		[SerializeField]
		int detailEntries = 3;

		public void Start()
		{
			// Invoke looks the method up by its string name, so renaming DebugIt breaks this call.
			this.Invoke("DebugIt", this.delay);
		}

		[ContextMenu("Debug it")]
		public void DebugIt()
		{
			var spellTreeSpell = new SpellTreeSpell();
			// Random.Range with ints excludes the upper bound, so the index stays within the
			// array. An empty array makes the index 0 and the access throw.
			var spell = Instantiate(this.spells[Random.Range(0, this.spells.Length)]);

			if (this.fakeDetails)
			{
				// The edit only touches the instantiated copy, not the referenced asset.
				spell.Description.DetailEntries.Clear();

				for (int i = 0; i < this.detailEntries; i++)
				{
					spell.Description.DetailEntries.Add(SpellDetailsEntry.Create(
						this.categoriesToUse[Random.Range(0, this.categoriesToUse.Length)], "42"));
				}
			}

			spellTreeSpell.spell = spell;

			var spellVo = new SpellVO("dummy", spellTreeSpell);
			
			spellVo.Owner = new SpellTreeVO(this.spellTreeDefinition);
			// The owner chain gives the spell a tree and a character, read from the active
			// profile.
			spellVo.Owner.Owner = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter;
			
			// Fixed sample values: level 1, 30 spell points and 120 earned hero XP.
			spellVo.Level = 1;
			spellVo.SpellPoints = 30;
			var context = new SpellUpgradeDialogContext();
			context.UpgradeResult = new SpellUpgradeResult();
			context.UpgradeResult.Spell = spellVo;
			context.UpgradeResult.EarnedHeroXp = 120;

			GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<SpellUpgradeDialog>(context);
		}
	}
}
