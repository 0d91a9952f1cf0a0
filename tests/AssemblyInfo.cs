using Xunit;

// Windows Forms under Mono is not thread-safe: the test classes that create controls run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
