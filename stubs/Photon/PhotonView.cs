// Stand-in for the multiplayer service's PhotonView: the component that a view id names on every
// client, and that RPCs are called on. RPCs run on the local client's views only: with targets that
// include the local player the [PunRPC] methods of the view's GameObject run at once; "others" are
// nobody, since the local player is alone in its room.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    private const BindingFlags AnyInstanceMethod =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    private static readonly Dictionary<int, PhotonView> viewsById = new Dictionary<int, PhotonView>();

    private int id;

    /// <summary>The view's id; setting it makes the view the one that Find gives for the id.</summary>
    public int viewID
    {
        get => id;
        set
        {
            Unregister();
            id = value;
            if (id != 0)
            {
                viewsById[id] = this;
            }
        }
    }

    /// <summary>The live view with that id, or null.</summary>
    public static PhotonView Find(int viewID)
    {
        if (viewsById.TryGetValue(viewID, out var view) && view != null)
        {
            return view;
        }

        return null;
    }

    /// <summary>
    /// Calls the [PunRPC] method of that name on the components of this GameObject, for the targets
    /// that are on this client. Needs a room; outside one, nothing is sent.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogWarning("RPC \"" + methodName + "\" is not sent: the client is in no room.");
            return;
        }

        if (IncludesLocalPlayer(target))
        {
            RunLocally(methodName, parameters ?? new object[0]);
        }
    }

    private static bool IncludesLocalPlayer(PhotonTargets target)
    {
        switch (target)
        {
            case PhotonTargets.AllBuffered:
                return true;
            case PhotonTargets.Others:
            case PhotonTargets.OthersBuffered:
                return false;
            default:
                throw new ArgumentOutOfRangeException(nameof(target), target, null);
        }
    }

    private void RunLocally(string methodName, object[] parameters)
    {
        var behaviours = new List<MonoBehaviour>();
        GetComponents(behaviours);

        var called = false;
        foreach (var behaviour in behaviours)
        {
            var method = FindRpcMethod(behaviour.GetType(), methodName, parameters);
            if (method == null)
            {
                continue;
            }

            called = true;
            try
            {
                method.Invoke(behaviour, parameters);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        if (!called)
        {
            Debug.LogError("PhotonView " + id + " has no [PunRPC] method \"" + methodName + "\" taking "
                + parameters.Length + " such parameter(s).");
        }
    }

    private static MethodInfo FindRpcMethod(Type type, string methodName, object[] parameters)
    {
        for (var current = type; current != null && current != typeof(MonoBehaviour); current = current.BaseType)
        {
            foreach (var method in current.GetMethods(AnyInstanceMethod))
            {
                if (method.Name == methodName
                    && method.IsDefined(typeof(PunRPC), true)
                    && PhotonCallbacks.ParametersFit(method, parameters))
                {
                    return method;
                }
            }
        }

        return null;
    }

    private void Unregister()
    {
        if (id != 0 && viewsById.TryGetValue(id, out var view) && ReferenceEquals(view, this))
        {
            viewsById.Remove(id);
        }
    }
}
