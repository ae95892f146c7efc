/*
 * Applies a function to every element of an array in parallel with F# async workflows and collects
 * the results. cpu_async wraps each element in a delayed async through CreateDelayedAsync and
 * AsyncInvocation, runs them together with FSharpAsync.Parallel and blocks until all finish. It
 * also exposes the RuntimeSettings values as core_type and LimitFlag.
 */
namespace FSharpChess
{
    using App.Support;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using System;
    using System.Diagnostics;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Parallel
    {
        internal static FSharpAsync<TResult> CreateDelayedAsync<TInput, TResult>(FSharpFunc<TInput, TResult> f, TInput x)
        {
            // Delay defers f until the async is started, so nothing runs on the calling thread
            // while the array is built.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AsyncInvocation<TResult, TInput>(f, x));
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static int core_type
        {
            get
            {
                return RuntimeSettings.CoreTypeCode;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static FSharpRef<bool> LimitFlag
        {
            get
            {
                return RuntimeSettings.LimitFlagRef;
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static TResult[] cpu_async<TInput, TResult>(FSharpFunc<TInput, TResult> f, TInput[] i)
        {
            if (i == null)
            {
                throw new ArgumentNullException("array");
            }
            int length = i.Length;
            FSharpAsync<TResult>[] delayed = new FSharpAsync<TResult>[length];
            int last = length - 1;
            int index = 0;
            // This guards the do-while: an empty array skips the loop, and Parallel over no items
            // yields an empty result.
            if (last >= index)
            {
                do
                {
                    delayed[index] = CreateDelayedAsync<TInput, TResult>(f, i[index]);
                    index++;
                }
                while (index != (last + 1));
            }
            // Results keep input order. The two nulls select the default timeout and cancellation
            // token, and an exception from any f surfaces here.
            return FSharpAsync.RunSynchronously<TResult[]>(FSharpAsync.Parallel<TResult>(delayed), null, null);
        }

        [Serializable]
        internal partial class AsyncInvocation<TResult, TInput> : FSharpFunc<Unit, FSharpAsync<TResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TInput, TResult> Function;
            public TInput Argument;

            internal AsyncInvocation(FSharpFunc<TInput, TResult> f, TInput x)
            {
                this.Function = f;
                this.Argument = x;
            }

            public override FSharpAsync<TResult> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(this.Function.Invoke(this.Argument));
            }
        }
    }
}
