/*
 * Connects the game to the Flare SDK. Init builds the SDK client, registers this object with the
 * TrackingService under the "PurchasedInApp" key, and waits once for RequestingLoginSignal to pass
 * the user id on. Purchase tracking data comes in through SendTrackingData, which unpacks a JSON
 * payload string into its inner json and signature and hands them to the SDK's receipt validation.
 * InitFacebook attaches a Facebook adapter to the same SDK instance. Init has to run before any
 * other method, because flareSdk stays null until then.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Flaregames;
using Flaregames.Adapters;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityEngine;
using LOGGER = Galbezo.Scripts.Logger.LogManager;
using MAIN_LOGGER = Galbezo.Scripts.Logger.GalbezoLogger;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tracking;

namespace Assets._SuperSpellSaga.Scripts.FlareSDK
{
    public class FlareSDKService : IService, ITrackingService
    {
        /// <summary>
        /// The single SDK instance built in Init and shared by user registration, the Facebook
        /// adapter and receipt validation.
        /// </summary>
        IFlareSdk flareSdk;

        public FlareSDKService()
        {
        }

        public void Init()
        {
            LOGGER.LogInfo("Initializing Flare SDK!");
            this.flareSdk = new FlareSdkBuilder().Build();


            var trackingService = GlobalContext.GetService<TrackingService>();
            // Registers this object as the ITrackingService for the "PurchasedInApp" key, which is
            // how SendTrackingData gets its input.
            trackingService.RegisterTrackingService("PurchasedInApp", this);
            
            // 5. register user once it starts playing the game. 
            GlobalContext.GetSignal<RequestingLoginSignal>().AddListenerOnce(this.RegisterUser);
        }

        public void RegisterUser(string userId)
        {
            this.flareSdk.SetGameUserId(userId);
        }


        public void InitFacebook(FacebookAdapter.InitCompleteDelegate onInitialized)
        {
            var facebookAdapter = this.flareSdk.InitializeAdapter<FacebookAdapter>();

            // The caller's delegate is only attached to OnInitComplete here; it runs when the
            // adapter raises that event, not during this call.
            facebookAdapter.OnInitComplete += onInitialized;
        }

        public void Dispose()
        {
        }

        public void SendTrackingData(TrackingData trackingData)
        {
            // The "Payload" attribute holds a JSON object whose json and signature fields
            // JsonUtility maps by name onto AndroidPayload's private serialized fields.
            string jsonData = trackingData.Attributes["Payload"];
            AndroidPayload payload = JsonUtility.FromJson<AndroidPayload>(jsonData);

            var signature = payload.Signature;
            var payloadJson = payload.Json;


            // The inner json string and its signature go to ValidateReceipt unchanged, along with
            // the ProductId and Currency attributes.
            flareSdk.ValidateReceipt(trackingData.Attributes["ProductId"], trackingData.Attributes["Currency"], payloadJson,
                signature);
        }


        /// <summary>
        /// JsonUtility fills the private [SerializeField] fields by name, and the getter-only
        /// properties keep the parsed values read-only for callers.
        /// </summary>
        [Serializable]
        private class AndroidPayload
        {
            [SerializeField] private string json;

            [SerializeField] private string signature;

            public string Json
            {
                get { return this.json; }
            }

            public string Signature
            {
                get { return this.signature; }
            }
        }

        /// <summary>
        /// Uses the same read-only JsonUtility layout for the orderId, packageName, productId and
        /// purchaseToken fields.
        /// </summary>
        [Serializable]
        private class AndroidPayloadJson
        {
            [SerializeField] private string orderId;

            [SerializeField] private string packageName;

            [SerializeField] private string productId;

            [SerializeField] private string purchaseToken;

            public string OrderId
            {
                get { return this.orderId; }
            }

            public string PackageName
            {
                get { return this.packageName; }
            }

            public string ProductId
            {
                get { return this.productId; }
            }

            public string PurchaseToken
            {
                get { return this.purchaseToken; }
            }
        }

        /// <summary>
        /// Inside this class LOGGER resolves to this static field and not to the LogManager
        /// using-alias, because member lookup comes before using aliases.
        /// </summary>
        static readonly Galbezo.Scripts.Logger.IGalbezoLogger LOGGER =
            Galbezo.Scripts.Logger.LogManager.GetLogger(typeof(FacebookService));
    }
}
