/*
 * Wires the spell system into the binder: it creates each model once, registers models and
 * services, and binds signals to commands that are handed those same model instances. A command
 * that changes a model therefore changes the state that the bound model and its service expose.
 * Three commands are bound to MatchTickSignal, for the cast queue, active spell effects and
 * tokens, so each tick reaches all three. The only inspector value, the duration definition, goes
 * into SpellDurationService.
 */
#region using
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Commands;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Commands;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication;
using UnityEngine;
#endregion

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Config
{
    /// <summary>
    /// Config asset whose only behavior is the Bind override, which registers the whole spell
    /// system in one pass.
    /// </summary>
    [CreateAssetMenu(fileName = "Config_SpellSystem", menuName = "SuperSpellSaga/Configuration/Spell System Config", order = 1)]
    public class SpellSystemConfig : AConfigDefinition
    {
        #region inspector
        /// <summary>
        /// Inspector-assigned duration data; it is the only per-asset value Bind reads, and it is
        /// passed straight to SpellDurationService.
        /// </summary>
        [SerializeField]
        private SpellDurationDefinitions durationDefinition;
        #endregion
        public override void Bind(GameUtilities.Communication.Registries.api.IBinder binder)
        {
            // This one MatchCastModel is shared by the model binding, MatchCastService and both
            // cast queue commands below, so they all work on the same queue state.
            var matchCastModel = new MatchCastModel();
            binder.BindModel<IMatchCastModel>(matchCastModel);
            binder.BindService<MatchCastService>(new MatchCastService(matchCastModel));

            // Local reference to GlobalContext.Signals; some bindings below call
            // GlobalContext.GetSignal instead.
            var signals = GlobalContext.Signals;

            // The create and activate commands take no constructor arguments, unlike the
            // model-backed commands further down.
            binder.SignalBinder.BindCommand<ISpellChain>(
                signals.Get<CreateSpellSignal>(),
                new CreateSpellCommand()
            );

            binder.SignalBinder.BindCommand<SpellCastVO>(
                signals.Get<ActivateSpellSignal>(),
                new ActivateSpellCommand()
            );

            binder.BindService<SpellEffectService>(new SpellEffectService());
            binder.BindService<SpellDurationService>(new SpellDurationService(durationDefinition));

            // Casts enter the shared queue through this signal, and the tick-bound
            // UpdateCastQueueCommand below works on that same queue each match tick.
            binder.SignalBinder.BindCommand<SpellCastVO>(
                signals.Get<AddSpellToCastQeueSignal>(),
                new AddSpellToCastQueueCommand(matchCastModel)
            );

            // MatchTickSignal is bound without a payload type here; two more commands are bound to
            // it later, for active effects and tokens.
            binder.SignalBinder.BindCommand(
                GlobalContext.GetSignal<MatchTickSignal>(),
                new UpdateCastQueueCommand(matchCastModel)
            );

            binder.SignalBinder.BindCommand<SpellCastVO>(
                signals.Get<SpellCastStartedSignal>(),
                new SpellCastStartedCommand()
            );

            // The cast speed, spell power, charge bar and heal effect blocks share one pattern: a
            // model bound under its interface, plus add and remove commands whose signals carry a
            // SuperSpellPlayer and the modifier, both given that model.
            var castSpeedModel = new CastSpeedModifierModel();

            binder.BindModel<ICastSpeedModifierModel>(castSpeedModel);

            binder.SignalBinder.BindCommand<SuperSpellPlayer, CastSpeedModifier>(
                GlobalContext.GetSignal<AddCastSpeedModifierSignal>(),
                new AddCastSpeedModifierCommand(castSpeedModel)
            );

            binder.SignalBinder.BindCommand<SuperSpellPlayer, CastSpeedModifier>(
                GlobalContext.GetSignal<RemoveCastSpeedModifierSignal>(),
                new RemoveCastSpeedModifierCommand(castSpeedModel)
            );

            var spellPowerModifierModel = new SpellPowerModifierModel();

            binder.BindModel<ISpellPowerModifierModel>(spellPowerModifierModel);

            // Spell power modifiers travel as the generic IModifier over ObscuredInt rather than a
            // dedicated modifier type like the other three families.
            binder.SignalBinder.BindCommand<SuperSpellPlayer, GameUtilities.ModifierAPI.api.IModifier<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>>(
                GlobalContext.GetSignal<AddSpellPowerModifierSignal>(),
                new AddSpellPowerModifierCommand(spellPowerModifierModel)
            );

            binder.SignalBinder.BindCommand<SuperSpellPlayer, GameUtilities.ModifierAPI.api.IModifier<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>>(
                GlobalContext.GetSignal<RemoveSpellPowerModifierSignal>(),
                new RemoveSpellPowerModifierCommand(spellPowerModifierModel)
            );

            var chargeBarModifierModel = new ChargeBarModifierModel();

            binder.BindModel<IChargeBarModifierModel>(chargeBarModifierModel);

            binder.SignalBinder.BindCommand<SuperSpellPlayer, ChargeBarModifier>(
                GlobalContext.GetSignal<AddChargeBarModifierSignal>(),
                new AddChargeBarModifierCommand(chargeBarModifierModel)
            );

            binder.SignalBinder.BindCommand<SuperSpellPlayer, ChargeBarModifier>(
                GlobalContext.GetSignal<RemoveChargeBarModifierSignal>(),
                new RemoveChargeBarModifierCommand(chargeBarModifierModel)
            );

            var healEffectModifierModel = new HealEffectModifierModel();

            binder.BindModel<IHealEffectModifierModel>(healEffectModifierModel);

            binder.SignalBinder.BindCommand<SuperSpellPlayer, AHealEffectModifier>(
                GlobalContext.GetSignal<AddHealEffectModifierSignal>(),
                new AddHealEffectModifierCommand(healEffectModifierModel)
            );

            binder.SignalBinder.BindCommand<SuperSpellPlayer, AHealEffectModifier>(
                GlobalContext.GetSignal<RemoveHealEffectModifierSignal>(),
                new RemoveHealModifierCommand(healEffectModifierModel)
            );

            // Every effect command below receives this one model instance, so setting, updating,
            // cancelling and stopping effects all act on the same effect state.
            var activeSpellEffectModel = new ActiveSpellEffectModel();


            binder.BindModel<IActiveSpellEffectModel>(activeSpellEffectModel);

            binder.SignalBinder.BindCommand<ActiveSpell>(
                signals.Get<SetActiveSpellEffectSignal>(),
                new SetActiveSpellEffectCommand(activeSpellEffectModel)
            );

            // The match finished signal carries a MatchResultVO, but the command is bound
            // parameterless, so it runs without seeing the result.
            binder.SignalBinder.BindParameterlessCommand<MatchSystem.VOs.MatchResultVO>(
                GlobalContext.GetSignal<MatchFinishedSignal>(),
                new StopAllActiveSpellsCommand(activeSpellEffectModel)
            );


            // This single instance is bound to both the cancel signal, with a SuperSpellPlayer,
            // and PlayerReceivedDamageSignal, with a PlayerDamageVO, so one object handles both
            // payload types.
            var cancelSpellEffectCommand = new CancelActiveSpellEffectCommand(activeSpellEffectModel);

            binder.SignalBinder.BindCommand<SuperSpellPlayer>(
                signals.Get<CancelActiveSpellEffectSignal>(),
                cancelSpellEffectCommand
            );

            binder.SignalBinder.BindCommand(
                GlobalContext.GetSignal<MatchTickSignal>(),
                new UpdateActiveSpellEffectsCommand(activeSpellEffectModel)
            );

            binder.SignalBinder.BindCommand<PlayerDamageVO>(
                GlobalContext.GetSignal<PlayerReceivedDamageSignal>(),
                cancelSpellEffectCommand
            );

            // Blocked spells get a separate CancelActiveSpellEffectCommand instance over the same
            // model, making DamageBlockVO a third payload type this command class is bound for.
            binder.SignalBinder.BindCommand<DamageBlockVO>(
                signals.Get<SpellBlockedSignal>(),
                new CancelActiveSpellEffectCommand(activeSpellEffectModel)
            );

            // ShieldModel is bound by its concrete type, with no interface and no command attached
            // here.
            binder.BindModel<ShieldModel>(new ShieldModel());

            // One TokenModel is shared by TokenService and the register, unregister,
            // update-enabled and per-tick token commands.
            var tokenModel = new TokenModel();

            binder.BindModel<ITokenModel>(tokenModel);
            binder.BindService<TokenService>(new TokenService(tokenModel));

            binder.SignalBinder.BindCommand<Scripts.Features.GridSystem.Scrolls.impl.TokenEntryAttachment>(
                signals.Get<RegisterTokenSignal>(),
                new RegisterTokenCommand(tokenModel)
            );

            binder.SignalBinder.BindCommand<Scripts.Features.GridSystem.Scrolls.impl.TokenEntryAttachment>(
                signals.Get<UnregisterTokenSignal>(),
                new UnregisterTokenCommand(tokenModel)
            );

            // The payload is an object key plus an ObscuredBool flag, forwarded to a command that
            // holds the shared token model.
            binder.SignalBinder.BindCommand<object, CodeStage.AntiCheat.ObscuredTypes.ObscuredBool>(
                signals.Get<SetTokenUpdateEnabledSignal>(),
                new SetTokenUpdateEnabledCommand(tokenModel)
            );

            // ResetTokenTimerCommand is built without the token model, unlike the other token
            // commands, so it works only from the TokenEntryAttachment it receives.
            binder.SignalBinder.BindCommand<Scripts.Features.GridSystem.Scrolls.impl.TokenEntryAttachment>(
                signals.Get<ResetTokenTimerSignal>(),
                new ResetTokenTimerCommand()
             );

            binder.SignalBinder.BindCommand(
                GlobalContext.GetSignal<MatchTickSignal>(),
                new UpdateTokensCommand(tokenModel)
            );

            // MatchDamageModel is shared by MatchDamageService and PlayerCheckKilledCommand, which
            // runs whenever PlayerCheckKilledSignal is raised with a player.
            var matchDamageModel = new MatchDamageModel();

            binder.BindModel<IMatchDamageModel>(matchDamageModel);
            binder.BindService<MatchDamageService>(new MatchDamageService(matchDamageModel));

            binder.SignalBinder.BindCommand<SuperSpellPlayer>(
                GlobalContext
                        .Signals
                        .Get<PlayerCheckKilledSignal>(),
                new PlayerCheckKilledCommand(matchDamageModel)
            );
        }
    }
}
