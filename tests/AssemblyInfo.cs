// The library keeps shared static state (Log, ApplicationObject.CurrentApplication): run tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
