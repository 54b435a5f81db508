/*
 * Pairs a command list with an integer value, both set by the constructor.
 */
namespace Project.Scripts.IA
{
    class CommandListEvaluation
    {
        public CommandList Commands;
        public int Value;

        public CommandListEvaluation(CommandList commands, int value)
        {
            this.Commands = commands;
            this.Value = value;
        }
    }
}
