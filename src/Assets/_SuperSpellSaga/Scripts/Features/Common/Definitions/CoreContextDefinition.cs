/*
 * A ScriptableObject asset, made from the Create menu under SuperSpellSaga/Context, whose only job
 * is to list the config entries for the core context. How those entries are applied is up to
 * GameContextDefinition.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.AdjustSDK;
using Assets._SuperSpellSaga.Scripts.Components.Common.Configs;
using Assets._SuperSpellSaga.Scripts.Facebook;
using Assets._SuperSpellSaga.Scripts.Features.AssetLoading;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Config;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Meta.Quests;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.Native;
using GameUtilities.Communication.Configs.api;
using UnityEngine;
using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Definitions
{
    /// <summary>
    /// DEFINITION for the Core Context of the Game.
    /// Core Context consists of Services/Models which stay alive for the
    /// entire time the game runs.
    /// </summary>
    [CreateAssetMenu(fileName = "CoreContext", menuName = "SuperSpellSaga/Context/Core context", order = 1)]
	public class CoreContextDefinition : GameContextDefinition
	{
        /// <summary>
        /// An iterator: nothing is built until the sequence is enumerated, and each enumeration
        /// creates fresh config objects, so enumerating twice gives two separate sets. Entries come
        /// out in the listed order, with CoreConfig first.
        /// </summary>
        protected override IEnumerable<IConfigEntry> GetConfigs()
        {
            yield return new CoreConfig();
            yield return new AdjustSdkConfig();
            yield return new AssetLoadingConfig();
            yield return new RuntimeStateConfig();
            yield return new ThirdPartyConfig();
            yield return new FacebookConfig ();
            yield return new SceneManagementConfig ();
            yield return new PhotonSerializerConfig ();
			yield return new AudioConfig ();
            yield return new QuestConfig();
            yield return new ChatConfig();
            yield return new ShopConfig();
        }
	}
}
