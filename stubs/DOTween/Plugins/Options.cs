// Stand-in for DOTween's DG.Tweening.Plugins.Options (no engine here): option markers of the typed tweeners.
namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }

    public struct NoOptions : IPlugOptions
    {
    }

    public struct FloatOptions : IPlugOptions
    {
        public bool snapping;
    }

    public struct VectorOptions : IPlugOptions
    {
        public bool snapping;
    }

    public struct ColorOptions : IPlugOptions
    {
        public bool alphaOnly;
    }

    public struct QuaternionOptions : IPlugOptions
    {
        public RotateMode rotateMode;
    }
}
