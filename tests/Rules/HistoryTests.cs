using Xunit;

namespace Tests.Rules
{
    /// <summary>The command history that GameManager replays: fast-forwards, and the animator between the local and the backend lists.</summary>
    public class HistoryTests
    {
        [Fact]
        public void FastForwardStopsAtTheSavedHashAndRefusesAnEmptyList()
        {
            CommandList game = Table.Start(2, 5);
            game = Table.DumbTurn(game);
            string saved = new CommandList(game).GetHead().GetChainedHashString(8);
            game = Table.DumbTurn(game);

            // As GameManager resumes a saved game: from an empty list up to the saved head, included.
            var local = new CommandList();
            Assert.True(local.FastForward(game, saved));
            Assert.Equal(saved, local.GetHead().GetChainedHashString(8));
            Assert.False(local.FastForward(new CommandList()));
        }

        [Fact]
        public void TheSourceIsCaughtUpOnlyWhenItHoldsTheTargetsHead()
        {
            CommandList start = Table.Start(2, 5);
            CommandList local = new CommandList(start).Add(new StartTurn());
            CommandList remote = Table.DumbTurn(start);
            var animator = new CommandListAnimator(local, new CommandList(start).Add(new EndTurn()));
            Assert.False(animator.IsSourceCaughtUp());

            animator = new CommandListAnimator(local, remote);
            while (!animator.IsSourceCaughtUp())
            {
                animator.FastForwardSourceOnce();
            }
            Assert.True(local.GetHead().IsEqualTo(remote.GetHead()));
        }
    }
}
