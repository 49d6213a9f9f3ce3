/*
 * At Awake, collects every component on this GameObject that implements ITestFunctionExecutable.
 * Each of their OnTestExecution methods is added to the event, and Execute then fires them along
 * with any listeners set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Tan.Test
{
    public class FunctionExecuter : MonoBehaviour
    {
        public UnityEvent functions;

        void Awake()
        {
            // Components added after Awake are not picked up.
            var components = GetComponents<ITestFunctionExecutable>();
            for (int i = 0; i < components.Length; i++)
            {
                functions.AddListener(components[i].OnTestExecution);
            }
        }

        public void Execute()
        {
            functions.Invoke();
        }
    }
}
