/*
 * Registers the dialog controller assigned in the scene as a service with the binder, so other
 * code can get it through the service registry.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;

using GameUtilities.Communication.Registries.api;

using UnityEngine;

using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Configs
{
	/// <inheritdoc />
	/// <summary>
	/// Component holding ui system related configurations.
	/// </summary>
	public class UiSystemConfig : AConfigComponent
	{
		[SerializeField]
		private DialogController dialogController;


		public override void Bind(IBinder binder)
		{
			/*
			 * Services
			 */
			binder.BindService(dialogController);
		}
	}
}
