/*
 * Commands whose content hash is SHA-1 of their ToString text; the per-thread SHA field must be
 * set on each thread that hashes.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public abstract class AHashableCommand : ICommand, IHashable
{
    [ThreadStatic]
    public static SHA1 SHA;

    public abstract string
        Check(GameEngine gameEngine, CommandList commandList);

    public abstract void Execute(GameState gameState);

    public byte[] GetContentHash()
    {
        return SHA.ComputeHash(Encoding.Default.GetBytes(ToString()));
    }
}
