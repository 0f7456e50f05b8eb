using Xunit;

// EX_Support and EX_TerminalServer share DataCenter's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
