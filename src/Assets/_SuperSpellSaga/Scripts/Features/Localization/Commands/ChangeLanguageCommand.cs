using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

using SmartLocalization;


using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Commands
{
	/// <summary>
	/// Switches the active language when given a supported code that differs from the current one.
	/// After a successful switch it dispatches LanguageChangedSignal so text listeners refresh.
	/// </summary>
	public class ChangeLanguageCommand : ICommand<string>
	{
		#region Interface
        
		public void Execute(string languageCode)
		{
			string currentLanguageCode = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
			
			// Asking for the language that is already loaded does nothing, and no signal is sent.
			if (languageCode != currentLanguageCode)
			{
				if (LanguageManager.Instance.IsCultureSupported(languageCode))
				{
					LanguageManager.Instance.ChangeLanguage(languageCode);

					// The signal is sent only after ChangeLanguage, so listeners that re-localize
					// read the new culture.
					GlobalContext.GetSignal<LanguageChangedSignal>().Dispatch();
				}
				else
				{
					// An unsupported code leaves the current language in place and sends no
					// signal.
					Debug.LogWarning($"[ChangeLanguageCommand] Culture not supported: {languageCode}");
				}
			}
		}
		
		#endregion
	}
}
