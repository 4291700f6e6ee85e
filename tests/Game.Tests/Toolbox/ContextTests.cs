/*
 * Installs a GameContext built from a config entry into the static GlobalContext, then checks that
 * the context's model, service and signal-to-command binding become reachable and that
 * uninstalling removes them and disposes the model. ScoreConfig binds the model only under its
 * interface, binds a service, and binds a command to a signal it fetches from GlobalContext.
 * AddScoreCommand resolves the model through GlobalContext each time it runs, so a dispatch only
 * changes the score while a binding is present. Tests that stay open across assertions uninstall
 * their contexts in finally blocks.
 */
using System;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Exceptions;
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Models.impl;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityUtilities.Communication.Signals.impl;
using Xunit;

namespace Game.Tests.Toolbox
{
    /// <summary>
    /// The global context keeps its registries in static fields, so these tests share one collection
    /// and each uninstalls what it installs.
    /// </summary>
    [Collection("GlobalContext")]
    public class ContextTests
    {
        public interface IScoreModel : IModel
        {
            int Score { get; set; }
        }

        /// <summary>
        /// Disposed records that uninstalling called Dispose, while Score stays readable afterwards
        /// for the check that a later dispatch has no effect.
        /// </summary>
        private class ScoreModel : AModel, IScoreModel, IDisposable
        {
            public int Score { get; set; }

            public bool Disposed;

            public override void Dispose()
            {
                Disposed = true;
            }
        }

        private class ScoreService : IService
        {
        }

        public class AddScoreSignal : Signal<int>
        {
        }

        private class AddScoreCommand : ICommand<int>
        {
            public void Execute(int points)
            {
                GlobalContext.GetModel<IScoreModel>().Score += points;
            }
        }

        private class ScoreConfig : IConfigEntry
        {
            /// <summary>
            /// Created with the config so a test can compare it by reference with what
            /// GlobalContext returns.
            /// </summary>
            public readonly ScoreModel Model = new ScoreModel();

            public void Bind(IBinder binder)
            {
                // Bound under IScoreModel only, which is why the lookup by the concrete ScoreModel
                // type finds no binding.
                binder.BindModel<IScoreModel>(Model);
                binder.BindService(new ScoreService());
                // The signal instance comes from GlobalContext at bind time, so dispatching
                // GlobalContext's AddScoreSignal reaches this command.
                binder.SignalBinder.BindCommand(GlobalContext.GetSignal<AddScoreSignal>(), new AddScoreCommand());
            }
        }

        [Fact]
        public void InstalledContextBindsItsConfigsUntilUninstalled()
        {
            var config = new ScoreConfig();

            Assert.True(GlobalContext.InstallContext(new GameContext("score", config)));
            Assert.True(GlobalContext.IsContextInstalled("score"));
            Assert.Same(config.Model, GlobalContext.GetModel<IScoreModel>());
            Assert.NotNull(GlobalContext.GetService<ScoreService>());
            Assert.False(GlobalContext.Models.HasBinding<ScoreModel>());

            GlobalContext.GetSignal<AddScoreSignal>().Dispatch(3);
            Assert.Equal(3, config.Model.Score);

            Assert.True(GlobalContext.UninstallContext("score"));
            Assert.False(GlobalContext.IsContextInstalled("score"));
            Assert.True(config.Model.Disposed);
            Assert.Null(GlobalContext.GetModel<IScoreModel>());
            Assert.Null(GlobalContext.GetService<ScoreService>());
            // After the uninstall the same dispatch leaves Score at 3, showing the command binding
            // left with the context.
            GlobalContext.GetSignal<AddScoreSignal>().Dispatch(3);
            Assert.Equal(3, config.Model.Score);
        }

        [Fact]
        public void ContextIsInstalledOnceAndNotConfiguredAfterwards()
        {
            var config = new ScoreConfig();
            var context = new GameContext("twice", config);
            Assert.True(GlobalContext.InstallContext(context));
            try
            {
                // A second context with a name already installed is refused, and its config is not
                // bound, so the first model is still returned.
                Assert.False(GlobalContext.InstallContext(new GameContext("twice", new ScoreConfig())));
                Assert.Same(config.Model, GlobalContext.GetModel<IScoreModel>());
                // Configuring a context that has already been installed throws instead of adding
                // bindings.
                Assert.Throws<ContextAlreadyStartedException>(() => context.Configure(new ScoreConfig()));
            }
            finally
            {
                GlobalContext.UninstallContext("twice");
            }

            // Uninstalling a name that is no longer installed returns false.
            Assert.False(GlobalContext.UninstallContext("twice"));
        }

        [Fact]
        public void UninstallingAContextLeavesTheBindingsThatAnEarlierContextMadeOfTheSameTypes()
        {
            var first = new ScoreConfig();
            Assert.True(GlobalContext.InstallContext(new GameContext("first", first)));
            try
            {
                Assert.True(GlobalContext.InstallContext(new GameContext("second", new ScoreConfig())));
                var service = GlobalContext.GetService<ScoreService>();
                // Removing the later context must not take away or dispose the same-typed bindings
                // of the earlier one, and the service resolved while both were installed is still
                // the one resolved afterwards.
                Assert.True(GlobalContext.UninstallContext("second"));

                Assert.Same(first.Model, GlobalContext.GetModel<IScoreModel>());
                Assert.False(first.Model.Disposed);
                Assert.Same(service, GlobalContext.GetService<ScoreService>());
            }
            finally
            {
                GlobalContext.UninstallContext("first");
            }
        }
    }
}
