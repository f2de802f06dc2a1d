using Xunit;

// The engine keeps the open returns and the current one in TaxApplication, one set per process, so
// the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
