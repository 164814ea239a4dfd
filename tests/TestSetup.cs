using Xunit;

// The engine stand-in is one per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
