/*
 * Checks Signal dispatch: a normal listener hears every dispatch and a once listener hears only
 * the first. A command bound through a SignalBinder runs on each dispatch until its bindings are
 * disposed.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication.Signals.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    public class SignalTests
    {
        private class CountCommand : ICommand
        {
            public int Count;

            public void Execute()
            {
                Count++;
            }
        }

        [Fact]
        public void SignalReachesListenersOnceListenersOnlyOnceAndItsBoundCommand()
        {
            var signal = new Signal<string>();
            var heard = new List<string>();
            var command = new CountCommand();
            var binder = new SignalBinder();
            signal.AddListener(heard.Add);
            signal.AddListenerOnce(value => heard.Add("once " + value));
            // The command takes no argument, yet it runs on a signal that carries a string.
            binder.BindParameterlessCommand(signal, command);

            signal.Dispatch("a");
            signal.Dispatch("b");
            // The once listener fired after the normal one for "a" and was gone for "b".
            Assert.Equal(new[] { "a", "once a", "b" }, heard);
            Assert.Equal(2, command.Count);

            binder.DisposeBindings();
            // Method group delegates compare equal by target and method, so this removes the
            // listener added earlier.
            signal.RemoveListener(heard.Add);
            signal.Dispatch("c");
            // Nothing hears "c": heard stays at three entries and the command at 2.
            Assert.Equal(3, heard.Count);
            Assert.Equal(2, command.Count);
        }
    }
}
