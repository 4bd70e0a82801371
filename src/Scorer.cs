/*
 * Keeps both players' running totals and, after each addition, reports whether either total has
 * reached 121, printing the winner and any skunk.
 */
using System;

namespace CribbageApp
{
  public class Scorer
  {
    int p1Score;
    int p2Score;
    public Scorer()
    {
      p1Score = 0;
      p2Score = 0;
    }
    /// <summary>
    /// Starts from given totals instead of zero.
    /// </summary>
    public Scorer(int p1, int p2)
    {
      p1Score = p1;
      p2Score = p2;
    }
    public bool addP1Score(int amount)
    {
      p1Score += amount;
      return isWinner();
    }
    public bool addP2Score(int amount)
    {
      p2Score += amount;
      return isWinner();
    }
    public void displayScores()
    {
      Console.WriteLine("P1: " + p1Score);
      Console.WriteLine("P2: " + p2Score);
    }
    private bool isWinner()
    {
      if (p1Score >= 121)
      {
        Console.Write("P1 Wins!");
        isSkunkWin();
        return true;
      }
      else if (p2Score >= 121)
      {
        Console.Write("P2 Wins!");
        isSkunkWin();
        return true;
      }
      return false;
    }
    private void isSkunkWin()
    {
      // A loser at 60 or below is double skunked and at 90 or below skunked; for example 121 to 75
      // prints a skunk of P2.
      if (p1Score >= 121 && p2Score <= 60) Console.WriteLine(" Double Skunks P2!");
      else if (p2Score >= 121 && p1Score <= 60) Console.WriteLine(" Double Skunks P1!");
      else if(p1Score >= 121 && p2Score <= 90) Console.WriteLine(" Skunks P2!");
      else if (p2Score >= 121 && p1Score <= 90) Console.WriteLine(" Skunks P1!");
      else Console.WriteLine();
    }
  }
}
