/*
 * Declares a model that exposes whether a scene is loading and how far the loading has progressed.
 */
using GameUtilities.Communication.Models.api;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SceneManagement
{
	public interface ISceneModel : IModel
	{
		ObscuredBool IsLoadingScene { get; }
		ObscuredFloat LoadingProgess { get; }
	}
}
