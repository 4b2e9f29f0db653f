/*
 * Exposes the visible tools, runs a tool by name and registers ToolChanged callbacks that return
 * the updated tool names.
 */
using System.Collections.Generic;

namespace BelveTro.Common
{
    public delegate List<string> ToolChanged();

    public interface IToolContainer
    {
        List<string> GetVisibleTools();
        void RegisterToolChangedHanlder(ToolChanged Handler);
        void UnRegisterToolChangedHanlder(ToolChanged Handler);
        bool Tool(string ToolName);
        object GetController();
    }
}
