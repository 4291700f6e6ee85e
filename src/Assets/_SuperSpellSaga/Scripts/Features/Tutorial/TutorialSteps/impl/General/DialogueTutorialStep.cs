/*
 * A tutorial step asset that spawns a dialogue panel, opens it and optionally waits for an
 * external condition. It then plays each configured entry in turn and destroys the panel. Each
 * entry swaps the character portraits, types out each localized line a few characters per tick,
 * and waits for a click before the next line. Every wait goes through WaitInterruptable, which
 * ends on its timeout or on the panel's AnimationFinishedEvent or UserClickEvent, whichever comes
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General
{
    [CreateAssetMenu( fileName = "DialogueTutorialStep_", menuName = "SuperSpellSaga/Tutorial/Steps/DialogueTutorialStep", order = 1 )]
    public class DialogueTutorialStep : ScriptableObject, ITutorialStep
    {
        #region Dialogue Entry
        
        /// <summary>
        /// One dialogue screen: localization keys shown one after another, an optional character on
        /// each side, and a scale multiplied into each portrait.
        /// </summary>
        [Serializable]
        public class DialogueEntry
        {
            [SerializeField]
            private string[] text;

            [SerializeField]
            private CharacterDefinition leftCharacter;
            
            [SerializeField]
            private CharacterDefinition rightCharacter;

            [SerializeField]
            private float scale = 1;

            public string[] Text => text;
            public CharacterDefinition LeftCharacter => leftCharacter;
            public CharacterDefinition RightCharacter => rightCharacter;
            public float Scale => scale;
        }
        #endregion

        [SerializeField]
        private DialogueTutorialPanelScript dialogueTutorialStepPrefab;

        [SerializeField]
        private List< DialogueEntry > dialogueEntries;

        [SerializeField] 
        private Sprite background;

        /// <summary>
        /// Optional. When set, it is polled every frame after the open animation and holds the
        /// dialogue until it returns true.
        /// </summary>
        private Func< bool > startDialogueCondition;

        public void SetStartDialogueCondition( Func< bool > condition )
        {
            startDialogueCondition = condition;
        }
        
        public IEnumerator Execute( ITutorialController controller )
        {
            DialogueTutorialPanelScript go = Object.Instantiate( dialogueTutorialStepPrefab);

            controller.AttachToCanvas( go.gameObject );
            
            // Captured once, so auto-sizing for every line starts from the prefab's font size
            // rather than from the previous line's result.
            float originalFontSize = go.Text.fontSize;
            go.SetBackground( background );
            
            go.Animator.SetBool( "IsOpen", true );
            
            yield return WaitInterruptable( 1, go.AnimationFinishedEvent );

            if ( startDialogueCondition != null )
            {
                while ( !startDialogueCondition.Invoke() )
                {
                    yield return null;
                }
            }
            
            foreach ( DialogueEntry entry in dialogueEntries )
            {
                UpdateHeroAnchor( go.LeftCharacter, go.CharacterName, entry.LeftCharacter, entry.Scale );
                UpdateHeroAnchor( go.RightCharacter, go.CharacterName, entry.RightCharacter, entry.Scale );
                
                go.Animator.SetTrigger( "ShowNextEntry" );

                go.Text.text = string.Empty;

                yield return WaitInterruptable( 3, go.AnimationFinishedEvent );
                
                foreach ( string text in entry.Text )
                {
                    string translatedText = GlobalContext.GetService<LocalizationService>().GetText( text );
                   
                    // Auto-sizes once against the full line, then freezes that size and clears the
                    // text, so the font stays fixed while characters are typed in.
                    go.Text.enableAutoSizing = true;
                    go.Text.fontSize = originalFontSize;
                    go.Text.text = translatedText; 
                    go.Text.ForceMeshUpdate( true );
                   
                    var fontSize = go.Text.fontSize;
                    go.Text.enableAutoSizing = false;
                    go.Text.fontSize = fontSize;
                    go.Text.text = string.Empty;
                    go.Text.ForceMeshUpdate( true );
                    
                    // Characters added per 0.05 s tick, never fewer than 4. A 200-character line
                    // adds 8 per tick over 25 ticks; a 60-character line falls back to 4 and takes
                    // 15 ticks.
                    var showTempo = Math.Max(4, (float)translatedText.Length / 25);
                    
                    // Two steps because of touch emulation
                    var canSkip = false;
                    // The first input seen inside the loop only arms canSkip. Input present at any
                    // later loop check ends typing early, and the full line is then shown.
                    for ( float i = 0; i < translatedText.Length && (!canSkip || !HasUserInput()); i += showTempo )
                    {
                        if ( !canSkip )
                        {
                            canSkip = HasUserInput();
                        }

                        var subText = translatedText.Substring( 0, Math.Min( ( ( int ) i ) + 1, translatedText.Length ) );
                        
                        go.Text.text = subText;

                        yield return new WaitForSeconds( 0.05f );
                    }
                    
                    go.Text.text = translatedText;
                    
                    yield return new WaitForSeconds( 0.1f );

                    // The long timeout makes this a wait for UserClickEvent. The input-release
                    // wait inside keeps a skip tap from also dismissing the line.
                    yield return WaitInterruptable( 9999, go.UserClickEvent );
                }

                go.Animator.SetTrigger( "FinishEntryAnimation" );
                go.Animator.SetTrigger( "HideEntry" );

                yield return WaitInterruptable( 3, go.AnimationFinishedEvent );
            }
            
            go.Animator.SetBool( "IsOpen", false );
            Destroy( go.gameObject );
        }

        /// <summary>
        /// Hides the anchor when that side has no character. Both sides write the same name label,
        /// so when both are set the right character's name is shown.
        /// </summary>
        private void UpdateHeroAnchor( HeroAnchor anchor, TextMeshProUGUI characterName, CharacterDefinition character, float scale = 1 )
        {
            anchor.gameObject.SetActive( character != null );
            
            if ( character != null )
            {
                anchor.SetHero( Instantiate( character.UiSpinePrefab ), scale * anchor.HeroScale );
                characterName.text = GlobalContext.GetService<LocalizationService>().GetText( character.Details.CharacterName );
            }
        }

        /// <summary>
        /// True while any key or mouse button is held or any touch is active.
        /// </summary>
        private bool HasUserInput()
        {
            return Input.anyKey || Input.touchCount > 0;
        }
        
        /// <summary>
        /// Waits until all input is released, then up to time seconds of smoothed frame time,
        /// ending early when interruptEvent fires. Events raised before the input is released are
        /// not counted. RemoveAllListeners clears every listener on that event, not only this one.
        /// </summary>
        private IEnumerator WaitInterruptable( float time, UnityEngine.Events.UnityEvent interruptEvent )
        {
            //Wait to prevent interruption in click
            while ( HasUserInput() )
            {
                yield return null;
            }
            
            float timePassed = 0;
            
            interruptEvent.AddListener( () =>
            {
                timePassed = time;
            } );

            while ( timePassed < time )
            {
                yield return null;
                
                timePassed += Time.smoothDeltaTime;
            }
            
            interruptEvent.RemoveAllListeners();
        }
    }
}
