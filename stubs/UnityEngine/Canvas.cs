// Stand-in for Unity's UnityEngine.CanvasGroup (no engine here): a plain state holder.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}
