using System;
using UnityEngine.StandIn;
using UnityUtilities.Coroutines.impl;
using UnityUtilities.Invocation;
using Xunit;

namespace Game.Tests.Toolbox
{
    [Collection("Engine")]
    public class InvocationTests : IDisposable
    {
        private readonly CoroutineService service;

        public InvocationTests()
        {
            Host.Reset();
            service = new CoroutineService();
        }

        public void Dispose()
        {
            service.Dispose();
            Host.Reset();
        }

        [Fact]
        public void DelayedInvokeCallsBackOnceAfterItsDelay()
        {
            int calls = 0;
            service.StartCoroutine(new DelayedInvoke(() => calls++, TimeSpan.FromSeconds(1)));

            Host.Step(0.6f);
            Assert.Equal(0, calls);

            // 1.2 seconds have now passed, beyond the one-second delay.
            Host.Step(0.6f);
            Assert.Equal(1, calls);

            // The delay has already fired, so a long further step adds no call.
            Host.Step(5f);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void RepeatedInvokeCallsBackAtStartAndAfterEachInterval()
        {
            int calls = 0;
            // Passing true makes the first call happen at once on start, before any step.
            service.StartCoroutine(new RepeatedInvoke(() => calls++, 3, TimeSpan.FromSeconds(1), true));
            Assert.Equal(1, calls);

            for (int i = 0; i < 5; i++)
            {
                Host.Step(1.1f);
            }

            // Five steps of 1.1 seconds, 5.5 seconds in all, span more than three intervals, yet
            // the calls stop at four: the start call plus three.
            Assert.Equal(4, calls);
        }

        [Fact]
        public void StoppedCoroutineNeverCallsBack()
        {
            int calls = 0;
            var coroutine = service.StartCoroutine(new DelayedInvoke(() => calls++, TimeSpan.FromSeconds(1)));

            service.StopCoroutine(coroutine);
            Host.Step(2f);

            Assert.Equal(0, calls);
        }
    }
}
