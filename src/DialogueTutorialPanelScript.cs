/*
 * Gives DialogueTutorialStep the panel's portrait anchors, name and body labels, Animator and
 * background. Clicks and animation events are passed on through two UnityEvents that the step
 * waits on.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogueTutorialPanelScript : MonoBehaviour
{
    [SerializeField]
    private HeroAnchor leftCharacter;

    [SerializeField]
    private HeroAnchor rightCharacter;

    [SerializeField]
    private TextMeshProUGUI characterName;
    
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private Animator animator;
    
    [SerializeField]
    private Image background;
    
    public UnityEvent UserClickEvent = new UnityEvent();
    public UnityEvent AnimationFinishedEvent = new UnityEvent();

    public HeroAnchor LeftCharacter => leftCharacter;

    public HeroAnchor RightCharacter => rightCharacter;

    public TextMeshProUGUI Text => text;

    public Animator Animator => animator;

    public TextMeshProUGUI CharacterName => characterName;

    /// <summary>
    /// Raises UserClickEvent, which ends the step's wait after each fully typed line.
    /// </summary>
    public void UserActionClick()
    {
        UserClickEvent.Invoke();
    }

    /// <summary>
    /// Raises AnimationFinishedEvent, which cuts short the step's timed waits around the open and
    /// entry animations.
    /// </summary>
    public void EventAnimationFinished()
    {
        AnimationFinishedEvent.Invoke();
    }

    public void SetBackground( Sprite backgroundImage )
    {
        background.sprite = backgroundImage;
    }
}
