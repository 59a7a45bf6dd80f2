using System;

namespace LorvoZo
{
    /// <summary>
    /// 用於指出應用於目標的使用須完整支援 LorvoZo 核心功能。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method
        | AttributeTargets.Property | AttributeTargets.Assembly)]
    public sealed class LorvoZoFullFunctionalModeRequiredAttribute : Attribute
    {
    }
}
