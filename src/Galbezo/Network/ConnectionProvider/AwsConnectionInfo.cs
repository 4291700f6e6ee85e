/*
 * Asset that describes an AWS endpoint: it builds request and ping URIs from a base link plus a
 * stage, and adds the API key, encoding, user and device headers.
 */
using System;

using Galbezo.Network.Requests;
using UnityEngine;

namespace Galbezo.Network.ConnectionProvider {

    [CreateAssetMenu(menuName = "Galbezo/Network/Connection Info - AWS", fileName = "AwsConnectionInfo", order = 1)]
    public class AwsConnectionInfo : ScriptableObject, IConnectionInfo, IHeaderModifier, IUriBuilder {
        
        [SerializeField]
        private string stage = string.Empty;

        [SerializeField]
        private string link;

        [SerializeField]
        private string apiKey;

        [SerializeField]
        private string contentType;
        
        private UriBuilder uriBuilder;

        /// <summary>
        /// Created from link on first access and then reused, so later edits to link are not picked
        /// up, and each GetUri call overwrites the shared Path.
        /// </summary>
        public UriBuilder UriBuilder {
            get {
                if (uriBuilder == null) {
                    uriBuilder = new UriBuilder(link);
                }
                return uriBuilder;
            }
        }
        
        public void AddCustomHeaders(Action<string, string> addHeaderFunc, IBackendRequest request) {
            addHeaderFunc("Accept-Encoding", "gzip, identity");
            addHeaderFunc("x-api-key", apiKey);

            // User and device headers are added only when a request is given.
            if (request != null) {
                addHeaderFunc("x-galbezo-user-id", request.UserId);
                addHeaderFunc("x-galbezo-device-id", request.DeviceId);
            }
        }

        public void SetHeaders(Action<string, string> setHeaderFunc, IBackendRequest request) {
            setHeaderFunc("Content-Type", contentType);
        }

        public Uri GetUri(IBackendRequest request) {
            // An empty stage or "/" gives the bare request id as the path; stage "v1" with request
            // id "login" gives "v1/login".
            if (string.IsNullOrEmpty(stage)) {
                UriBuilder.Path = request.RequestId;
            } else if (stage.Equals("/")) {
                UriBuilder.Path = request.RequestId;
            } else {
                UriBuilder.Path = stage + "/" + request.RequestId;
            }
            return UriBuilder.Uri;
        }

        public Uri GetPingUri() {
            // There is no empty-stage check here, so an empty stage gives "/ping".
            UriBuilder.Path = stage + "/ping";
            return UriBuilder.Uri;
        }
    }
}
