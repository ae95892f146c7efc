/*
 * Provides field-by-field comparison and equality routines for Piece, Move and PlayerClock values,
 * plus small F# function objects that place pieces on a position and copy moves and strings. Each
 * comparer checks fields in a fixed order and returns the first non-zero result. Several comparers
 * hand their tail fields to a shorter comparer: ComparePiecesByNameThenCoordinates falls back to
 * ComparePiecesByCoordinates, and CompareMovesByFromTo falls back to CompareMovesByBitboards and
 * then CompareMovesByTimeAndFlags. The comparer-taking variants mirror these but use a
 * caller-supplied IComparer for the TimeSpan and DateTime steps. Booleans compare as 0 for false
 * and 1 for true, and internal calls pass null, the F# unit value, for the Unit parameters.
 */
namespace App.Support
{
    using Microsoft.FSharp.Core;
    using FSharpChess;
    using System;

    /// <summary>
    /// Each comparer returns a field's result as soon as that result is non-zero. A zero from a
    /// method means every field it reads is tied, including the fields read by any comparer it
    /// calls.
    /// </summary>
    internal static class ComparisonHelpers
    {
        /// <summary>
        /// Orders pieces by LastMoveTurnNo, then NoOfMoves, then IsPromoted, then Id. Two pieces compare equal only when all
        /// four fields match, so sorting with this keeps no other field stable.
        /// </summary>
        internal static int ComparePiecesByCoordinates(Piece @this, Piece obj, Unit unitVar)
        {
            // Holds the LastMoveTurnNo result; the nested blocks below run only while it is zero.
            int result = 0;
            int leftX = @this.LastMoveTurnNo;
            int rightX = obj.LastMoveTurnNo;
            // Example: LastMoveTurnNo 3 against 5 sets -1, and NoOfMoves, IsPromoted and Id are
            // never read.
            if (leftX < rightX)
            {
                result = -1;
            }
            else if (leftX > rightX)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            if (result == 0)
            {
                // On a turn-number tie, NoOfMoves decides: both at turn 4 with NoOfMoves 2 and 1
                // yields 1 from this step.
                int leftY = @this.NoOfMoves;
                int rightY = obj.NoOfMoves;
                int yResult;
                if (leftY < rightY)
                {
                    yResult = -1;
                }
                else if (leftY > rightY)
                {
                    yResult = 1;
                }
                else
                {
                    yResult = 0;
                }
                if (yResult == 0)
                {
                    bool leftFlag = @this.IsPromoted;
                    bool rightFlag = obj.IsPromoted;
                    int flagResult;
                    // Booleans become 0 and 1, so a piece with IsPromoted false orders before one
                    // with it true.
                    if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                    {
                        flagResult = -1;
                    }
                    else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                    {
                        flagResult = 1;
                    }
                    else
                    {
                        flagResult = 0;
                    }
                    if (flagResult == 0)
                    {
                        // Id is the last tie breaker; enum values compare by their underlying
                        // numbers, not by declaration names.
                        enmID leftId = @this.Id;
                        enmID rightId = obj.Id;
                        if (leftId < rightId)
                        {
                            return -1;
                        }
                        if (leftId > rightId)
                        {
                            return 1;
                        }
                        return 0;
                    }
                    // Each level hands back its own non-zero result on the way out, so the first
                    // differing field decides the sign.
                    return flagResult;
                }
                return yResult;
            }
            return result;
        }

