// Stand-in for the Flare SDK's builder: builds the stand-in client (FlareSdk).
namespace Flaregames
{
    public class FlareSdkBuilder
    {
        public IFlareSdk Build()
        {
            return new FlareSdk();
        }
    }
}
