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
            var strError = ((Funcs.FENValidationException)ex).data0;
            MessageBox.Show(strError);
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
    public static int imageIndex(bool c, enmName o)
    {
      // Black uses the odd image indices; white uses the even index one below for the same
      // piece, e.g. a pawn gives 9 or 8.
      if (!c)
      {
        switch ((int) o)
        {
          case 0:
            return 9;
          case 1:
            return 1;
          case 2:
            return 7;
          case 3:
            return 3;
          case 4:
            return 11;
          case 5:
            return 5;
          case 6:
          // Null (6) has no image and throws.
          default:
            throw new InvalidName();
        }
      }
      else
      {
        switch ((int) o)
        {
          case 0:
            return 8;
          case 1:
            return 0;
          case 2:
            return 6;
          case 3:
            return 2;
          case 4:
            return 10;
          case 5:
            return 4;
          case 6:
          default:
            throw new InvalidName();
        }
      }
    }

  }
}
