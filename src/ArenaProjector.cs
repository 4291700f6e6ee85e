/*
 * Holds the projectors for the local and opposing heroes and an anchor under which the arena
 * visual is spawned. Callers pick a projector by a local-player flag or by player, and SetArena
 * swaps the arena instance.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Components;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using UnityEngine;
using UnityUtilities.Extensions;

public class ArenaProjector : MonoBehaviour
{
    [SerializeField] private ArenaCharacterProjector localHeroProjector;
    [SerializeField] private ArenaCharacterProjector opponentHeroProjector;

    [SerializeField] private Transform arenaAnchor;

    public ArenaCharacterProjector LocalHeroProjector
    {
        get { return localHeroProjector; }
    }

    public ArenaCharacterProjector OpponentHeroProjector
    {
        get { return opponentHeroProjector; }
    }

    public void SetArena(MatchArena arenaPrefab)
    {
        // Clears what sits under the anchor first, so successive calls do not stack arenas.
        arenaAnchor.DestroyChildren();
        // Passing true keeps the prefab's world-space pose rather than placing it relative to the
        // anchor.
        Instantiate(arenaPrefab, arenaAnchor, true);
    }

    public ArenaCharacterProjector GetCharacterProjector(bool isLocalPlayer)
    {
        return isLocalPlayer ? localHeroProjector : opponentHeroProjector;
    }
    
    public ArenaCharacterProjector GetCharacterProjector(SuperSpellPlayer player)
    {
        return GetCharacterProjector(player.IsLocalPlayer);
    }
}
