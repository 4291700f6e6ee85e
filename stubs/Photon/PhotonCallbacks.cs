// Part of the stand-in for the multiplayer service's client: the queue of what happens "on the
// network". Each entry runs on a later frame of the host's frame loop than the one it was queued in,
// driven by a PhotonCallbackPump; callbacks are sent by name to every MonoBehaviour of the scene, as the
// service's client does (PunBehaviour's overrides are reached the same way).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

internal static class PhotonCallbacks
{
    private const BindingFlags AnyInstanceMethod =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    private static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

    private static PhotonCallbackPump pump;

    /// <summary>Runs the action on the next frame.</summary>
    public static void Enqueue(Action action)
    {
        if (pump == null)
        {
            var host = new GameObject("PhotonCallbackPump");
            pump = host.AddComponent<PhotonCallbackPump>();
            UnityEngine.Object.DontDestroyOnLoad(host);
            pump.Begin();
        }

        pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
    }

    /// <summary>Sends the callback on the next frame to every MonoBehaviour that has a method of that name.</summary>
    public static void Send(string methodName, params object[] args)
    {
        Enqueue(() => SendNow(methodName, args));
    }

    /// <summary>Runs, in order, the entries queued on other frames than this one.</summary>
    internal static void RunDue()
    {
        var frame = Time.frameCount;
        var due = new List<Action>();
        for (var i = 0; i < pending.Count; i++)
        {
            // "Other" rather than "earlier": after the host resets its time, older entries carry higher numbers.
            if (pending[i].Key != frame)
            {
                due.Add(pending[i].Value);
                pending.RemoveAt(i);
                i--;
            }
        }

        foreach (var action in due)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                // One failing entry is logged, as the engine logs a failing Update; the others still run.
                Debug.LogException(exception);
            }
        }
    }

    /// <summary>Sends the callback now to every MonoBehaviour that has a method of that name.</summary>
    public static void SendNow(string methodName, params object[] args)
    {
        foreach (var behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
        {
            var method = FindMethod(behaviour.GetType(), methodName, args);
            if (method == null)
            {
                continue;
            }

            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? new object[0] : args);
            }
            catch (TargetInvocationException exception)
            {
                // As the engine does with a message, a receiver that throws is logged and the others still get it.
                Debug.LogException(exception.InnerException ?? exception);
            }
        }
    }

    /// <summary>The method of that name taking these arguments (or none), searched from the most derived type up.</summary>
    private static MethodInfo FindMethod(Type type, string methodName, object[] args)
    {
        for (var current = type; current != null && current != typeof(UnityEngine.MonoBehaviour); current = current.BaseType)
        {
            foreach (var method in current.GetMethods(AnyInstanceMethod))
            {
                if (method.Name == methodName
                    && (method.GetParameters().Length == 0 || ParametersFit(method, args)))
                {
                    return method;
                }
            }
        }

        return null;
    }

    /// <summary>Whether the arguments can be passed to the method's parameters as they are.</summary>
    internal static bool ParametersFit(MethodInfo method, object[] args)
    {
        var parameters = method.GetParameters();
        if (parameters.Length != args.Length)
        {
            return false;
        }

        for (var i = 0; i < parameters.Length; i++)
        {
            var type = parameters[i].ParameterType;
            if (args[i] == null
                ? type.IsValueType && Nullable.GetUnderlyingType(type) == null
                : !type.IsInstanceOfType(args[i]))
            {
                return false;
            }
        }

        return true;
    }
}
