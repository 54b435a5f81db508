// Stand-in for the studio's Root framework: RootBinding, the entry point to its modules.
public static class RootBinding
{
    private static readonly Root.Settings.Saving save = new Root.Settings.Saving();

    public static Root.Settings.Saving Save { get { return save; } }
}