        /// <summary>
        /// Orders pieces by Name, then Sq, then pcIsWhite, and only on a full tie falls back to the
        /// coordinate ordering above. Example: two pieces with equal Name and Sq but pcIsWhite false and
        /// true give -1 without reading the coordinates.
        /// </summary>
        internal static int ComparePiecesByNameThenCoordinates(Piece @this, Piece obj, Unit unitVar)
        {
            // Name is compared by its enum underlying value, so the order follows those numbers
            // and not the spelling of the names.
            int result = 0;
            enmName leftName = @this.Name;
            enmName rightName = obj.Name;
            if (leftName < rightName)
            {
                result = -1;
            }
            else if (leftName > rightName)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            if (result == 0)
            {
                // Sq compares as a plain int: equal Names with Sq 12 and 40 return -1.
                int leftValue = @this.Sq;
                int rightValue = obj.Sq;
                int valueResult;
                if (leftValue < rightValue)
                {
                    valueResult = -1;
                }
                else if (leftValue > rightValue)
                {
                    valueResult = 1;
                }
                else
                {
                    valueResult = 0;
                }
                if (valueResult == 0)
                {
                    bool leftFlag = @this.pcIsWhite;
                    bool rightFlag = obj.pcIsWhite;
                    int flagResult;
                    if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                    {
                        flagResult = -1;
                    }
                    else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                    {
                        flagResult = 1;
                    }
                    else
                    {
                        flagResult = 0;
                    }
                    if (flagResult == 0)
                    {
                        // Delegating keeps the four-field tail in one place; null is passed as the
                        // F# unit value.
                        return ComparePiecesByCoordinates(@this, obj, null);
                    }
                    return flagResult;
                }
                return valueResult;
            }
            return result;
        }

        /// <summary>
        /// Same field order as ComparePiecesByCoordinates (LastMoveTurnNo, NoOfMoves, IsPromoted, Id); kept as a separate
        /// routine for the comparer-based path below.
        /// </summary>
        internal static int ComparePiecesByCoordinatesAndId(Piece @this, Piece objTemp, Unit unitVar)
        {
            int result = 0;
            int leftX = @this.LastMoveTurnNo;
            int rightX = objTemp.LastMoveTurnNo;
            if (leftX < rightX)
            {
                result = -1;
            }
            else if (leftX > rightX)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            // This is the same tail as ComparePiecesByCoordinates. Both must keep the same field
            // order, or CompareNullablePiece and ComparePiecesByNameThenCoordinates would sort
            // tied pieces differently.
            if (result == 0)
            {
                // NoOfMoves is read only when LastMoveTurnNo ties; for example, 3 against 3 and
                // then 0 against 2 gives -1.
                int leftY = @this.NoOfMoves;
                int rightY = objTemp.NoOfMoves;
                int yResult;
                if (leftY < rightY)
                {
                    yResult = -1;
                }
                else if (leftY > rightY)
                {
                    yResult = 1;
                }
                else
                {
                    yResult = 0;
                }
                if (yResult == 0)
                {
                    bool leftFlag = @this.IsPromoted;
                    bool rightFlag = objTemp.IsPromoted;
                    int flagResult;
                    if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                    {
                        flagResult = -1;
                    }
                    else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                    {
                        flagResult = 1;
                    }
                    else
                    {
                        flagResult = 0;
                    }
                    if (flagResult == 0)
                    {
                        enmID leftId = @this.Id;
                        enmID rightId = objTemp.Id;
                        if (leftId < rightId)
                        {
                            return -1;
                        }
                        if (leftId > rightId)
                        {
                            return 1;
                        }
                        return 0;
                    }
                    return flagResult;
                }
                return yResult;
            }
            return result;
        }

