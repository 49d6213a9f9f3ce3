namespace Tan.Test
{
    /// <summary>
    /// A component whose test function FunctionExecuter collects.
    /// </summary>
    public interface ITestFunctionExecutable
    {
        void OnTestExecution();
    }
}
