/*
 * Static set of scene entries, each wrapping the scene name that scene loading uses, so callers
 * write Scenes.Menu instead of a raw string; Spellbook maps to the "SimpleDeckBuilding" scene.
 */
namespace Assets._SuperSpellSaga.Scripts.Constants
{
    public static class Scenes
    {
        public static readonly SceneEntry SceneLoadCurtain = new SceneEntry("SceneLoading");
        public static readonly SceneEntry Menu = new SceneEntry("Menu");
        public static readonly SceneEntry Game = new SceneEntry("Game");
        public static readonly SceneEntry Matchmaking = new SceneEntry("Matchmaking");
        public static readonly SceneEntry Spellbook = new SceneEntry("SimpleDeckBuilding");
        public static readonly SceneEntry LoadingScreen = new SceneEntry("LoadingScreen");
        public static readonly SceneEntry GameUI = new SceneEntry("GameUI");

        /// <summary>
        /// Immutable: the name is set once in the constructor and exposed only as a readonly field.
        /// </summary>
        public class SceneEntry
        {
            public readonly string SceneName;

            public SceneEntry(string sceneName)
            {
                SceneName = sceneName;
            }
        }
    }
}
