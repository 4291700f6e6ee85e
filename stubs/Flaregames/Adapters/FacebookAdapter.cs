// Stand-in for the Flare SDK's Facebook adapter: starting it starts the Facebook SDK stand-in,
// and OnInitComplete is raised on a later frame, when that start has finished.
namespace Flaregames.Adapters
{
    using Lanralio.Adapters;
    using Lanralio.Adapters.FacebookAdapter;

    public class FacebookAdapter : IAdapter
    {
        public delegate void InitCompleteDelegate();

        public event InitCompleteDelegate OnInitComplete;

        public void Initialize()
        {
            FacebookInitializer.Initialize(() =>
            {
                OnInitComplete?.Invoke();
            });
        }
    }
}
