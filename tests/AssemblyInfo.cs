// The tests share the scene, player data and singletons.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
