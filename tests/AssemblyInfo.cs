using Xunit;

// The game keeps its singletons in static fields and the engine stand-in is one static loop, so
// the tests run one at a time; scene tests also share the "Engine" collection.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
