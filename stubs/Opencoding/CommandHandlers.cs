// Stand-in for the Opencoding console's CommandHandlers: a registry of the [CommandHandler] methods of registered objects.
using System.Collections.Generic;
using System.Reflection;

namespace Opencoding.CommandHandlerSystem
{
    public static class CommandHandlers
    {
        private static readonly List<KeyValuePair<object, MethodInfo>> commands = new List<KeyValuePair<object, MethodInfo>>();

        public static void RegisterCommandHandlers(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            lock (commands)
            {
                UnregisterCommandHandlers(target);
                foreach (MethodInfo method in target.GetType().GetMethods(flags))
                {
                    if (method.GetCustomAttribute<CommandHandlerAttribute>() != null)
                    {
                        commands.Add(new KeyValuePair<object, MethodInfo>(target, method));
                    }
                }
            }
        }

        public static void UnregisterCommandHandlers(object target)
        {
            lock (commands)
            {
                commands.RemoveAll(command => ReferenceEquals(command.Key, target));
            }
        }
    }
}
