// A stand-in for XLua: the attributes and the sample class HotfixCalc that CS.cs names. They only
// mark code for XLua's generator; no Lua runs here.
using System;

namespace XLua
{
    public enum OptimizeFlag
    {
        Default,
        PackAsTable
    }

    // Marks a value type that XLua passes to Lua without boxing.
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Struct)]
    public class GCOptimizeAttribute : Attribute
    {
        public OptimizeFlag Flag { get; private set; }

        public GCOptimizeAttribute(OptimizeFlag flag = OptimizeFlag.Default)
        {
            Flag = flag;
        }
    }

    // Marks a delegate or interface that a Lua function may be bound to.
    [AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Interface)]
    public class CSharpCallLuaAttribute : Attribute
    {
    }
}

// XLua's hotfix sample class, named by the TestOutDelegate sample in CS.cs.
public class HotfixCalc
{
}
