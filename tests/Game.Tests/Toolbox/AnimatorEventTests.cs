using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Animation.AnimationEvents.StateMachineBehaviours;
using Xunit;

namespace Game.Tests.Toolbox
{
    [Collection("Engine")]
    public class AnimatorEventTests : IDisposable
    {
        public AnimatorEventTests()
        {
            Host.Reset();
        }

        public void Dispose()
        {
            Host.Reset();
        }

        [Fact]
        public void StateChangesReachTheListenersOfThatStateOnly()
        {
            // The controller asset's states carry the dispatcher, as its serialized data would.
            var controller = new RuntimeAnimatorController();
            // The behaviour list is private, so it is set by reflection; without the dispatcher no
            // state events would be raised.
            typeof(RuntimeAnimatorController)
                .GetField("m_StateMachineBehaviours", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(controller, new StateMachineBehaviour[] { ScriptableObject.CreateInstance<StateEventDispatcher>() });
            var animator = new GameObject("Dialog").AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;

            int openEntered = 0;
            int openLeft = 0;
            animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Open", () => openEntered++);
            animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, "Open", () => openLeft++);

            // Entering "Closed" touches neither "Open" listener, so the pair stays (0, 0).
            animator.Play("Closed");
            Host.Step(0.1f);
            Assert.Equal((0, 0), (openEntered, openLeft));

            animator.Play("Open");
            Host.Step(0.1f);
            Assert.Equal((1, 0), (openEntered, openLeft));

            // Leaving "Open" for "Closed" raises StateLeft once, giving (1, 1), while the enter
            // count stays at 1.
            animator.Play("Closed");
            Host.Step(0.1f);
            Assert.Equal((1, 1), (openEntered, openLeft));
        }
    }
}
