// Stand-in for DOTween's DG.Tweening.Core.TweenerCore (no engine here): the typed tweener the shortcuts return.
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
    }
}
