/*
 * Action that deals 100000 damage from a CheatDamageSource to the target player when executed,
 * unless the target is already killed. Its preview does nothing and returns true, and it always
 * finishes the action chain. The constructor stamps the creation tick from the current turn and
 * takes the action chain id from the match action model. The nested Serializer writes owner,
 * action chain id, creation tick, execution turn and target, and Deserialize overwrites the
 * stamped values with the serialized ones.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Persistence.Serializers.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl
{
    public class KillPlayerAction : IAction
    {
        /// <summary>
        /// Held as a player reference; it is serialized through its PlayerId and looked up again
        /// when read.
        /// </summary>
        private readonly SuperSpellPlayer target;

        public KillPlayerAction(SuperSpellPlayer owner, SuperSpellPlayer target, ObscuredInt executionTurn)
        {
            Owner = owner;
            this.ExecutionTurn = executionTurn;
            // Both stamps read live match state, so they are also computed during deserialization
            // before being overwritten.
            this.CreationTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            this.ActionChainId = GlobalContext.GetModel<IMatchActionModel>().GetCurrentActionChainId(owner);
            this.target = target;
        }

        public ObscuredBool FinishesActionChain
        {
            get
            {
                // Returning true closes the owner's action chain with this action.
                return true;
            }
        }

        public ObscuredInt ActionChainId { get; private set; }
        public SuperSpellPlayer Owner { get; private set; }
        public ObscuredInt ExecutionTurn { get; private set; }
        public ObscuredInt CreationTick { get; private set; }

        public ObscuredBool Visualize()
        {
            return true;
        }

        public ObscuredBool Execute()
        {
            // Running this on a target that is already killed returns false and deals no damage,
            // so repeated execution has no effect.
            if (!target.IsKilled)
            {
                GlobalContext.GetService<MatchDamageService>().DealDamage(DealDamageVO.Create(this.Owner, this.target, 100000, new CheatDamageSource()));
                return true;
            }
            return false;
        }

        public void Cancel()
        {

        }
        
        public class Serializer : ISerializer<KillPlayerAction>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer = new PlayerId.Serializer();

            public void Serialize(System.IO.BinaryWriter writer, KillPlayerAction value)
            {
                this.playerIdSerializer.Serialize(writer, value.Owner.PlayerId);
                writer.Write(value.ActionChainId);
                writer.Write(value.CreationTick);
                writer.Write(value.ExecutionTurn);
                // The target id comes after the fields shared with the other actions and is read
                // last.
                this.playerIdSerializer.Serialize(writer, value.target.PlayerId);
            }

            public KillPlayerAction Deserialize(System.IO.BinaryReader reader)
            {
                var ownerId = this.playerIdSerializer.Deserialize(reader);
                var owner = GlobalContext.GetModel<IPlayerModel>().GetPlayer(ownerId);
                var actionChainId = (ObscuredInt)reader.ReadInt32();
                var creationTick = (ObscuredInt)reader.ReadInt32();
                var executionTurn = (ObscuredInt)reader.ReadInt32();
                var targetId = this.playerIdSerializer.Deserialize(reader);
                var target = GlobalContext.GetModel<IPlayerModel>().GetPlayer(targetId);
                // The private setters allow the initializer to restore the serialized chain id and
                // tick in place of the values the constructor just stamped.
                return new KillPlayerAction(owner, target, executionTurn) { ActionChainId = actionChainId, CreationTick = creationTick };
            }
        }
    }
}
