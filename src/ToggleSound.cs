/*
 * A sound toggle that pauses all audio through the global AudioListener.pause flag on Start and
 * flips that flag on each soundToggle call. Update sets the icon's sprite and tint to match the
 * flag every frame, so the icon also follows pause changes made elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSound : MonoBehaviour {

    public Image soundSprite;
    public Sprite mutedSoundSprite;
    public Sprite unmutedSoundSprite;
    public Color mutedTintColor;
    public Color unmutedTintColor;

    void Start()
    {
        // Audio therefore starts paused each time this component starts, whatever the flag was
        // before.
        AudioListener.pause = true;
    }

    void Update()
    {
        if(AudioListener.pause)
        {
            soundSprite.sprite = mutedSoundSprite;
            soundSprite.color = mutedTintColor;
        }
        else 
        {
            soundSprite.sprite = unmutedSoundSprite;
            soundSprite.color = unmutedTintColor;
        }
    }

    public void soundToggle()
    {
        if (AudioListener.pause)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
	}
}
