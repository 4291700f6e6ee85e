/*
 * Advances every player's cast queue by one step each time it runs. A queue that is casting gets
 * its progress updated. Once RelativeCastProgress reaches 1, the cast is cleared and the finished,
 * activate and queue-updated signals go out. An idle queue starts its next cast only when the
 * player has no active spell effect and DequeueCast yields a cast for the current turn. Because
 * casting and starting are separate branches, a player who finishes a cast starts no new one in
 * the same run.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Commands
{
    public class UpdateCastQueueCommand : ICommand
    {
        private readonly MatchCastModel castModel;

        public UpdateCastQueueCommand(MatchCastModel castModel)
        {
            this.castModel = castModel;
        }

        public void Execute()
        {
            // The turn is read once before the loop, so every player is checked against the same
            // turn.
            ObscuredInt currentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;

            foreach (SuperSpellPlayer player in GlobalContext.GetModel<IPlayerModel>().GetPlayers())
            {
                PlayerCastQueue queue = castModel.GetSpellQueue(player);
                if (queue.IsCasting)
                {
                    UpdateCurrentCast(queue, currentTurn);
                }
                else
                {
                    // An active spell effect only blocks starting a new cast. A cast already in
                    // progress still advances in the branch above.
                    if (!GlobalContext.GetModel<IActiveSpellEffectModel>().HasActiveSpellEffect(player))
                    {
                        SpellCastVO newCast;
                        // DequeueCast is given the current turn. When it returns false, the player
                        // stays idle this run and no signals are sent.
                        if (queue.DequeueCast(currentTurn, out newCast))
                        {
                            GlobalContext.GetService<MatchLogger>().Log(string.Format("Player {0} started casting of spell {1}", newCast.Caster.ToShortString(), newCast.Spell.Description.Name));

                            // The cast is set as current before the signals, so listeners see the
                            // queue already casting.
                            queue.SetStartSpellCast(newCast);

                            GlobalContext.GetService<MatchLogger>()
                                         .Log("[UpdateCastQueueCommand] Casting spell: {0}",
                                              newCast.Spell.Description.Name);

                            GlobalContext.GetSignal<SpellCastStartedSignal>().Dispatch(newCast);
                            GlobalContext.GetSignal<PlayerCastQueueUpdatedSignal>().Dispatch(newCast.Caster);
                        }
                    }
                }
            }
        }

        private void UpdateCurrentCast(PlayerCastQueue queue, ObscuredInt currentTurn)
        {
            if (queue.IsCasting)
            {
                queue.UpdateCastProgress();
                // The check uses >= rather than ==, so a progress step that overshoots, for
                // example to 1.2, still finishes the cast.
                if (queue.RelativeCastProgress >= 1)
                {
                    GlobalContext.GetService<MatchLogger>().Log(string.Format("Player {0} finished casting of spell {1}", queue.Owner.ToShortString(), queue.CastingSpell.Spell.Description.Name));

                    // The cast is read into a local before ResetCurrentCast, so the finished cast
                    // stays available for the signals below whatever the reset does to the queue.
                    SpellCastVO castedSpell = queue.CastingSpell;
                    queue.ResetCurrentCast();

                    GlobalContext.GetService<MatchLogger>()
                                 .Log("[UpdateCastQueueCommand] Activating spell: " + castedSpell.Spell.Description.Name);

                    // The order is finished, then activate, then queue updated. All three run
                    // after the queue has been reset.
                    GlobalContext.GetSignal<SpellCastFinishedSignal>().Dispatch(castedSpell.Caster);
                    GlobalContext.GetSignal<ActivateSpellSignal>().Dispatch(castedSpell);
                    GlobalContext.GetSignal<PlayerCastQueueUpdatedSignal>().Dispatch(castedSpell.Caster);
                }
            }
        }
    }
}
