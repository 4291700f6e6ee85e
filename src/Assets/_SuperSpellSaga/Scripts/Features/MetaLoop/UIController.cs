/*
 * Exposes the scene's dialog controller. Subclasses can override the listener hooks that Awake and
 * OnDestroy call; both hooks are empty here.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
	public class UIController : MonoBehaviour
	{
		public DialogController DialogController => dialogController;


		[SerializeField]
		private DialogController                                dialogController;


		private void Awake()
		{
			// Listeners added here are paired with their removal in OnDestroy.
			AddSignalListeners();
		}


		private void OnDestroy()
		{
			RemoveSignalListeners();
		}


		protected virtual void AddSignalListeners()
		{

		}


		protected virtual void RemoveSignalListeners()
		{
			
		}
	}
}
