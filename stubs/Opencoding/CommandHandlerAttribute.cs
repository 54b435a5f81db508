// Stand-in for the Opencoding console's [CommandHandler] attribute.
using System;

namespace Opencoding.CommandHandlerSystem
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class CommandHandlerAttribute : Attribute
    {
        public string Description { get; set; }
    }
}
