using Xunit;

// Every test sets and reads the one game position Funcs.gm.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
