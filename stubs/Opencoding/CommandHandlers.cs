// Stand-in for the Opencoding console's CommandHandlers: a registry of the [CommandHandler] methods of registered objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Opencoding.CommandHandlerSystem
{
    public static class CommandHandlers
    {
        public class Command
        {
            public string Name;
            public string Description;
            public object Target;
            public MethodInfo Method;
        }

        private static readonly List<Command> commands = new List<Command>();

        public static IReadOnlyList<Command> Commands
        {
            get
            {
                lock (commands)
                {
                    return commands.ToArray();
                }
            }
        }

        public static void RegisterCommandHandlers(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            lock (commands)
            {
                UnregisterCommandHandlers(target);
                foreach (MethodInfo method in target.GetType().GetMethods(flags))
                {
                    CommandHandlerAttribute attribute = method.GetCustomAttribute<CommandHandlerAttribute>();
                    if (attribute != null)
                    {
                        commands.Add(new Command { Name = method.Name, Description = attribute.Description, Target = target, Method = method });
                    }
                }
            }
        }

        public static void UnregisterCommandHandlers(object target)
        {
            lock (commands)
            {
                commands.RemoveAll(command => ReferenceEquals(command.Target, target));
            }
        }
    }
}
