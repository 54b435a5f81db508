/*
 * Builds an uppercase hex string with two digits per byte, e.g. {0x0A, 0xFF} gives "0AFF".
 */
using System.Text;

public static class ByteConverter
{
    public static string ByteArrayToHex(byte[] bytes)
    {
        StringBuilder sb = new StringBuilder();
        foreach (byte b in bytes)
        {
            sb.Append(b.ToString("X2"));
        }

        return sb.ToString();
    }
}
