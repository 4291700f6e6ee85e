/*
 * Sets up the serializers used for Photon traffic. Each game action type is registered under its
 * own numeric id, from 101 to 104, in one ActionSerializer. The Photon value-object serializers
 * are then registered globally. The turn-handshake serializer receives the action serializer, so
 * handshake payloads can carry the registered actions.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Configs
{
    public class PhotonSerializerConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {

            //game actions
            var actionSerializer = new ActionSerializer();
            // Ids are cast to ObscuredInt to match RegisterAction's parameter. Each pairs one
            // action type with the serializer that writes and reads it.
            actionSerializer.RegisterAction<SelectEntryAction>((ObscuredInt) 101, new SelectEntryAction.Serializer());
            actionSerializer.RegisterAction<DeselectEntryAction>((ObscuredInt) 102, new DeselectEntryAction.Serializer());
            actionSerializer.RegisterAction<LockInSelectionAction>((ObscuredInt) 103, new LockInSelectionAction.Serializer());
            actionSerializer.RegisterAction<KillPlayerAction>((ObscuredInt) 104, new KillPlayerAction.Serializer());

            
            PhotonSerializer.RegisterType(new SpellPhotonVO.Serializer());
            PhotonSerializer.RegisterType(new PhotonPlayerProfile.Serializer());
            PhotonSerializer.RegisterType(new PlayerId.Serializer());
            // Comes after all four actions are registered, so the action serializer handed over
            // already knows every action type listed above.
            PhotonSerializer.RegisterType(new TurnHandshakeVO.Serializer(actionSerializer));
            PhotonSerializer.RegisterType(new SpellCastVO.Serializer());
            PhotonSerializer.RegisterType(new PvPDebugVO.Serializer());
            
        }
    }
}
