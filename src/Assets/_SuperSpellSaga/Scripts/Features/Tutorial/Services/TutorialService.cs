/*
 * Finds tutorial components in the loaded scenes by identifier and reports whether the main
 * dialog's hero selection tab is open.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Components;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Services
{
    public class TutorialService : IService
    {
        /// <summary>
        /// Returns the first active match from FindObjectsOfType, whose order is unspecified, or
        /// null when none matches. Each call scans the scene again.
        /// </summary>
        public T FindComponent<T>( string identifier ) where T : TutorialComponent
        {
            T[] components = Object.FindObjectsOfType<T>();

            foreach ( T component in components )
            {
                if ( component.Identifier == identifier )
                {
                    return component;
                }
            }

            return default;
        }
        
        /// <summary>
        /// Lazy iterator: the scan runs when enumeration starts, and again on each new enumeration.
        /// </summary>
        public IEnumerable<T> FindComponents<T>( string identifier ) where T : TutorialComponent
        {
            T[] components = Object.FindObjectsOfType<T>();

            foreach ( T component in components )
            {
                if ( component.Identifier == identifier )
                {
                    yield return component;
                }
            }
        }

        private MainDialog GetMainDialog()
        {
            return GlobalContext.GetService<DialogController>().GetDialog<MainDialog>( false );
        }
        
        /// <summary>
        /// Returns false when no MainDialog is returned, as well as when the tab is closed.
        /// </summary>
        public bool IsHeroSelectionOpened()
        {
            MainDialog mainDialog = GetMainDialog();

            return mainDialog != null && mainDialog.IsTabOpened( EMainDialogTabs.HeroSelection );
        }
    }
}
