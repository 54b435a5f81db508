/*
 * A marker attribute with no data, allowed at most once on a method or property.
 */
using UnityEngine;
using System;

namespace Opencoding.Demo.CommandSecurity {
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public class SecureCommandHandlerAttribute : Attribute {
        public SecureCommandHandlerAttribute() : base() {
        }
    }
}
