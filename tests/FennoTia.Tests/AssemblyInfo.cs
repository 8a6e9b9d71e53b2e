using Xunit;

// The tests share one database and one site: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
