using Xunit;

// The game keeps its contexts, signals and the engine stand-in's frame loop in static state, so the
// tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