        /// <summary>
        /// Compares against a value that arrives twice, as the untyped obj and the typed objTemp.
        /// obj is only tested for null, and every field is read from objTemp, so the result
        /// reflects objTemp alone. A null obj returns 1, which puts this piece after null.
        /// Otherwise the order is Name, Sq, pcIsWhite, then LastMoveTurnNo, NoOfMoves, IsPromoted
        /// and Id. For a non-null obj this matches ComparePiecesByNameThenCoordinates on every pair
        /// of pieces.
        /// </summary>
        internal static int CompareNullablePiece(Piece @this, object obj, Piece objTemp, Unit unitVar)
        {
            if (obj != null)
            {
                int result = 0;
                enmName leftName = @this.Name;
                // Fields come from objTemp, not obj; obj served only for the null test above.
                enmName rightName = objTemp.Name;
                if (leftName < rightName)
                {
                    result = -1;
                }
                else if (leftName > rightName)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
                // Name ties fall through to Sq and then pcIsWhite, mirroring
                // ComparePiecesByNameThenCoordinates but reading objTemp.
                if (result == 0)
                {
                    int leftValue = @this.Sq;
                    int rightValue = objTemp.Sq;
                    int valueResult;
                    if (leftValue < rightValue)
                    {
                        valueResult = -1;
                    }
                    else if (leftValue > rightValue)
                    {
                        valueResult = 1;
                    }
                    else
                    {
                        valueResult = 0;
                    }
                    if (valueResult == 0)
                    {
                        bool leftFlag = @this.pcIsWhite;
                        bool rightFlag = objTemp.pcIsWhite;
                        int flagResult;
                        // pcIsWhite false orders before true, so of two otherwise equal pieces the
                        // one with pcIsWhite false comes first.
                        if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                        {
                            flagResult = -1;
                        }
                        else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                        {
                            flagResult = 1;
                        }
                        else
                        {
                            flagResult = 0;
                        }
                        if (flagResult == 0)
                        {
                            // Ties on Name, Sq and pcIsWhite are broken by LastMoveTurnNo, NoOfMoves, IsPromoted and Id.
                            return ComparePiecesByCoordinatesAndId(@this, objTemp, null);
                        }
                        return flagResult;
                    }
                    return valueResult;
                }
                return result;
            }
            return 1;
        }

