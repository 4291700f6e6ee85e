/*
 * A Unity test component for cloud storage and network callbacks. On Start it creates a
 * NativeService, waits for its cloud services to initialise, then reads the "user_id" key, logging
 * it or writing a fixed string when it is empty. OnAuthentificated takes a second path: on success
 * it hooks OnSynchroinzed and OnExternallyChanged to static CloudServices events, then initialises
 * and synchronises. The remaining handlers only log sync, Cognito and HTTP results.
 */
using System;
using System.Text;

using RSG;

using UnityEngine;

using VoxelBusters.NativePlugins;

using Assets._SuperSpellSaga.Scripts.Network.Requests;
using BestHTTP;
using Galbezo.Scripts.Logger;
using Random = UnityEngine.Random;

namespace Assets._SuperSpellSaga.Scripts.Network
{
    public class NetworkTest: MonoBehaviour
    {

        /// <summary>
        /// Set only in OnAuthentificated on success. OnSynchroinzed reads it, so it depends on that
        /// assignment happening before the synchronise event fires.
        /// </summary>
        private CloudServices services;
        private Native.NativeService nativeService;

        private static IGalbezoLogger LOGGER = LogManager.GetLogger( typeof ( NetworkTest ) );

        // Use this for initialization
        void Start ()
        {
            // Kept in a field so the promise callback below can reach its CloudServices after
            // initialisation completes.
            nativeService = new Native.NativeService();

            // The lambda runs only once the promise resolves, so the key is read after
            // initialisation and not during Start itself.
            nativeService.InitialiseCloudServices().Then( () =>
                                                          {
                                                              var userId = nativeService.CloudServices.GetString("user_id");
                                                              // A missing key and an empty value both take the
                                                              // else branch, so either one causes the fixed string
                                                              // to be written.
                                                              if (!string.IsNullOrEmpty(userId))
                                                              {
                                                                  Debug.Log("OnSynchroinzed = user_id: " + userId);
                                                              }
                                                              else
                                                              {
                                                                  Debug.Log("OnSynchroinzed = user_id is empty");
                                                                  nativeService.CloudServices.SetString("user_id", "bla bla bla bla");
                                                              }
                                                          } );
        }

        /// <summary>
        /// Does the same user_id check as the Start callback, but reads through the services field
        /// taken from NPBinding rather than through nativeService.
        /// </summary>
        private void OnSynchroinzed(bool _success)
        {
            if (_success)
            {
                Debug.Log("OnSynchroinzed = Success");
                var userId = services.GetString("user_id");
                if (!string.IsNullOrEmpty(userId))
                {
                    Debug.Log("OnSynchroinzed = user_id: " + userId);
                }
                else
                {
                    Debug.Log("OnSynchroinzed = user_id is empty");
                    services.SetString("user_id", "bla bla bla bla");
                }
            }
            else
            {
                Debug.Log("OnSynchroinzed = Fail");
            }
        }

        private void OnExternallyChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
        {
            Debug.Log("OnExternallyChanged");
        }

        /// <summary>
        /// A failed sign-in only logs the error. Nothing is subscribed or initialised, so services
        /// stays unset.
        /// </summary>
        private void OnAuthentificated(bool success, string error)
        {
            if (success) 
            {
                Debug.Log ( "Sign-In Successfully" );
                Debug.Log ( "Local User Details : " + NPBinding.GameServices.LocalUser );

                services = NPBinding.CloudServices;
                // These are static events, so each successful sign-in adds one more subscription.
                // Nothing here removes them.
                CloudServices.KeyValueStoreDidSynchroniseEvent += OnSynchroinzed;
                CloudServices.KeyValueStoreDidChangeExternallyEvent += OnExternallyChanged;

                // Initialise runs before Synchronise. The synchronise result arrives later through
                // the OnSynchroinzed handler subscribed just above.
                services.Initialise();
                services.Synchronise();
            } 
            else 
            {
                Debug.Log ( "Sign-In Failed with error " + error );
            }
        }

        // Update is called once per frame
        internal void Update ()
        {

        }

        /// <summary>
        /// Only the failure case does anything. It logs the exception message and returns; a
        /// successful result is not used.
        /// </summary>
        private void OnReceivedUserId(Amazon.CognitoIdentity.AmazonCognitoIdentityResult<string> result)
        {
            if (result.Exception != null)
            {
                Debug.LogError("Failed to get Cognito Id: " + result.Exception.Message);

                return;
            }
        }


        private void OnMessageReceived(BackendUser responseMessage)
        {
            Debug.Log(string.Format("Id: {0} - Name: {1} - Elo: {2}", "dsfsdds", responseMessage.name));
        }

        private void OnFailed()
        {
            Debug.Log("Failed to show data");
        }

        /// <summary>
        /// Logs the finish time in 24-hour form, then one of three cases: no response at all, a
        /// success with its body text, or a non-success status code.
        /// </summary>
        private void OnMessageReceived(HTTPRequest request, HTTPResponse response)
        {
            Debug.Log("End: " + DateTime.Now.ToString("HH:mm:ss"));

            if (response == null)
            {
                // With no response, the request's exception message and type are logged, or "none"
                // when the request has no exception, together with the request state.
                Debug.Log(string.Format("Response is NULL - Exception Message: {0} - Exception Type: {1} - Request State: {2}",
                                         request.Exception != null ? request.Exception.Message : "none",
                                         request.Exception != null ? request.Exception.GetType().ToString() : "none",
                                         request.State));
            }
            else if (response.IsSuccess)
            {
                Debug.Log(string.Format("Status Code: {0} - Response: {1}", response.StatusCode, response.DataAsText));
            }
            else
            {
                Debug.Log(string.Format("Error Code: {0}", response.StatusCode));
            }
        }
    }
}
