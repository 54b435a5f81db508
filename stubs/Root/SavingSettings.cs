// Stand-in for the studio's Root framework: the saving module's settings block.
namespace Root.Settings
{
    [System.Serializable]
    public class SavingSettings
    {
    }
}
