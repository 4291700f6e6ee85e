using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;

using GameUtilities.Communication.Registries.impl;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Components
{
	/// <summary>
	/// Editor helper that requests a language change by dispatching ChangeLanguageSignal with a
	/// code. The context-menu entry uses the code set in the inspector.
	/// </summary>
	public class LocalizationDebugger : MonoBehaviour
	{
		#region Vars

		[SerializeField] private string languageCode;
		
		#endregion

		#region Debug

		public void ChangeLanguage(string languageCode)
		{
			// Whatever is bound to this signal performs the change; nothing is changed directly
			// here.
			GlobalContext.GetSignal<ChangeLanguageSignal>().Dispatch(languageCode);
		}
		
		[ContextMenu("Change Language")]
		public void ChangeLanuage()
		{
			ChangeLanguage(languageCode);
		}
		
		#endregion
	}
}
