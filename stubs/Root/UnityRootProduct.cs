// Stand-in for the studio's Root framework: the product description a settings asset carries.
namespace Root.UnityRootProductUtility
{
    [System.Serializable]
    public class UnityRootProduct
    {
    }
}
