using Xunit;

// The tests show forms and move the one mouse pointer of the X display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
