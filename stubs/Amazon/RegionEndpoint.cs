// Stand-in for the AWS SDK's region endpoints: names the region a client was made for.
namespace Amazon
{
    public sealed class RegionEndpoint
    {
        public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");

        private readonly string systemName;

        private RegionEndpoint(string systemName)
        {
            this.systemName = systemName;
        }

        public override string ToString()
        {
            return systemName;
        }
    }
}
