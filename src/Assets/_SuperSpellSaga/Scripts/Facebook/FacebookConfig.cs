/*
 * Wires the Facebook feature: binds the update-id, update-friends and login commands to their
 * signals and registers a FacebookService.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Facebook
{
	public class FacebookConfig : IConfigEntry
	{
		public void Bind(IBinder binder)
		{
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<UpdateFacebookIdSignal>(),
											new UpdateFacebookIdCommand());

		    binder.SignalBinder.BindCommand(GlobalContext.GetSignal<UpdateFacebookFriendsSignal>(),
		        new UpdateFacebookFriendsCommand());

            var facebookService = new FacebookService();
		    // The service is initialized here, before it is bound, so it is already set up when
		    // registered.
		    facebookService.Init();

			binder.BindService(facebookService);
			
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<FacebookLoginSignal>(),
			                                new FacebookLoginCommand());
		}
	}
}
