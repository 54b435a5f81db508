/// <summary>
/// Replays commands between two lists; the one-argument constructor starts with an empty target.
/// </summary>
public class CommandListAnimator{
    private readonly CommandList targetCommandList;
    private readonly CommandList commandList;


    public CommandListAnimator(CommandList list){
        this.commandList = list;
        targetCommandList = new CommandList ();
    }

    public CommandListAnimator(CommandList list, CommandList target)
    {
        this.commandList = list;
        targetCommandList = target;
    }

    public void FastForwardTarget(CommandList target)
    {
        targetCommandList.FastForward(target, int.MaxValue);
    }

    public ICommand FastForwardSourceOnce()
    {
        // A longer source is first copied whole into the target; then the source advances one step
        // and its head command is returned.
        if(this.commandList.Count() > targetCommandList.Count())
        {
            targetCommandList.FastForward(commandList, int.MaxValue);
        }

        commandList.FastForward(targetCommandList, 1);
        return this.commandList.GetHead().GetCommand();

    }

    public bool IsSourceCaughtUp()
    {
        // A null or empty target, or a source longer than the target, counts as caught up; a source
        // as long as the target, only when both heads are equal.
        if(targetCommandList == null || targetCommandList.Count() == 0)
        {
            return true;
        }

        if(commandList.Count() > targetCommandList.Count())
        {
            return true;
        }

        if(commandList.Count() < targetCommandList.Count())
        {
            return false;
        }

        return commandList.GetHead().IsEqualTo(targetCommandList.GetHead());
    }
}
