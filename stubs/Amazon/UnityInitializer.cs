// Stand-in for the AWS SDK's Unity start-up hook. The real SDK runs its callbacks from the object
// attached here; the stand-in runs them on the engine stand-in's next frame, so attaching only needs to be
// accepted.
namespace Amazon
{
    using UnityEngine;

    public static class UnityInitializer
    {
        public static void AttachToGameObject(GameObject gameObject)
        {
        }
    }
}
