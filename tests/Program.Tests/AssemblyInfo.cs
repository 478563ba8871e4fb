using Xunit;

// The game runs on one Unity world and one set of singletons: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
