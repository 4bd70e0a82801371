/*
 * Runs the whole game and the Scorer win messages against redirected console streams and checks
 * the printed text. Console.In and Console.Out are process-wide, so the tests share the "Console"
 * collection, which makes xUnit run them one at a time.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace CribbageApp.Tests
{
  /// <summary>
  /// Answers every prompt, for ever: "3 3" first, then "1 2" and "1" in turn. A prompt that gets
  /// the wrong kind says "Invalid Input" and asks again, so the next line fits.
  /// </summary>
  class EndlessInput : TextReader
  {
    /// <summary>
    /// Counts calls, so each answer depends only on how many lines have been read so far.
    /// </summary>
    int lines;
    public override string ReadLine()
    {
      lines++;
      if (lines == 1) return "3 3";
      return lines % 2 == 0 ? "1 2" : "1";
    }
  }

  [Collection("Console")]
  public class ConsoleTests
  {
    /// <summary>
    /// Returns all that run printed. The finally block puts the original streams back even when run
    /// throws, so later tests still use the real console.
    /// </summary>
    static string capture(TextReader input, Action run)
    {
      TextReader oldIn = Console.In;
      TextWriter oldOut = Console.Out;
      StringWriter output = new StringWriter();
      Console.SetIn(input);
      Console.SetOut(output);
      try
      {
        run();
      }
      finally
      {
        Console.SetIn(oldIn);
        Console.SetOut(oldOut);
      }
      return output.ToString();
    }

    [Fact]
    public void gamePlaysToTheEnd()
    {
      string text = capture(new EndlessInput(), () => new CribbageController());
      foreach (string expected in new[] { "Invalid Input: Put a number between 1 and 6 for both", "New Hand", "Top Card:", "Count:", "points in hand", "points in the crib", "Wins!" })
        Assert.Contains(expected, text);
      // Matches each score line at a line start. The last two matches are read as P1 and then P2,
      // the final totals.
      MatchCollection scores = Regex.Matches(text, @"^P[12]: (\d+)", RegexOptions.Multiline);
      int p1 = int.Parse(scores[scores.Count - 2].Groups[1].Value);
      int p2 = int.Parse(scores[scores.Count - 1].Groups[1].Value);
      Assert.True(Math.Max(p1, p2) >= 121);
    }

    [Fact]
    public void winAnnouncesOneSkunkByTheLosersScore()
    {
      bool won = false;
      string nl = Environment.NewLine;
      // 119 plus 2 reaches 121 with P2 on 60, a double skunk. P2 on 61 gives one skunk and P2 on
      // 91 gives none. 100 plus 20 prints nothing and returns false.
      Assert.Equal("P1 Wins! Double Skunks P2!" + nl, capture(TextReader.Null, () => won = new Scorer(119, 60).addP1Score(2)));
      Assert.True(won);
      Assert.Equal("P2 Wins! Skunks P1!" + nl, capture(TextReader.Null, () => won = new Scorer(61, 120).addP2Score(1)));
      Assert.Equal("P1 Wins!" + nl, capture(TextReader.Null, () => won = new Scorer(100, 91).addP1Score(21)));
      Assert.Equal("", capture(TextReader.Null, () => won = new Scorer(100, 100).addP2Score(20)));
      Assert.False(won);
    }
  }
}