        /// <summary>
        /// Orders moves by MoveTime, then IsThreeMoveRepetition, then MateScore, then OppPly. The TimeSpan comparison goes through the
        /// F# generic comparer rather than a direct compare.
        /// </summary>
        internal static int CompareMovesByTimeAndFlags(Move @this, Move obj, Unit unitVar)
        {
            // GenericComparer is the F# default comparer, and for TimeSpan it uses the value's own
            // ordering. The shorter MoveTime sorts first, so 2 seconds comes before 3 seconds.
            int timeResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TimeSpan>(LanguagePrimitives.GenericComparer, @this.MoveTime, obj.MoveTime);
            // Early returns replace the nesting used by the piece comparers; the outcome is the
            // same first-difference rule.
            if (timeResult != 0)
            {
                return timeResult;
            }
            bool leftFlag = @this.IsThreeMoveRepetition;
            bool rightFlag = obj.IsThreeMoveRepetition;
            int flagResult;
            // false counts as 0, so a move without IsThreeMoveRepetition sorts before one with it.
            if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
            {
                flagResult = -1;
            }
            else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
            {
                flagResult = 1;
            }
            else
            {
                flagResult = 0;
            }
            if (flagResult != 0)
            {
                return flagResult;
            }
            // MateScore is signed, so -5 orders before 0 and 0 before 3.
            int leftValue = @this.MateScore;
            int rightValue = obj.MateScore;
            int valueResult;
            if (leftValue < rightValue)
            {
                valueResult = -1;
            }
            else if (leftValue > rightValue)
            {
                valueResult = 1;
            }
            else
            {
                valueResult = 0;
            }
            if (valueResult != 0)
            {
                return valueResult;
            }
            // The two int locals are reused for OppPly; this step returns directly and gives 0
            // only when all four fields tie.
            leftValue = @this.OppPly;
            rightValue = obj.OppPly;
            if (leftValue < rightValue)
            {
                return -1;
            }
            if (leftValue > rightValue)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Orders moves by HashCodeB, HashCodeC and HashCodeD as unsigned 64-bit values, then by the time and flag
        /// fields. Unsigned comparison matters: a value with the top bit set sorts after every
        /// smaller one instead of as negative.
        /// </summary>
        internal static int CompareMovesByBitboards(Move @this, Move obj, Unit unitVar)
        {
            ulong leftBits = @this.HashCodeB;
            ulong rightBits = obj.HashCodeB;
            int firstResult;
            if (leftBits < rightBits)
            {
                firstResult = -1;
            }
            else if (leftBits > rightBits)
            {
                firstResult = 1;
            }
            else
            {
                firstResult = 0;
            }
            // Later hash fields are read only on a tie, so equal HashCodeB values move on to
            // HashCodeC and then HashCodeD.
            if (firstResult == 0)
            {
                leftBits = @this.HashCodeC;
                rightBits = obj.HashCodeC;
                int secondResult;
                if (leftBits < rightBits)
                {
                    secondResult = -1;
                }
                else if (leftBits > rightBits)
                {
                    secondResult = 1;
                }
                else
                {
                    secondResult = 0;
                }
                if (secondResult == 0)
                {
                    leftBits = @this.HashCodeD;
                    rightBits = obj.HashCodeD;
                    int thirdResult;
                    if (leftBits < rightBits)
                    {
                        thirdResult = -1;
                    }
                    else if (leftBits > rightBits)
                    {
                        thirdResult = 1;
                    }
                    else
                    {
                        thirdResult = 0;
                    }
                    if (thirdResult == 0)
                    {
                        // A full tie on the three hash fields hands off to MoveTime, the
                        // repetition flag, MateScore and OppPly.
                        return CompareMovesByTimeAndFlags(@this, obj, null);
                    }
                    return thirdResult;
                }
                return secondResult;
            }
            return firstResult;
        }

        /// <summary>
        /// Full move ordering: pcLastMoveTurnNo, Score, HashCodeA, then the three ulong fields, then MoveTime, IsThreeMoveRepetition, MateScore and OppPly.
        /// Every field of the move takes part, so two moves compare 0 only when MovesEqual would
        /// also hold.
        /// </summary>
        internal static int CompareMovesByFromTo(Move @this, Move obj, Unit unitVar)
        {
            // Example: pcLastMoveTurnNo 7 against 7 and Score 50 against -20 returns 1 at the
            // Score step without reading any hash field.
            int leftFrom = @this.pcLastMoveTurnNo;
            int rightFrom = obj.pcLastMoveTurnNo;
            int fromResult;
            if (leftFrom < rightFrom)
            {
                fromResult = -1;
            }
            else if (leftFrom > rightFrom)
            {
                fromResult = 1;
            }
            else
            {
                fromResult = 0;
            }
            if (fromResult == 0)
            {
                int leftTo = @this.Score;
                int rightTo = obj.Score;
                int toResult;
                if (leftTo < rightTo)
                {
                    toResult = -1;
                }
                else if (leftTo > rightTo)
                {
                    toResult = 1;
                }
                else
                {
                    toResult = 0;
                }
                if (toResult == 0)
                {
                    // HashCodeA is compared unsigned, like HashCodeB to HashCodeD.
                    ulong leftBits = @this.HashCodeA;
                    ulong rightBits = obj.HashCodeA;
                    int bitsResult;
                    if (leftBits < rightBits)
                    {
                        bitsResult = -1;
                    }
                    else if (leftBits > rightBits)
                    {
                        bitsResult = 1;
                    }
                    else
                    {
                        bitsResult = 0;
                    }
                    if (bitsResult == 0)
                    {
                        // The handoff continues with HashCodeB, HashCodeC, HashCodeD and the time
                        // and flag fields, so the chain reads ten fields in all.
                        return CompareMovesByBitboards(@this, obj, null);
                    }
                    return bitsResult;
                }
                return toResult;
            }
            return fromResult;
        }

        /// <summary>
        /// Same tail ordering as CompareMovesByTimeAndFlags, but the TimeSpan step uses the
        /// supplied comparer, so a custom comparer can change only how MoveTime is ordered.
        /// </summary>
        internal static int CompareMovesWithComparer(System.Collections.IComparer comp, Move @this, Move objTemp, Unit unitVar)
        {
            // Reached from CompareMovesWithComparerOffset once the three hash fields tie, with
            // comp passed through from that caller.
            int timeResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TimeSpan>(comp, @this.MoveTime, objTemp.MoveTime);
            if (timeResult != 0)
            {
                return timeResult;
            }
            bool leftFlag = @this.IsThreeMoveRepetition;
            bool rightFlag = objTemp.IsThreeMoveRepetition;
            int flagResult;
            if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
            {
                flagResult = -1;
            }
            else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
            {
                flagResult = 1;
            }
            else
            {
                flagResult = 0;
            }
            if (flagResult != 0)
            {
                return flagResult;
            }
            int leftValue = @this.MateScore;
            int rightValue = objTemp.MateScore;
            int valueResult;
            if (leftValue < rightValue)
            {
                valueResult = -1;
            }
            else if (leftValue > rightValue)
            {
                valueResult = 1;
            }
            else
            {
                valueResult = 0;
            }
            if (valueResult != 0)
            {
                return valueResult;
            }
            // OppPly is the last key; 0 here means MoveTime under comp, the repetition flag and
            // MateScore all tied as well.
            leftValue = @this.OppPly;
            rightValue = objTemp.OppPly;
            if (leftValue < rightValue)
            {
                return -1;
            }
            if (leftValue > rightValue)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// A non-zero n, the result of the earlier fields, is returned unchanged and skips every
        /// field; zero continues with HashCodeB, HashCodeC, HashCodeD and then the comparer-based tail.
        /// </summary>
        internal static int CompareMovesWithComparerOffset(System.Collections.IComparer comp, Move @this, Move objTemp, int n, Unit unitVar)
        {
            // n is returned exactly as given, so a caller passing 5 gets 5 back, not a normalised
            // 1.
            if (n != 0)
            {
                return n;
            }
            // This sequence matches CompareMovesByBitboards step for step, so with GenericComparer
            // as comp and n zero both give the same result.
            ulong leftBits = @this.HashCodeB;
            ulong rightBits = objTemp.HashCodeB;
            int firstResult;
            if (leftBits < rightBits)
            {
                firstResult = -1;
            }
            else if (leftBits > rightBits)
            {
                firstResult = 1;
            }
            else
            {
                firstResult = 0;
            }
            if (firstResult != 0)
            {
                return firstResult;
            }
            // HashCodeC is read only after HashCodeB ties, keeping the unsigned field order B, C,
            // D.
            leftBits = @this.HashCodeC;
            rightBits = objTemp.HashCodeC;
            int secondResult;
            if (leftBits < rightBits)
            {
                secondResult = -1;
            }
            else if (leftBits > rightBits)
            {
                secondResult = 1;
            }
            else
            {
                secondResult = 0;
            }
            if (secondResult != 0)
            {
                return secondResult;
            }
            leftBits = @this.HashCodeD;
            rightBits = objTemp.HashCodeD;
            int thirdResult;
            if (leftBits < rightBits)
            {
                thirdResult = -1;
            }
            else if (leftBits > rightBits)
            {
                thirdResult = 1;
            }
            else
            {
                thirdResult = 0;
            }
            if (thirdResult != 0)
            {
                return thirdResult;
            }
            // comp travels on so the MoveTime step uses the same comparer as the caller.
            return CompareMovesWithComparer(comp, @this, objTemp, null);
        }

        /// <summary>
        /// Checks pcLastMoveTurnNo, Score and HashCodeA first, then every remaining field, as
        /// MovesEqual does.
        /// </summary>
        internal static bool MovesEqualWithComparer(Move @this, Move that, System.Collections.IEqualityComparer comp, Unit unitVar)
        {
            // A mismatch on pcLastMoveTurnNo, Score or HashCodeA returns false without reading any
            // later field.
            if ((@this.pcLastMoveTurnNo == that.pcLastMoveTurnNo) && (@this.Score == that.Score) && (@this.HashCodeA == that.HashCodeA))
            {
                // These later checks run in the same order as MovesEqual and return false at the
                // first mismatch.
                if (@this.HashCodeB != that.HashCodeB)
                {
                    return false;
                }
                if (@this.HashCodeC != that.HashCodeC)
                {
                    return false;
                }
                if (@this.HashCodeD != that.HashCodeD)
                {
                    return false;
                }
                // comp is consulted for MoveTime alone; every other field uses built-in equality.
                if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TimeSpan>(comp, @this.MoveTime, that.MoveTime))
                {
                    return false;
                }
                if (@this.IsThreeMoveRepetition != that.IsThreeMoveRepetition)
                {
                    return false;
                }
                if (@this.MateScore != that.MateScore)
                {
                    return false;
                }
                if (@this.OppPly != that.OppPly)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Equality over every move field, pcLastMoveTurnNo through OppPly. Cheap integer checks run before the
        /// generic TimeSpan check.
        /// </summary>
        internal static bool MovesEqual(Move @this, Move obj, Unit unitVar)
        {
            // Each check returns false at the first mismatch, so moves differing only in OppPly
            // are rejected after nine equal fields.
            if ((@this.pcLastMoveTurnNo != obj.pcLastMoveTurnNo) || (@this.Score != obj.Score))
            {
                return false;
            }
            if (@this.HashCodeA != obj.HashCodeA)
            {
                return false;
            }
            if (@this.HashCodeB != obj.HashCodeB)
            {
                return false;
            }
            if (@this.HashCodeC != obj.HashCodeC)
            {
                return false;
            }
            if (@this.HashCodeD != obj.HashCodeD)
            {
                return false;
            }
            // For TimeSpan this equality holds when both durations are the same.
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TimeSpan>(@this.MoveTime, obj.MoveTime))
            {
                return false;
            }
            if (@this.IsThreeMoveRepetition != obj.IsThreeMoveRepetition)
            {
                return false;
            }
            if (@this.MateScore != obj.MateScore)
            {
                return false;
            }
            if (@this.OppPly != obj.OppPly)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Orders clocks by TimeElapsed, then StartTime, then IsRunning, then Flag4. A null obj makes this clock sort after
        /// it and returns 1; this itself must not be null.
        /// </summary>
        internal static int ComparePlayerClocks(PlayerClock @this, PlayerClock obj, Unit unitVar)
        {
            if (obj != null)
            {
                // TimeElapsed is the primary key: a clock with less elapsed time sorts first
                // whatever its StartTime.
                int timeResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TimeSpan>(LanguagePrimitives.GenericComparer, @this.TimeElapsed, obj.TimeElapsed);
                if (timeResult != 0)
                {
                    return timeResult;
                }
                // StartTime breaks ties; the earlier start sorts first.
                int dateResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTime>(LanguagePrimitives.GenericComparer, @this.StartTime, obj.StartTime);
                if (dateResult != 0)
                {
                    return dateResult;
                }
                // With equal times, a clock with IsRunning false orders before a running one.
                bool leftFlag = @this.IsRunning;
                bool rightFlag = obj.IsRunning;
                int flagResult;
                if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                {
                    flagResult = -1;
                }
                else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                {
                    flagResult = 1;
                }
                else
                {
                    flagResult = 0;
                }
                if (flagResult != 0)
                {
                    return flagResult;
                }
                // The locals are reused for Flag4, the final key; 0 comes back only when all four
                // fields tie.
                leftFlag = @this.Flag4;
                rightFlag = obj.Flag4;
                if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                {
                    return -1;
                }
                if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                {
                    return 1;
                }
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Comparer-taking counterpart of ComparePlayerClocks with the same field order. As in
        /// CompareNullablePiece, obj is only tested for null, the fields come from objTemp, and a
        /// null obj returns 1.
        /// </summary>
        internal static int ComparePlayerClocksWithComparer(System.Collections.IComparer comp, PlayerClock @this, object obj, PlayerClock objTemp, Unit unitVar)
        {
            if (obj != null)
            {
                // comp orders TimeElapsed and StartTime only; IsRunning and Flag4 keep built-in
                // boolean comparison whatever comp is supplied.
                int timeResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TimeSpan>(comp, @this.TimeElapsed, objTemp.TimeElapsed);
                if (timeResult != 0)
                {
                    return timeResult;
                }
                int dateResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTime>(comp, @this.StartTime, objTemp.StartTime);
                if (dateResult != 0)
                {
                    return dateResult;
                }
                bool leftFlag = @this.IsRunning;
                bool rightFlag = objTemp.IsRunning;
                int flagResult;
                if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                {
                    flagResult = -1;
                }
                else if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                {
                    flagResult = 1;
                }
                else
                {
                    flagResult = 0;
                }
                if (flagResult != 0)
                {
                    return flagResult;
                }
                leftFlag = @this.Flag4;
                rightFlag = objTemp.Flag4;
                if ((leftFlag ? 1 : 0) < (rightFlag ? 1 : 0))
                {
                    return -1;
                }
                if ((leftFlag ? 1 : 0) > (rightFlag ? 1 : 0))
                {
                    return 1;
                }
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Writes the flag only while BestLine holds at least one entry; with an empty BestLine the current imm
        /// value stays as it is.
        /// </summary>
        internal static void UpdateAnalsFlag(Anals anals, bool value, Unit unitVar0)
        {
            if (anals.BestLine.Count > 0)
            {
                // imm is an F# reference cell. Setting contents changes the shared cell in place,
                // so any code holding the same anals.imm reference sees the new value.
                anals.imm.contents = value;
            }
        }

        /// <summary>
        /// Function object that places one piece on a board position; the tuple is name, isWhite,
        /// column, row, id.
        /// </summary>
        [Serializable]
        internal class PiecePlacer : FSharpFunc<Tuple<enmName, bool, int, int, enmID>, Unit>
        {
            /// <summary>
            /// The board that every Invoke writes into. Each call mutates it in place, so applying
            /// one placer over a sequence of tuples fills in the position piece by piece.
            /// </summary>
            public Posn position;

            /// <summary>
            /// Stores the target position; no table is written until Invoke runs.
            /// </summary>
            internal PiecePlacer(Posn position)
            {
                this.position = position;
            }

            /// <summary>
            /// Unpacks the five tuple items, builds the piece at the computed square and records it
            /// in both board tables.
            /// </summary>
            public override Unit Invoke(Tuple<enmName, bool, int, int, enmID> tupledArg)
            {
                enmName name = tupledArg.Item1;
                bool isWhite = tupledArg.Item2;
                int column = tupledArg.Item3;
                int row = tupledArg.Item4;
                enmID id = tupledArg.Item5;
                // Each row holds eight squares: row 2, column 5 gives (2 << 3) | 5 = 21, the same
                // as 2 * 8 + 5. The OR matches that sum only for columns 0 to 7; a larger column
                // would spill into the row bits.
                int square = (row << 3) | column;
                Piece piece = Piece.create(name, square, isWhite, -1, 0, false, id);
                // Sqs maps square to piece id and Pcs maps id to piece; both are written so the two
                // tables stay consistent. An id or square outside the array bounds throws.
                this.position.Sqs[square] = (int) id;
                this.position.Pcs[(int) id] = piece;
                // null is the F# unit value that FSharpFunc with a Unit result requires.
                return null;
            }
        }

        /// <summary>
        /// Function object that returns Move.copy of each move it is applied to.
        /// </summary>
        [Serializable]
        internal class MoveCopier : FSharpFunc<Move, Move>
        {
            internal MoveCopier()
            {
            }

            public override Move Invoke(Move mv)
            {
                return Move.copy(mv);
            }
        }

        /// <summary>
        /// Function object that returns string.Copy of its input, a distinct string instance with
        /// the same characters.
        /// </summary>
        [Serializable]
        internal class StringCopier : FSharpFunc<string, string>
        {
            internal StringCopier()
            {
            }

            public override string Invoke(string text)
            {
                // A null text makes string.Copy throw ArgumentNullException.
                return string.Copy(text);
            }
        }
    }
}
