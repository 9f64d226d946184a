// Stand-ins for outside code that is not to be had: the host framework's log (namespace
// ServiceSimulator.Extension) and the two attributes of PropertyTools.DataAnnotations that the
// settings carry, which no registry here serves.
using System;

namespace ServiceSimulator.Extension
{
    public static class Log
    {
        public static void E(string message, string source)
        {
            Console.Error.WriteLine("[E] {0}: {1}", source, message);
        }

        public static void I(string message, string source)
        {
            Console.WriteLine("[I] {0}: {1}", source, message);
        }
    }
}

namespace PropertyTools.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class CategoryAttribute : Attribute
    {
        public string Category { get; }

        public CategoryAttribute(string category)
        {
            Category = category;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class DisplayNameAttribute : Attribute
    {
        public string DisplayName { get; }

        public DisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }
    }
}
