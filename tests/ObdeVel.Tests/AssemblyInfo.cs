// The app keeps process-wide static state (Public_Variables, GlobalVariables, HOME): run tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
