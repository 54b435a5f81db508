/*
 * Keeps an ordered command history in which each entry's hash chains from the one before it, and
 * lets one list catch up to a longer one. Add appends and chains new commands, while the copy
 * constructor shares the source's decorators as they are. Committing takes two steps:
 * PrepareCommit marks the current head and FinalizeCommit makes it the last commit. FastForward
 * accepts the other list only if it holds that last commit and is longer, then replaces this list
 * with a prefix of the other's entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommandList
{
    private readonly LinkedList<ChainedHashCommandDecorator> _commands;
    private ChainedHashCommandDecorator _lastCommit;
    private ChainedHashCommandDecorator _commitCandidate;

    public CommandList()
    {
        _commands = new LinkedList<ChainedHashCommandDecorator>();
    }

    public CommandList(CommandList other)
    {
        _commands = new LinkedList<ChainedHashCommandDecorator>();
        // Copies decorator references rather than rechaining, so hashes stay identical to the
        // source's.
        seedFrom(other);
    }

    public CommandList Add(AHashableCommand command)
    {
        _commands.AddLast(_commands.Count > 0
                          ? new ChainedHashCommandDecorator(_commands.Last.Value,
                                                            command)
                          : new ChainedHashCommandDecorator(command));

        return this;
    }

    public CommandList Add(CommandList other)
    {
        // Each command is rechained on top of this list's tail, so its hash here depends on this
        // list's earlier entries, not on other's.
        foreach (AHashableCommand otherCommand in other.GetCommands())
        {
            Add(otherCommand);
        }

        return this;
    }

    private void seedFrom(CommandList other)
    {
        foreach (ChainedHashCommandDecorator command in other._commands)
        {
            _commands.AddLast(command);
        }
    }

    public int Count()
    {
        return _commands.Count;
    }

    public ChainedHashCommandDecorator GetHead()
    {
        return _commands != null && _commands.Last != null
               ? _commands.Last.Value : null;
    }

    public ChainedHashCommandDecorator GetPrevHead()
    {
        return _commands != null && _commands.Last != null
                                 && _commands.Last.Previous != null
               ? _commands.Last.Previous.Value : null;
    }

    public IEnumerable<ICommand> GetCommands()
    {
        LinkedListNode<ChainedHashCommandDecorator> node = _commands.First;
        while (node != null)
        {
            yield return node.Value.GetCommand();
            node = node.Next;
        }
    }

    /// <summary>
    /// Compares against the default 8-character hash string; returns the zero-based index of the
    /// first match, e.g. 2 when the third entry matches, or null when none does.
    /// </summary>
    public int? GetChainedHashPosition(string hash)
    {
        int pos = 0;
        LinkedListNode<ChainedHashCommandDecorator> node = _commands.First;

        while (node != null && node.Value.GetChainedHashString() != hash)
        {
            ++pos;
            node = node.Next;
        }

        return node != null ? pos : (int?)null;
    }

    public void PrepareCommit()
    {
        // Needs at least one command, since an empty list has no Last node.
        _commitCandidate = _commands.Last.Value;
    }

    public void FinalizeCommit()
    {
        _lastCommit = _commitCandidate;
    }

    public void CancelCommit()
    {
        _commitCandidate = null;
    }

    public bool FastForward(CommandList other, string hash)
    {
        // Example: with 3 entries here and the hash at index 5 in other, 5 - 3 + 1 = 3 is passed
        // on and becomes 6 entries, indices 0 to 5.
        int? hashPos = other.GetChainedHashPosition(hash);
        int currentCount = Count();
        
        // The hash must lie at or beyond this list's length. The entries up to and including the
        // hash's are passed as a count relative to the current length.
        return hashPos.HasValue && hashPos.HasValue
        && hashPos >= currentCount &&
               FastForward(other, (int) hashPos - currentCount + 1);
    }

    public bool FastForward(CommandList other,
                            int maxForward = int.MaxValue)
    {
        if (other == this)
        {
            return true;
        }

        // Both heads already hold the same chained hash, so there is nothing to take.
        if (_commands != null && _commands.Last != null && other._commands.Last != null
                              && other._commands.Last.Value.IsEqualTo(
                                      _commands.Last.Value))
        {
            return true;
        }

        bool hasSearchedHash = false;

        // Without a commit, any other list is an acceptable base.
        if (_lastCommit == null)
        {
            hasSearchedHash = true;
        }
        else
        {
            LinkedListNode<ChainedHashCommandDecorator> node =
                    other._commands.Last;

            // Walks back from other's newest entry to find the last commit; reaching the front
            // means other never had it.
            while (node != null && !node.Value.IsEqualTo(_lastCommit))
            {
                node = node.Previous;
            }

            hasSearchedHash = node != null;
        }

        if (!hasSearchedHash)
        {
            if (Debug.isDebugBuild)
            {
                string targetHash = other._commands.Last != null
                                    ? other._commands.Last.Value.GetChainedHashString()
                                    : "(null)";

                string currentHash = _lastCommit != null
                                     ? _lastCommit.GetChainedHashString()
                                     : "(null)";

                Debug.LogWarning("CommandList: will NOT fast-forward to "
                               + targetHash
                               + " ("
                               + Count()
                               + " -> "
                               + other.Count()
                               + "): last commit ("
                               + currentHash
                               + ") not found!");
            }

            return false;
        }

        // Only a strictly longer list may replace this one.
        if (other._commands.Count <= _commands.Count)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning(
                        "CommandList: fast-forward to smaller or same sized list!"
                );
            }

            return false;
        }

        // Turns the relative count into an absolute number of entries from other's front;
        // int.MaxValue stays as is and means all of them.
        if (maxForward < int.MaxValue)
        {
            maxForward += _commands.Count;
        }

        // This list's own entries are dropped and other's decorator objects reused; the commit
        // fields are left unchanged.
        _commands.Clear();

        LinkedListNode<ChainedHashCommandDecorator> otherCommand =
                other._commands.First;
        for (int i = 0; i < maxForward; ++i)
        {
            if (otherCommand == null)
            {
                break;
            }

            _commands.AddLast(otherCommand.Value);
            otherCommand = otherCommand.Next;
        }

        return true;
    }
}
