/*
 * Carries one spell cast as flat data: who cast it, the turn it was cast, the turn it executes,
 * its power, and a chain of long spell entries. The nested Serializer writes these in a fixed
 * binary layout, and Deserialize reads them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [Serializable]
    public class SpellPhotonVO
    {
        public SpellPhotonVO(PlayerId casterId, ObscuredInt castTurn, ObscuredInt executionTurn, ObscuredInt power)
        {
            CasterId = casterId;
            CastTurn = castTurn;
            ExecutionTurn = executionTurn;
            Power = power;
        }

        /// <summary>
        /// Used by Deserialize; until assigned, CasterId is null and the turns and power are zero.
        /// </summary>
        public SpellPhotonVO()
        {
        }

        public PlayerId CasterId;
        public List<ObscuredLong> SpellChain = new List<ObscuredLong>();

        public ObscuredInt CastTurn;
        public ObscuredInt ExecutionTurn;
        public ObscuredInt Power;

        public class Serializer : ISerializer<SpellPhotonVO>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer = new PlayerId.Serializer();

            public void Serialize(BinaryWriter writer, SpellPhotonVO value)
            {
                // CasterId must be non-null, since the id serializer reads its wrapped id.
                playerIdSerializer.Serialize(writer, value.CasterId);
                writer.Write(value.CastTurn);
                writer.Write(value.ExecutionTurn);
                writer.Write(value.Power);
                writer.Write(value.SpellChain.Count);

                foreach (var spellChainCardInfo in value.SpellChain)
                {
                    writer.Write(spellChainCardInfo);
                }
            }

            public SpellPhotonVO Deserialize(BinaryReader reader)
            {
                var photonVO = new SpellPhotonVO();
                photonVO.CasterId = playerIdSerializer.Deserialize(reader);
                // The turns and power are read back as Int32, in the order Serialize wrote them.
                photonVO.CastTurn = reader.ReadInt32();
                photonVO.ExecutionTurn = reader.ReadInt32();
                photonVO.Power = reader.ReadInt32();

                // The Int32 count comes first, then that many Int64 entries; a count of 3 reads 24
                // more bytes.
                int spellCount = reader.ReadInt32();
                for (int spellIndex = 0; spellIndex < spellCount; spellIndex++)
                {
                    photonVO.SpellChain.Add(reader.ReadInt64());
                }

                return photonVO;
            }
        }
    }
}
