/*
 * Test component that shows a random sprite on its image on Awake and can load the scene named
 * "SceneLoading" in single mode, replacing the open scenes.
 */
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common
{
    public class TestScene : MonoBehaviour
    {
        public Image image;
        
        public Sprite[] sprites;
        public float Delay = 3;
        
        public void LoadOtherScene()
        {
            SceneManager.LoadScene("SceneLoading");
        }

        private void Awake()
        {
            // The integer Random.Range excludes its maximum, so the index spans 0 to Length-1; an
            // empty array makes the index access throw.
            image.sprite = sprites[Random.Range(0, sprites.Length)];
        }
    }
}
