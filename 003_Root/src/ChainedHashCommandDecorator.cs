/*
 * Wraps a command with a chained hash: a first command keeps its own content hash, and each later
 * one hashes its parent's chained hash followed by its own content hash, so every link's hash
 * depends on all commands before it.
 */
using System;
using System.Linq;

public class ChainedHashCommandDecorator
{
    private readonly byte[] _chainedHash;
    private readonly AHashableCommand _command;

    private string _cachedChainedHashString;

    public ChainedHashCommandDecorator(AHashableCommand command)
    {
        _chainedHash = command.GetContentHash();
        _command = command;
    }

    public ChainedHashCommandDecorator(ChainedHashCommandDecorator parent,
                                       AHashableCommand command)
    {
        byte[] parentChainedHash = parent.GetChainedHash();
        byte[] contentHash = command.GetContentHash();

        // Parent bytes come first, then content; for two SHA-1 digests that is 20 + 20 = 40 bytes.
        byte[] inputHash = new byte[parentChainedHash.Length
                                    + contentHash.Length];

        for (int i = 0; i < parentChainedHash.Length; ++i)
        {
            inputHash[i] = parentChainedHash[i];
        }

        for (int i = 0; i < contentHash.Length; ++i)
        {
            inputHash[parentChainedHash.Length + i] = contentHash[i];
        }

        _chainedHash = AHashableCommand.SHA.ComputeHash(inputHash);
        _command = command;
    }

    public ICommand GetCommand()
    {
        return _command;
    }

    public byte[] GetChainedHash()
    {
        return _chainedHash;
    }

    /// <summary>
    /// Only the last requested length is kept, so alternating lengths recompute each time;
    /// CommandList looks entries up by the default 8-character prefix.
    /// </summary>
    public string GetChainedHashString(int length = 8)
    {
        // Computed once per length. The chained hash is readonly, so the cache cannot go stale.
        if (_cachedChainedHashString != null && _cachedChainedHashString.Length == length)
        {
            return _cachedChainedHashString;
        }

        byte[] hash = GetChainedHash();

        _cachedChainedHashString = ByteConverter.ByteArrayToHex(hash).Substring(
            0, length);

        return _cachedChainedHashString;
    }

    public bool IsEqualTo(ChainedHashCommandDecorator other)
    {
        if (other == this)
        {
            return true;
        }

        // Distinct decorator objects count as equal when their chained hashes match byte for byte.
        return _chainedHash.SequenceEqual(other.GetChainedHash());
    }
}
