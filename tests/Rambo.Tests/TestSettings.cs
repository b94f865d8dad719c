// The engine stand-in and the framework keep global state (frame loop, Input, singletons): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
