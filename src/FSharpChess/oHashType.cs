/*
 * Defines a three-valued type whose cases Exact, Alpha and Beta carry the tags 0, 1 and 2, marked
 * as a sum type for FSharp.Core. The static properties hand out one shared instance per case, and
 * the Is* properties test the tag. Ordering, equality and hashing look only at the integer tag, so
 * two instances with the same tag behave as equal even if they are different objects.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FSharpChess
{
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class oHashType : IEquatable<oHashType>, IStructuralEquatable, IComparable<oHashType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number behind every comparison, hash and equality below; the three shared instances use
    /// 0, 1 and 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Shared instance returned by every read of Exact.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly oHashType _unique_Exact = new oHashType(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly oHashType _unique_Alpha = new oHashType(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly oHashType _unique_Beta = new oHashType(2);

    /// <summary>
    /// Accepts any int, but outside this assembly the only instances come from the three static
    /// properties, so tags stay in 0 to 2.
    /// </summary>
    [DebuggerNonUserCode]
    internal oHashType(int _tag) => this._tag = _tag;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static oHashType Exact
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => oHashType._unique_Exact;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExact
    {
      [DebuggerNonUserCode] get => this.Tag == 0;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static oHashType Alpha
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => oHashType._unique_Alpha;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAlpha
    {
      [DebuggerNonUserCode] get => this.Tag == 1;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static oHashType Beta
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => oHashType._unique_Beta;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBeta
    {
      [DebuggerNonUserCode] get => this.Tag == 2;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode] get => this._tag;
    }

    /// <summary>
    /// Called by the DebuggerDisplay attribute; formats the value with the "%+0.8A" pattern so the
    /// debugger shows the case name.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<oHashType, string>>(new PrintfFormat<FSharpFunc<oHashType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Orders by tag, so Exact &lt; Alpha &lt; Beta, and null sorts before any instance; for
    /// example Alpha.CompareTo(Beta) sees 1 versus 2 and returns -1.
    /// </summary>
    public int CompareTo(oHashType obj)
    {
      if (this != null)
      {
        if (obj == null)
          return 1;
        int tag = this._tag;
        int num1 = obj._tag;
        return tag != num1 ? (tag >= num1 ? 1 : -1) : 0;
      }
      return obj == null ? 0 : -1;
    }

    /// <summary>
    /// A non-oHashType argument makes the cast throw InvalidCastException, while null casts cleanly
    /// and yields 1.
    /// </summary>
    public int CompareTo(object obj) => this.CompareTo((oHashType) obj);

    /// <summary>
    /// Gives the same ordering as the typed CompareTo; the comparer plays no part because tags are
    /// plain ints.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      oHashType oHashType = (oHashType) obj;
      if (this != null)
      {
        if (oHashType == null)
          return 1;
        int tag = this._tag;
        int num1 = oHashType._tag;
        return tag != num1 ? (tag >= num1 ? 1 : -1) : 0;
      }
      return oHashType == null ? 0 : -1;
    }

    /// <summary>
    /// The hash is the tag itself (0, 1 or 2), which keeps it consistent with tag-based equality.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null)
        return 0;
      return this.Tag;
    }

    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Any object that is not an oHashType, null included, compares unequal to an instance.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        oHashType oHashType = obj as oHashType;
        return oHashType != null && this._tag == oHashType._tag;
      }
      return obj == null;
    }

    public bool Equals(oHashType obj)
    {
      if (this != null)
      {
        if (obj == null)
          return false;
        return this._tag == obj._tag;
      }
      return obj == null;
    }

    /// <summary>
    /// Routes through the typed Equals after the type test, so both overloads agree.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      oHashType oHashType = obj as oHashType;
      return oHashType != null && this.Equals(oHashType);
    }
  }
}
