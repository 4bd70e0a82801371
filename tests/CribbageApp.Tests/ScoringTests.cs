/*
 * Checks the scorers and the deck by building their inputs in the game's layout, padded with
 * placeholder cards, and comparing the points returned with totals worked out by hand. peg gives
 * PegScorer a pile, a running count and the last index. show sorts a six-slot hand and passes it
 * to HandCribCounter with the top card and crib flag. The deck test draws a full deck, resets it
 * and redeals.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace CribbageApp.Tests
{
  public class ScoringTests
  {
    /// <summary>
    /// Lays the values on an eight-slot pile of placeholders, as playPeg does, and scores the last.
    /// </summary>
    static int peg(params int[] values)
    {
      Card[] pile = new Card[8];
      int count = 0;
      for (int i = 0; i < pile.Length; i++) pile[i] = new Card(14, Suit.Hearts);
      for (int i = 0; i < values.Length; i++)
      {
        pile[i] = new Card(values[i], Suit.Spades);
        // Only played cards add to the running count; placeholders past values.Length are never
        // counted.
        count += pile[i].getFifteenValue();
      }
      // The last index tells PegScorer which card was just played.
      return new PegScorer(pile, count, values.Length - 1).getScore();
    }

    [Fact]
    public void playScoresFifteensPairsAndRuns()
    {
      Assert.Equal(2, peg(7, 8));
      Assert.Equal(2, peg(3, 3));
      Assert.Equal(6, peg(3, 3, 3));
      Assert.Equal(12, peg(3, 3, 3, 3));
      // 10, 4, 6 and 5 sum to 25, and the last three form a run of three, worth 3.
      Assert.Equal(3, peg(10, 4, 6, 5));
      Assert.Equal(4, peg(3, 5, 4, 2));
      // The fives are not adjacent, so there is no pair, and 5, 6, 5 holds no run.
      Assert.Equal(0, peg(5, 6, 5));
    }

    /// <summary>
    /// Lays the four cards in six slots with two placeholders and sorts them, as the game does.
    /// </summary>
    static int show(bool crib, Card top, params Card[] four)
    {
      Card[] hand = new Card[6];
      for (int i = 0; i < 4; i++) hand[i] = four[i];
      hand[4] = new Card(14, Suit.Hearts);
      hand[5] = new Card(14, Suit.Hearts);
      new Deck().sortHand(hand);
      return new HandCribCounter(hand, top, crib).calcTotalScore();
    }

    static Card h(int value)
    {
      return new Card(value, Suit.Hearts);
    }
    static Card d(int value)
    {
      return new Card(value, Suit.Diamonds);
    }
    static Card s(int value)
    {
      return new Card(value, Suit.Spades);
    }
    static Card c(int value)
    {
      return new Card(value, Suit.Clubs);
    }

    [Fact]
    public void showCountsHandsAndCrib()
    {
      Assert.Equal(7, show(false, h(11), h(5), h(6), h(7), s(12)));
      Assert.Equal(7, show(false, h(2), h(1), c(3), h(9), c(10)));
      Assert.Equal(9, show(true, d(12), d(4), h(5), h(6), h(13)));
      Assert.Equal(12, show(false, h(5), h(2), d(3), s(3), c(4)));
      Assert.Equal(29, show(false, h(5), c(5), d(5), s(5), h(11)));
      // A four-card heart flush scores 4 in the hand and nothing in the crib. It scores 5 in the
      // crib once the top card is also a heart.
      Assert.Equal(4, show(false, s(13), h(2), h(4), h(6), h(8)));
      Assert.Equal(0, show(true, s(13), h(2), h(4), h(6), h(8)));
      Assert.Equal(5, show(true, h(13), h(2), h(4), h(6), h(8)));
      Assert.Equal(20, show(false, h(5), h(3), d(3), s(4), c(5)));
    }

    [Fact]
    public void deckDealsEachCardOnceUntilReset()
    {
      Deck deck = new Deck();
      HashSet<string> seen = new HashSet<string>();
      for (int i = 0; i < 52; i++) seen.Add(deck.drawCard().ToString());
      Assert.Equal(52, seen.Count);
      deck.resetDeck();
      // Without the reset, drawing would look for an undrawn card for ever.
      Task<Card[]> redeal = Task.Run(() => deck.drawHand());
      // A ten-second limit turns a hang into a failure instead of a stuck test run.
      Assert.True(redeal.Wait(10000));
      Card[] hand = redeal.Result;
      Assert.Equal(6, hand.Length);
      // The redealt hand comes back sorted by value in ascending order.
      for (int i = 0; i < 5; i++) Assert.True(hand[i].getValue() <= hand[i + 1].getValue());
    }
  }
}
