/*
 * Defines a data-free exception whose instances all compare equal: equality is a type test against
 * InvalidName, and every hash code is 0. Equals(Object) delegates to Equals(Exception), and
 * GetHashCode() passes the F# generic comparer to the comparer overload.
 */
using System;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class InvalidName : Exception, System.Collections.IStructuralEquatable {

        public InvalidName() : base() {}
        /// <summary>
        /// Restores only the base Exception state, since the class declares no fields of its own.
        /// </summary>
        protected InvalidName(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

        #region Exception Equality

        /// <summary>
        /// Both branches return 0, so the comparer is ignored and all instances hash alike,
        /// matching their mutual equality.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return 0;
            } else {
                return 0;
            }
        }

        public override int GetHashCode() {
            System.Collections.IEqualityComparer comp = LanguagePrimitives.GenericEqualityComparer;
            return this.GetHashCode(comp);
        }

        public Boolean Equals(Object obj, System.Collections.IEqualityComparer comp) {
            if (this == null) {
                return (obj == null);
            } else {
                var comparand = obj as Exception;
                if (comparand != null) {
                // Any instance that passes the InvalidName type test counts as equal; an
                // ArgumentException, for example, yields false.
                if (! LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<InvalidName>(comparand)) {
                        return false;
                    } else {
                        return true;
                    }
                } else {
                    return false;
                }
            }
        }

        public Boolean Equals(Exception obj) {
            if (this == null) {
                return obj == null;
            } else {
                if (obj != null) {
                if (! LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<InvalidName>(obj)) {
                        return  false;
                    } else {
                        return true;
                    }
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// Null and non-exception objects give false without delegating.
        /// </summary>
        public override Boolean Equals(Object obj) {
            var comparand = obj as Exception;
            if (comparand != null) {
                return this.Equals(comparand);
            } else {
                return  false;
            }
        }

        #endregion
    }
}
