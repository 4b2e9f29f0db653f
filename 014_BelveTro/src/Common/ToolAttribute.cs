/*
 * Attribute that attaches a tool name, stored in a public field.
 */
using System;

namespace BelveTro.Common
{
    public class ToolAttribute : System.Attribute
    {
        public string ToolName;
        public ToolAttribute(string Name)
        {
            ToolName = Name;
        }
    }
}
