using Xunit;

// The program keeps the loaded firm in static fields, and forms want one thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
