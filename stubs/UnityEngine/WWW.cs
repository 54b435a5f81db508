// Stand-in for Unity's UnityEngine.WWW and AsyncOperation (no engine here): no network; operations are done at once, a download with no error and a blank texture.
namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        public WWW(string url)
        {
            texture = new Texture2D(2, 2);
        }

        public Texture2D texture { get; private set; }

        public string error { get; private set; }

        public void Dispose()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1f;
    }
}
