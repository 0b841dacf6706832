using EngineStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine stand-in is static state, so each test starts from a reset one.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
    }
}
