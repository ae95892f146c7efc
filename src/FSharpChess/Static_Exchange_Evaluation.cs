/*
 * Static exchange evaluation estimates what a move wins or loses on its destination square once
 * both sides trade captures there. get_lists collects the value of each friendly and enemy piece
 * bearing on that square. It uses closure objects over knight, king and pawn square tables, plus a
 * ray walk for sliders that also counts pieces lined up behind an attacker. Both lists are sorted
 * ascending, so each side recaptures with its cheapest piece first. see_move then runs the
 * alternating EnemyGain/FriendlyGain recursion over the lists and adds the captured value and any
 * promotion gain.
 */
namespace FSharpChess
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;

	using Microsoft.FSharp.Collections;
	using Microsoft.FSharp.Core;

	[CompilationMapping(SourceConstructFlags.Module)]
	public static partial class SEE
	{
		/// <summary>
		/// Exposes the single blank move that StaticMoves builds once in its static constructor.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Value)]
		public static Move Move_Blank
		{
			get
			{
				return ChessSupport.StaticMoves.BlankMove;
			}
		}

		/// <summary>
		/// Packs the arguments into a PieceAttackRecorder so ListModule.Iterate can call it once
		/// per square in a table; get_lists makes one recorder per piece kind.
		/// </summary>
		internal static FSharpFunc<int, Unit> CreateAttackRecorder(Move moveMade, Posn psn, List<int> movesFriendly, List<int> movesEnemy, bool col, enmName nm, int vl)
		{
			return new SEE.PieceAttackRecorder(moveMade, psn, movesFriendly, movesEnemy, col, nm, vl);
		}

		/// <summary>
		/// r is the ray being walked and rl the rays still to do; results are appended to the two
		/// lists passed in.
		/// </summary>
		internal static void ScanRay(Move moveMade, Posn psn, List<int> movesFriendly, List<int> movesEnemy, bool col, enmName nm, FSharpList<int> r, FSharpList<FSharpList<int>> rl, int vl)
		{
			while (true)
			{
				// An empty current ray moves on to the next one, and the method returns once every
				// ray is used up.
				if (r.TailOrNull == null)
				{
					if (rl.IsEmpty)
					{
						return;
					}
					r = rl.Head;
					rl = rl.Tail;
					continue;
				}
				int num = psn.Sqs[r.Head];
				if (num == -1)
				{
					r = r.Tail;
					continue;
				}
				// A queen matches both rook and bishop rays and is recorded at ValueQueen rather
				// than vl.
				bool attacker = psn.Pcs[num].Name == nm || psn.Pcs[num].Name == enmName.Queen;
				if (attacker && psn.Pcs[num].pcIsWhite == col)
				{
					// The moving piece is not counted as its own supporter, but the scan still
					// continues past it.
					if (num != moveMade.mvPiece)
					{
						movesFriendly.Add(psn.Pcs[num].Name == enmName.Queen ? Eval.ValueQueen : vl);
					}
					// After an attacker the ray keeps going, so a rook standing behind a rook or
					// queen on the same line is recorded as a later attacker.
					r = r.Tail;
					continue;
				}
				if (attacker)
				{
					movesEnemy.Add(psn.Pcs[num].Name == enmName.Queen ? Eval.ValueQueen : vl);
					r = r.Tail;
					continue;
				}
				// Any other piece blocks the rest of this ray, so the scan jumps to the next ray
				// or stops if none remain.
				if (rl.IsEmpty)
				{
					break;
				}
				r = rl.Head;
				rl = rl.Tail;
			}
		}

		[CompilationArgumentCounts(new int[]
		{
			1,
			1
		})]
		public static Tuple<List<int>, List<int>> get_lists(Move moveMade, Posn psn)
		{
			// list gathers friendly attacker values and list2 enemy ones.
			List<int> list = new List<int>();
			list.Capacity = 16;
			List<int> list2 = new List<int>();
			list2.Capacity = 16;
			// Friendly means the same colour as the moving piece.
			bool col = psn.Pcs[moveMade.mvPiece].pcIsWhite;
			int target = moveMade.To;
			ListModule.Iterate<int>(SEE.CreateAttackRecorder(moveMade, psn, list, list2, col, enmName.Knight, Eval.ValueKnight), Ref.movsN[target]);
			ListModule.Iterate<int>(SEE.CreateAttackRecorder(moveMade, psn, list, list2, col, enmName.King, Eval.ValueKing), Ref.movsK[target]);
			FSharpFunc<int, Unit> action = new SEE.FriendlyPawnSupport(moveMade, psn, list, col);
			ListModule.Iterate<int>(action, col ? Ref.attsPWto[target] : Ref.attsPBto[target]);
			FSharpFunc<int, Unit> action2 = new SEE.EnemyPawnThreat(psn, list2, col);
			ListModule.Iterate<int>(action2, col ? Ref.attsPBto[target] : Ref.attsPWto[target]);
			SEE.ScanRay(moveMade, psn, list, list2, col, enmName.Rook, Ref.raysR[target].Head, Ref.raysR[target].Tail, Eval.ValueRook);
			SEE.ScanRay(moveMade, psn, list, list2, col, enmName.Bishop, Ref.raysB[target].Head, Ref.raysB[target].Tail, Eval.ValueBishop);
			// The ascending order puts the cheapest attacker first, which is the order the
			// recursion consumes them in.
			list.Sort();
			if (list2.Count > 1)
			{
				list2.Sort();
			}
			return new Tuple<List<int>, List<int>>(list, list2);
		}

		/// <summary>
		/// The enemy's best net gain on the target square, where v is the value of the piece now
		/// standing there and E[i] its cheapest attacker left; either side may stop capturing. A
		/// pawn (100) recapturing is worth pvE (pvF for a friendly one) once there: 1000 where it
		/// promotes.
		/// </summary>
		internal static int EnemyGain(List<int> F, List<int> E, int pvF, int pvE, int i, int v)
		{
			// Trace with v=300, E=[100], F=[100] and pvF=pvE=100: the enemy pawn takes, and
			// FriendlyGain(i=0, v=100) retakes with nothing behind it, giving 100. This call
			// therefore returns max(0, 300-100)=200. Math.Max lets a side decline a losing
			// capture.
			if (i >= E.Count)
			{
				return 0;
			}
			int attacker = E[i];
			int bonus = attacker == 100 ? pvE - 100 : 0;
			return Math.Max(0, v + bonus - SEE.FriendlyGain(F, E, pvF, pvE, i, attacker == 100 ? pvE : attacker));
		}

		/// <summary>
		/// The friendly side's best net gain when it may recapture with F[i]; the mirror of EnemyGain.
		/// </summary>
		internal static int FriendlyGain(List<int> F, List<int> E, int pvF, int pvE, int i, int v)
		{
			if (i >= F.Count)
			{
				return 0;
			}
			// The index is shared: the enemy uses E[i], the friendly reply uses F[i], and the next
			// enemy capture uses i+1, so both lists advance in lockstep.
			int attacker = F[i];
			int bonus = attacker == 100 ? pvF - 100 : 0;
			return Math.Max(0, v + bonus - SEE.EnemyGain(F, E, pvF, pvE, i + 1, attacker == 100 ? pvF : attacker));
		}

		/// <summary>
		/// Returns the extra material a promotion adds over the pawn, or 0 for any other move.
		/// </summary>
		internal static int SpecialMoveValue(Move mv)
		{
			if (mv.mvName.IsPawnPromotionQueen)
			{
				return 900;
			}
			if (mv.mvName.IsPawnPromotionRook)
			{
				return 400;
			}
			if (mv.mvName.IsPawnPromotionKnight)
			{
				return 225;
			}
			if (mv.mvName.IsPawnPromotionBishop)
			{
				return 225;
			}
			return 0;
		}

		[CompilationArgumentCounts(new int[]
		{
			1,
			1
		})]
		public static int see_move(Move moveMade, Posn psn)
		{
			Tuple<List<int>, List<int>> tuple = SEE.get_lists(moveMade, psn);
			List<int> item = tuple.Item1;
			List<int> item2 = tuple.Item2;
			int num2;
			// Pieces numbered below 16 moving to rank index 7, or higher-numbered pieces to rank
			// 0, count as 1000 instead of the usual 100.
			if (((moveMade.mvPiece < 16 && Ref.ri[moveMade.To] == 7) || (moveMade.mvPiece > 15 && Ref.ri[moveMade.To] == 0)))
			{
				num2 = 1000;
			}
			else
			{
				num2 = 100;
			}
			int num4;
			// This is the opposite pairing, used as pvE, for the rank where the other side's pawns
			// would promote.
			if (((moveMade.mvPiece > 15 && Ref.ri[moveMade.To] == 7) || (moveMade.mvPiece < 16 && Ref.ri[moveMade.To] == 0)))
			{
				num4 = 1000;
			}
			else
			{
				num4 = 100;
			}
			int num5 = (moveMade.mvCapturedPiece == -1) ? 0 : Eval.Value(moveMade.mvCapturedPiece, psn);
			int num6 = SEE.SpecialMoveValue(moveMade);
			// num7 is what the enemy can win with its first recapture: the mover as it stands
			// after any promotion.
			int num7 = Eval.Value(moveMade.mvPiece, psn) + num6;
			// Negated because EnemyGain scores the exchange from the opponent's reply onward, with
			// the moving piece plus any promotion gain as the first value at stake.
			int num8 = -SEE.EnemyGain(item, item2, num2, num4, 0, num7);
			// Captured value plus promotion gain plus the exchange result; a non-capture
			// (mvCapturedPiece == -1) contributes 0 for the capture.
			return num8 + num5 + num6;
		}

		[Serializable]
		internal class PieceAttackRecorder : FSharpFunc<int, Unit>
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public Move moveMade;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public Posn psn;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public List<int> movesFriendly;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public List<int> movesEnemy;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			public bool col;

			public enmName nm;

			public int vl;

			internal PieceAttackRecorder(Move moveMade, Posn psn, List<int> movesFriendly, List<int> movesEnemy, bool col, enmName nm, int vl)
			{
				this.moveMade = moveMade;
				this.psn = psn;
				this.movesFriendly = movesFriendly;
				this.movesEnemy = movesEnemy;
				this.col = col;
				this.nm = nm;
				this.vl = vl;
			}

			public override Unit Invoke(int ordx)
			{
				// Invoked once per candidate square; returning null is how F# represents unit.
				int num = this.psn.Sqs[ordx];
				if (num != -1)
				{
					if (this.psn.Pcs[num].pcIsWhite == this.col)
					{
						// Skipping the mover keeps it from counting as a defender of its own
						// destination.
						if (num != this.moveMade.mvPiece && this.psn.Pcs[num].Name == this.nm)
						{
							this.movesFriendly.Add(this.vl);
						}
					}
					else if (this.psn.Pcs[num].Name == this.nm)
					{
						this.movesEnemy.Add(this.vl);
					}
				}
				return null;
			}
		}

		[Serializable]
		internal class FriendlyPawnSupport : FSharpFunc<int, Unit>
		{
			public Move moveMade;

			public Posn psn;

			public List<int> movesFriendly;

			public bool col;

			internal FriendlyPawnSupport(Move moveMade, Posn psn, List<int> movesFriendly, bool col)
			{
				this.moveMade = moveMade;
				this.psn = psn;
				this.movesFriendly = movesFriendly;
				this.col = col;
			}

			public override Unit Invoke(int off)
			{
				int num = this.psn.Sqs[off];
				// Only friendly pawns other than the mover are recorded, at ValuePawn.
				if (num != -1 && this.psn.Pcs[num].pcIsWhite == this.col && num != this.moveMade.mvPiece && this.psn.Pcs[num].Name == enmName.Pawn)
				{
					this.movesFriendly.Add(Eval.ValuePawn);
				}
				return null;
			}
		}

		[Serializable]
		internal class EnemyPawnThreat : FSharpFunc<int, Unit>
		{
			public Posn psn;

			public List<int> movesEnemy;

			public bool col;

			internal EnemyPawnThreat(Posn psn, List<int> movesEnemy, bool col)
			{
				this.psn = psn;
				this.movesEnemy = movesEnemy;
				this.col = col;
			}

			public override Unit Invoke(int off)
			{
				int num = this.psn.Sqs[off];
				// No mover check is needed here, since the mover is always of the friendly colour.
				if (num != -1 && this.psn.Pcs[num].pcIsWhite != this.col && this.psn.Pcs[num].Name == enmName.Pawn)
				{
					this.movesEnemy.Add(Eval.ValuePawn);
				}
				return null;
			}
		}
	}
}

namespace ChessSupport
{
	using System;
	using System.Diagnostics;

	/// <summary>
	/// Holds BlankMove, which is built once when the class is first used.
	/// </summary>
	internal static class StaticMoves
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly FSharpChess.Move BlankMove;

		static StaticMoves()
		{
			// Every index argument is -1, each numeric field is 0 and the time span is empty.
			StaticMoves.BlankMove = FSharpChess.Move.create(-1, -1, -1, -1, FSharpChess.oMoveName.CastleKingSide, -1, -1, 0UL, 0UL, 0UL, 0UL, new TimeSpan(0L), false, -1, -1);
		}
	}
}
