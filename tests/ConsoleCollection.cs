using Xunit;

// Tests that redirect the console share it, so they do not run in parallel.
[CollectionDefinition("Console", DisableParallelization = true)]
public class ConsoleCollection { }
