/*
 * Base classes for response creators. The untyped one reports a null RequestType and ignores its
 * argument. The generic one reports typeof(TRequest) and casts its argument before passing it to
 * the typed CreateResponse.
 */
using System;


namespace SuperSpellSaga.Network.DevTest
{
    public abstract class AResponseCreator : IResponseCreator
    {
        public Type RequestType
        {
            get { return null; }
        }

        public object CreateResponse(object request = null)
        {
            return CreateResponse();
        }

        public abstract object CreateResponse();
    }

    public abstract class AResponseCreator<TRequest> : IResponseCreator
    {
        public Type RequestType
        {
            get { return typeof(TRequest); }
        }

        public object CreateResponse(object request)
        {
            // A request of another type throws InvalidCastException.
            return CreateResponse((TRequest)request);
        }

        public abstract object CreateResponse(TRequest request);
    }
}
