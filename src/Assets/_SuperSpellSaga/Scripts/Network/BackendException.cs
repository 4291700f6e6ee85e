/*
 * Exception for backend failures that carries an EBackendErrorCode, set by either constructor and
 * read by BackendRequestFailedCommand to choose which dialog to show.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.Network {
    public class BackendException : Exception {
        public BackendException(string msg, EBackendErrorCode errorCode) : base (msg) {
            BackendErrorCode = errorCode;
        }

        public BackendException(string msg, EBackendErrorCode errorCode, Exception subException) : base (msg, subException) {
            BackendErrorCode = errorCode;
        }

        public EBackendErrorCode BackendErrorCode { get; set; }
    }
}
