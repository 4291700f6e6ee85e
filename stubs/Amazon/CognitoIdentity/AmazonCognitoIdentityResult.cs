// Stand-in for the AWS SDK's identity call result: the answer, or the exception that stopped it.
namespace Amazon.CognitoIdentity
{
    using System;

    public class AmazonCognitoIdentityResult<T>
    {
        public AmazonCognitoIdentityResult(T response, Exception exception)
        {
            Response = response;
            Exception = exception;
        }

        public T Response { get; }

        public Exception Exception { get; }
    }
}
