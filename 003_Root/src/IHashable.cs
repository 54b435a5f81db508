/// <summary>
/// Types that report a hash of their content as raw bytes.
/// </summary>
public interface IHashable {
    byte[] GetContentHash();
}
