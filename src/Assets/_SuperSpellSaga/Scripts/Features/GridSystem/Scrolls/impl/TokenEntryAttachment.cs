/*
 * Attachment for a timed token placed by a creator player. Construction reads the current match
 * tick and the token lifetime from GlobalContext to set the spawn and destruction ticks, so the
 * match state model and the duration service must be registered first. Attaching to an entry
 * records the grid's owner, creates and binds a fresh token effect, and announces the token
 * through RegisterTokenSignal. Detaching unbinds the effect, clears the base state and announces
 * the token through UnregisterTokenSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl
{
	public class TokenEntryAttachment : AGridEntryAttachment
	{
		private ITokenEffect tokenEffect;

		public TokenEntryAttachment(SuperSpellPlayer creator, TokenDefinition definition, ObscuredInt level) : base(definition.ManaType)
		{
			this.Creator   = creator;
			this.Definition = definition;
			this.TokenLevel = level;
			this.ResetTimer();
		}

		#region Properties

		public override EAttachmentTypes Type { get { return EAttachmentTypes.Token; } }
		public override ObscuredInt BasePower { get { return 0; } }

		public ObscuredInt             SpawnTick          { get; private set; }
		public ObscuredInt             DestructionTick    { get; private set; }
		public SuperSpellPlayer                 Creator            { get; private set; }
		/// <summary>
		/// Set from the grid's owner on attach, so it can differ from Creator, the player who made
		/// the token.
		/// </summary>
		public SuperSpellPlayer                 Owner              { get; private set; }
		public TokenDefinition Definition      { get; private set; }
		public ObscuredInt             TokenLevel { get; private set; }
		public ObscuredBool IsConsumable => this.Definition.IsConsumable;
		#endregion
		#region Members

		public void ResetTimer()
		{
			ObscuredInt currentTick           = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;
			ObscuredInt actualTokenLifeTimeTicks = GlobalContext.GetService<SpellDurationService>().GetTokenLifeTimeTicks(this.Definition.LifeTime);
			this.SpawnTick       = currentTick;
			// For example, at tick 100 with a lifetime of 30 ticks the token spawns at 100 and is
			// due at 130. Calling ResetTimer later restarts the window from the new current tick.
			this.DestructionTick = currentTick + actualTokenLifeTimeTicks;
		}

		public override string ToString()
		{
			return string.Format("[TokenEntry - {0}]", this.Definition.Description.Name);
		}

		public override bool HasMetaInformation(EEffectMetaInformation meta)
		{
			return this.Definition.HasMeta(meta);
		}

		public override void AttachTo(IGridEntry entry)
		{
			base.AttachTo(entry);

			this.Owner = entry.Grid.Owner;
			// A new effect instance is created on each attach, so reattaching does not reuse the
			// previous effect.
			this.tokenEffect = this.Definition.InstaniateEffect();
			this.tokenEffect.AttachTo(this);
			GlobalContext.GetSignal<RegisterTokenSignal>().Dispatch(this);
		}

		public override void DetachFrom(IGridEntry entry)
		{
			this.tokenEffect.Detach();
			
			base.DetachFrom(entry);

			GlobalContext.GetSignal<UnregisterTokenSignal>().Dispatch(this);
		}
		#endregion
	}
}
