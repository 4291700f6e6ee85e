/*
 * AdjustSdkConfig.Bind creates an AdjustSdkService, calls its Init and then binds it, so the
 * instance is initialized before anything can fetch it from the binder. The service's constructor
 * and Init have empty bodies.
 */
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.AdjustSDK
{
    //Binder
    public class AdjustSdkConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            AdjustSdkService service = new AdjustSdkService();
            service.Init();
            binder.BindService(service);
        }
    }

    //Service
    public class AdjustSdkService : GameUtilities.Communication.Services.api.IService
    {

        private static   IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AdjustSdkService));

        public AdjustSdkService()
        {
        }

        public void Init()
        {
        }
    }
}
