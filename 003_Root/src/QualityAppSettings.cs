/// <summary>
/// Named quality presets, from FAST as value zero through PC as value four.
/// </summary>
public enum QualityAppSettings {
    FAST,
    AVERAGE,
    IPAD_FRAMERATE_FIX,
    HIGH,
    PC
}
