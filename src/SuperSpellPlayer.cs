/*
 * Represents one participant in a match, wrapping a player profile with the state that changes
 * during play: hitpoints, XP and level, kill state, seed and reported turn data. EarnXp dispatches
 * a received-XP signal and then runs CalculateLevelUp, which asks PlayerLevelService for the
 * threshold and dispatches a level-up signal. Heal also dispatches a signal, while SetKilled,
 * AdjustHitpoints and SetSuddenDeathMode change hitpoints silently. Equals and GetHashCode use the
 * profile's PlayerId. MatchPlayerId is a separate per-match number assigned once after
 * construction.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

public class SuperSpellPlayer : IEquatable<SuperSpellPlayer>
{
    public ObscuredInt ReportedTurn;
    public ObscuredFloat ReportedTurnTime;
    public readonly List<ObscuredLong> ReportedGameHashes = new List<ObscuredLong>();
    public ObscuredBool IsLocalPlayer = false;
    public ObscuredInt SpellID = -1;
    public ObscuredInt XP = 0;
    public ObscuredInt Level = 1;
    public CharacterDefinition TheCharacterDefinition;

    public SuperSpellPlayer(IPlayerProfile profile, CharacterDefinition characterDefinition, ObscuredInt hitPoints, bool isLocalPlayer)
    {
        // -1 marks the match id as unassigned; SetMatchPlayerId only accepts a value while it is
        // still -1.
        MatchPlayerId = -1;
        PlayerProfile = profile;
        IsLocalPlayer = isLocalPlayer;
        PlayerType = profile.PlayerType;
        TheCharacterDefinition = characterDefinition;
        // A new player starts at full health, with current and maximum hitpoints equal.
        Hitpoints = MaxHitpoints = hitPoints;
    }

    public IPlayerProfile PlayerProfile { get; private set; }

    public PlayerId PlayerId
    {
        get { return PlayerProfile.PlayerId; }
    }

    /// <summary>
    /// Player id that is unique for the current match.
    /// </summary>
    public int MatchPlayerId { get; private set; }

    public EPlayerTypes PlayerType { get; set; }

    public ObscuredInt Hitpoints { get; private set; }

    public ObscuredInt MaxHitpoints { get; private set; }

    public ObscuredBool IsKilled { get; private set; }

    public ObscuredInt KilledTurn { get; private set; }

    public ObscuredBool HasComittedSuicide { get; private set; }

    public ObscuredInt Seed { get; set; }

    /// <summary>
    ///     Returns true if player's level has been maxed out.
    /// </summary>
    public ObscuredBool HasMaxLevel
    {
        // Resolved through the global PlayerLevelService on every read, so that service must be
        // registered before this property is used.
        get { return GlobalContext.GetService<PlayerLevelService>().HasPlayerMaxLevel(this); }
    }

    public ISpellCardDeck CardDeck
    {
        get { return PlayerProfile.Deck; }
    }

    public void SetSuddenDeathMode()
    {
        // Both values become 1, so the health ratio stays 1.0 with only one hitpoint left.
        MaxHitpoints = 1;
        Hitpoints = 1;

    }

    /// <summary>
    ///     Sets the match player id once.
    /// </summary>
    /// <param name="matchPlayerId"></param>
    public void SetMatchPlayerId(int matchPlayerId)
    {
        if (MatchPlayerId == -1)
        {
            MatchPlayerId = matchPlayerId;
        }
        else
        {
            // A second call keeps the first id and only logs a warning.
            Debug.LogWarning("[SuperSpellPlayer] The match player id has already been set!");
        }
    }

    /// <summary>
    ///     Returns the total required xp for the next level.
    /// </summary>
    /// <returns></returns>
    public int GetTotalRequiredXpForNextLevel()
    {
        var levelingController = GlobalContext.GetService<PlayerLevelService>();
        return levelingController.GetRequiredXpPerLevel(this);
    }

    /// <summary>
    ///     Returns the currently remaining required xp for the next level.
    /// </summary>
    /// <returns></returns>
    public int GetRemainingRequiredXpForLevelUp()
    {
        var totalRequiredXp = GetTotalRequiredXpForNextLevel();
        // Clamped at 0. For example, 100 required with 40 XP gives 60, and with 130 XP it gives 0.
        return Mathf.Max(totalRequiredXp - (int) XP, 0);
    }

    private void CalculateLevelUp()
    {
        var levelingController = GlobalContext.GetService<PlayerLevelService>();
        var requiredXp = GetTotalRequiredXpForNextLevel();
        // At most one level per call. For example, with 100 required and 250 XP, the player gains
        // one level with 150 XP left, which is checked again only on the next EarnXp.
        if ((int) XP >= requiredXp)
        {
            //Correct the earned xp by the overfill if the player hasn't reached the max level
            if (!levelingController.HasPlayerMaxLevel(this))
            {
                // Keeps the overflow; for example, 130 XP against 100 required leaves 30.
                XP = (ObscuredInt) XP - requiredXp;
            }
            else
            {
                // When the level is already at or above the maximum, the overflow is discarded.
                XP = 0;
            }


            //Manage the level up and notify the active systems (UI, VFX etc.)
            var prevLevel = Level;
            Level++;
            GlobalContext.GetSignal<PlayerLeveledUpSignal>().Dispatch(new PlayerLevelUpVO(this, Level, prevLevel));
        }
    }

    public void UpdateLevel(ObscuredInt newLevel)
    {
        // Only a real change updates Level and dispatches the level-up signal; XP is left as it
        // is.
        if (newLevel != Level)
        {
            var previousLevel = Level;
            Level = newLevel;
            GlobalContext.GetSignal<PlayerLeveledUpSignal>().Dispatch(new PlayerLevelUpVO(this, Level , previousLevel));
        }
    }

    public void AdjustHitpoints(ObscuredInt delta)
    {
        // Applies the delta without clamping to MaxHitpoints or zero, and without dispatching any
        // signal.
        Hitpoints = Hitpoints + delta;
    }

    public void Heal(ObscuredInt healPower)
    {
        if (!IsKilled)
        {
            // Caps the heal at the missing hitpoints. For example, 90 of 100 with 25 power applies
            // 10, and the signal carries both the applied 10 and the requested 25.
            ObscuredInt test = Mathf.Min((int)MaxHitpoints - (int)Hitpoints, (int)healPower);
            Hitpoints = Hitpoints + test;

            GlobalContext.GetSignal<PlayerReceivedHealSignal>().Dispatch(new PlayerHealVO(this,test , healPower));
        }
    }

    public void EarnXp(ObscuredInt xpEarnedXp)
    {
        // Players at max level get no XP and no signal.
        if (!HasMaxLevel)
        {
            XP = XP + xpEarnedXp;

            GlobalContext.GetSignal<PlayerReceivedXpSignal>().Dispatch(new PlayerXpVO(this, xpEarnedXp));

            CalculateLevelUp();
        }
    }

    #region IEquatable

    public bool Equals(SuperSpellPlayer other)
    {
        // Like GetHashCode, this uses only the profile's PlayerId, so two instances for the same
        // profile compare equal.
        return other != null && PlayerProfile.PlayerId.Equals(other.PlayerProfile.PlayerId);
    }

    public override bool Equals(object obj)
    {
        var other = obj as SuperSpellPlayer;
        return other != null && Equals(other);
    }

    public override int GetHashCode()
    {
        return PlayerProfile.PlayerId.GetHashCode();
    }

    #endregion

    public override string ToString()
    {
        return
            string.Format("[SSP] MatchId: {4} - {0} - {1} - {2} - Seed: {3}", PlayerProfile.PlayerId, PlayerProfile.PlayerName,
                IsLocalPlayer ? "Local" : "Nonlocal", Seed, MatchPlayerId);
    }

    /// <summary>
    ///     Returns a short string identifier for this player (no user id).
    /// </summary>
    public string ToShortString()
    {
        return string.Format("[{0} Player {1}]", IsLocalPlayer ? "Local" : "Nonlocal", PlayerProfile.PlayerName);
    }

    /// <summary>
    ///     Marks this player as killed during the specified turn.
    /// </summary>
    /// <param name="currentTurn"></param>
    public void SetKilled(ObscuredInt currentTurn, bool hasCommittedSuicide)
    {
        // Only the first call records the turn and suicide flag; later calls leave them unchanged.
        if (!IsKilled)
        {
            IsKilled = true;
            HasComittedSuicide = hasCommittedSuicide;
            KilledTurn = currentTurn;
            Hitpoints = 0;
        }
    }
}
