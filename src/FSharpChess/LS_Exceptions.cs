namespace FSharpChess
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Collections;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Exception for when an invalid mpGenType is passed to a function
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class InvalidMpGenType : Exception, IStructuralEquatable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="InvalidMpGenType" /> class.
        /// </summary>
        public InvalidMpGenType() { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="InvalidMpGenType" /> class.
        /// </summary>
        protected InvalidMpGenType(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        ///     Generates a hashcode using the given comparer
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            // Every instance yields the same hash, consistent with Equals treating any two
            // InvalidMpGenType values as equal; the comparer is not consulted.
            return 0;
        }

        /// <summary>
        ///     Standard GetHashCode function
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        ///     Standard Equals function
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            // In C# this is never null inside an instance method, so the null branch below cannot
            // run.
            InvalidMpGenType invalidMpGenType = this;
            if (invalidMpGenType == null)
                return obj == null;

            Exception exception = obj as Exception;

            if (exception != null)
            {
                // Equality depends only on the runtime type: message, stack trace and inner
                // exception are ignored, and a subclass instance also counts as equal.
                if (exception is InvalidMpGenType) return true;
                return false;
            }
            return false;
        }

        /// <summary>
        ///     Non-Object Type-Checked Version of Equals
        /// </summary>
        public bool Equals(Exception obj)
        {
            InvalidMpGenType invalidMpGenType = this;
            if (invalidMpGenType == null) return (obj == null);

            if (obj != null)
            {
                // Any InvalidMpGenType, or an object derived from it, is equal to this one; other
                // exception types are not.
                if (obj is InvalidMpGenType) return true;
                return false;
            }
            return false;
        }

        /// <summary>
        ///     Object Type-Checked Version of Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            InvalidMpGenType that = this;
            // Non-Exception arguments, including null, fall through to false; exceptions are
            // routed to the typed overload so both paths give the same answer.
            Exception exception = obj as Exception;
            if (exception != null) return that.Equals(exception);
            return false;
        }
    }

    /// <summary>
    ///     Exception for when an invalid mpState before the beginning of analysis
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class InvalidMpState : Exception, IStructuralEquatable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="InvalidMpState" /> class.
        /// </summary>
        public InvalidMpState() { }

        /// <summary>
        ///     Initializes a new instance of the <see cref="InvalidMpState" /> class.
        /// </summary>
        protected InvalidMpState(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        ///     Generates a hashcode using the given comparer
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            // Constant hash matches Equals, which treats all InvalidMpState instances as equal, so
            // they collapse to one key in hashed collections.
            return 0;
        }

        /// <summary>
        ///     Standard GetHashCode function
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        ///     Standard Equals function
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            // As in InvalidMpGenType, this is never null here, so the comparison against null in
            // the next line never decides the result.
            InvalidMpState invalidMpState = this;
            if (invalidMpState == null) return (obj == null);

            Exception exception = obj as Exception;

            if (exception != null)
            {
                // Only the runtime type is checked; differing messages or inner exceptions still
                // compare equal.
                if (exception is InvalidMpState) return true;
                return false;
            }
            return false;
        }

        /// <summary>
        ///     Non-Object Type-Checked Version of Equals
        /// </summary>
        public bool Equals(Exception obj)
        {
            InvalidMpState invalidMpState = this;
            if (invalidMpState == null) return (obj == null);

            if (obj != null)
            {
                if (obj is InvalidMpState) return true;
                return false;
            }
            return false;
        }

        /// <summary>
        ///     Object Type-Checked Version of Equals
        /// </summary>
        public override bool Equals(object obj)
        {
            InvalidMpState that = this;
            // Null or non-Exception arguments yield false; exceptions go through the typed
            // overload.
            Exception exception = obj as Exception;
            if (exception != null) return that.Equals(exception);
            return false;
        }
    }
}
