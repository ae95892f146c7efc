/*
 * Computes process-wide settings once, in the static constructor, before any field is first read:
 * a processor-count code and a shared boolean reference cell starting false.
 */
namespace App.Support
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Diagnostics;

    internal static class RuntimeSettings
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int CoreTypeCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpRef<bool> LimitFlagRef;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitTrigger;

        static RuntimeSettings()
        {
            int coreType;
            // Two or fewer processors give 0 and more give 1; for example, 4 processors gives 1.
            if (Environment.ProcessorCount <= 2)
            {
                coreType = 0;
            }
            else
            {
                coreType = 1;
            }
            CoreTypeCode = coreType;
            LimitFlagRef = new FSharpRef<bool>(false);
        }
    }
}
