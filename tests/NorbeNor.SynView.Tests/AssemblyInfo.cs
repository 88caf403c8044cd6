using Xunit;

// The throw flag is one global value and the camera stand-in holds one system: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
