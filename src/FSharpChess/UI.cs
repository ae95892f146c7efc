using System;
using System.Windows.Forms;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace FSharpChess
{ 
  public static class UI
  {
    // Clipboard commands
    public static void mnuPasteFEN_Click()
    {
      IDataObject tData = Clipboard.GetDataObject();
      if (tData.GetDataPresent(DataFormats.Text))
      {
        try
        {
          string tFEN = tData.GetData(DataFormats.Text).ToString().Trim();
          Funcs.SuspendPondering();
          Funcs.New_Internal(tFEN);
          Funcs.triggerBoardPositionChanged.Invoke(null);
          Funcs.ResumePondering();
        }
        catch (Exception ex)
        {
          // Validation failures carry their own text in data0, so the player sees that message
          // instead of the generic exception text.
          if (ex is Funcs.FENValidationException)
          {
            MessageBox.Show(((Funcs.FENValidationException)ex).data0);
          }
          else
          {
            MessageBox.Show(ex.Message);
          }
          // The game is unchanged, so the thinking stopped above goes on.
          Funcs.ResumePondering();
        }
      }
      else
      {
        MessageBox.Show("Not a FEN summary");
      }
    }

    // Piece image indices.
    public static int imageIndex(bool isWhite, enmName name)
    {
      // Black uses the odd image indices; white uses the even index one below for the same
      // piece, e.g. a pawn gives 9 or 8.
      if (!isWhite)
      {
        switch (name)
        {
          case enmName.Pawn:
            return 9;
          case enmName.Bishop:
            return 1;
          case enmName.Knight:
            return 7;
          case enmName.Rook:
            return 3;
          case enmName.Queen:
            return 11;
          case enmName.King:
            return 5;
          case enmName.Null:
          // Null has no image and throws.
          default:
            throw new InvalidName();
        }
      }
      else
      {
        switch (name)
        {
          case enmName.Pawn:
            return 8;
          case enmName.Bishop:
            return 0;
          case enmName.Knight:
            return 6;
          case enmName.Rook:
            return 2;
          case enmName.Queen:
            return 10;
          case enmName.King:
            return 4;
          case enmName.Null:
          default:
            throw new InvalidName();
        }
      }
    }

  }
}
