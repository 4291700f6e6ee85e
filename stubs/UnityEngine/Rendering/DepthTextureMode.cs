// Stand-in for the Unity engine's DepthTextureMode: the depth textures a camera is asked to make.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }
}
