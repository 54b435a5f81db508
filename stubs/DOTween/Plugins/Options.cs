// Stand-in for DOTween's DG.Tweening.Plugins.Options (no engine here): option markers of the typed tweeners.
namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }

    public struct FloatOptions : IPlugOptions
    {
    }

    public struct VectorOptions : IPlugOptions
    {
    }

    public struct ColorOptions : IPlugOptions
    {
    }

    public struct QuaternionOptions : IPlugOptions
    {
    }
}
