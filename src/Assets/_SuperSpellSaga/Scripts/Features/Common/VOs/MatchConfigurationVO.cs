/*
 * Holds how a match connects and who takes part in it. The Offline initializer is always replaced
 * by the constructor argument, and Participants keeps the reference it is given. Level is a public
 * field that is set separately and stays null unless assigned.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.VOs {

    public class MatchConfigurationVO {

        public readonly EConnectionModes ConnectionMode = EConnectionModes.Offline;
        public TutorialLevelDefinition Level;

        public readonly IEnumerable<IMatchParticipant> Participants;

        public MatchConfigurationVO(EConnectionModes connectionMode, IEnumerable<IMatchParticipant> participants) {
            ConnectionMode = connectionMode;
            Participants = participants;
        }
    }
}
