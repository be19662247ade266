// Placeholder for the core's CustomYieldInstruction until the engine parts are merged (deleted at merge).
namespace UnityEngine
{
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
