/*
 * Bundles a player id, a command list and a maximum depth, all set by the constructor.
 */
namespace Project.Scripts.IA
{
    class WorkUnit
    {
        public int ForPayerId;
        public CommandList CommandList;
        public int MaxDepth;

        public WorkUnit(int forPlayerId, CommandList commandList, int maxDepth)
        {
            this.ForPayerId = forPlayerId;
            this.CommandList = commandList;
            this.MaxDepth = maxDepth;
        }

    }
}
