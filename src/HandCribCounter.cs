/*
 * Scores a four-card hand or crib together with the top card: fifteens, runs, pairs, flush and a
 * jack matching the top card's suit. Only slots 0 to 3 of the given array are read, so callers
 * pass arrays whose real cards were sorted to the front. Fifteens are found by enumerating every
 * combination of two to five cards, and runs by matching the pattern of equal and consecutive
 * neighbours in a sorted five-card copy.
 */
namespace CribbageApp
{
  public class HandCribCounter
  {
    Card[] hand;
    Card top;
    bool crib;
    /// <summary>
    /// Leaves all fields null, so calcTotalScore needs the three-argument constructor.
    /// </summary>
    public HandCribCounter()
    {

    }
    public HandCribCounter(Card[] cards, Card t, bool c)
    {
      hand = cards;
      top = t;
      crib = c;
    }
    public int calcTotalScore()
    {
      return countFifteens() + countRuns() + countPairs() + countFlush() + countJack();
    }
    private int countFifteens()
    {
      // Each helper checks a fixed set of combinations worth 2 points each: 10 of two cards, 10 of
      // three, 5 of four and the single five-card sum, 26 in all.
      return fifteentwo() + fifteenthree() + fifteenfour() + fifteenfive();
    }
    private int fifteentwo()
    {
      int res = 0;
      foreach (Card cur in hand)
        if (cur.getFifteenValue() + top.getFifteenValue() == 15) res += 2;
      // Six pairs within the hand, after the four pairs with the top card above.
      for (int i = 0; i < 3; i++)
      {
        for (int j = i + 1; j < 4; j++)
        {
          if (hand[i].getFifteenValue() + hand[j].getFifteenValue() == 15) res += 2;
        }
      }
      return res;
    }
    private int fifteenthree()
    {
      int res = 0;
      for (int i = 0; i < 3; i++)
      {
        for (int j = i + 1; j < 4; j++)
        {
          if (hand[i].getFifteenValue() + hand[j].getFifteenValue() + top.getFifteenValue() == 15) res += 2;
        }
      }
      // Three triples containing hand[0], then the one triple without it, give all four triples
      // inside the hand.
      for (int i = 1; i < 3; i++)
      {
        for (int j = i + 1; j < 4; j++)
        {
          if (hand[0].getFifteenValue() + hand[i].getFifteenValue() + hand[j].getFifteenValue() == 15) res += 2;
        }
      }
      if (hand[1].getFifteenValue() + hand[2].getFifteenValue() + hand[3].getFifteenValue() == 15) res += 2;
      return res;
    }
    private int fifteenfour()
    {
      int res = 0;
      // i stops at 1 so the loops yield the four triples of hand cards, each summed with the top
      // card.
      for (int i = 0; i < 2; i++)
      {
        for (int j = i + 1; j < 4; j++)
        {
          for (int k = j + 1; k < 4; k++)
          {
            if (hand[i].getFifteenValue() + hand[j].getFifteenValue() + hand[k].getFifteenValue() + top.getFifteenValue() == 15) res += 2;
          }
        }
      }
      if (hand[0].getFifteenValue() + hand[1].getFifteenValue() + hand[2].getFifteenValue() + hand[3].getFifteenValue() == 15) res += 2;
      return res;
    }
    private int fifteenfive()
    {
      if (hand[0].getFifteenValue() + hand[1].getFifteenValue() + hand[2].getFifteenValue() + hand[3].getFifteenValue() + top.getFifteenValue() == 15) return 2;
      return 0;
    }
    private int countRuns()
    {
      // The top card joins the hand here because runs are judged on all five cards in rank order.
      Card[] sortedHand = new Card[5];
      for (int i = 0; i < 4; i++)
        sortedHand[i] = hand[i];
      sortedHand[4] = top;
      sortHand(sortedHand);
      return runthree(sortedHand) + runfour(sortedHand) + runfive(sortedHand);
    }
    /// <summary>
    /// Scores runs of three, including multiples: 3 for one run, 6 for a double run, 9 for a triple
    /// and 12 for a double-double. For example 3,4,4,5,9 scores 6 here, while 2,3,4,4,5 scores 0
    /// here and 8 in runfour.
    /// </summary>
    private int runthree(Card[] sortedHand)
    {
      if(isEqual(sortedHand, 0, 1))
      {
        if (isEqual(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        {
          return 9;
        }
        if (isNext(sortedHand, 1, 2))
        {
          if ((isEqual(sortedHand, 2, 3) && isNext(sortedHand, 3, 4)) || (isNext(sortedHand, 2, 3) && isEqual(sortedHand, 3, 4)))
            return 12;

        }
        if (isNext(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && !isNext(sortedHand, 3, 4))
          return 6;
      }
      if (isNext(sortedHand, 0, 1))
      {
        if (isEqual(sortedHand, 1, 2))
        {
          if (isEqual(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
            return 9;
          if (isNext(sortedHand, 2, 3) && isEqual(sortedHand, 3, 4))
            return 12;
          if (isNext(sortedHand, 2, 3) && !isNext(sortedHand, 3, 4))
            return 6;
        }
        if (isNext(sortedHand, 1, 2))
        {
          if (isEqual(sortedHand, 2, 3))
          {
            if (isEqual(sortedHand, 3, 4))
              return 9;
            if (!isNext(sortedHand, 3, 4))
              return 6;
          }
          if (!isNext(sortedHand, 2, 3) && !isEqual(sortedHand, 2, 3))
            return 3;
        }
      }
      if (!isNext(sortedHand, 0, 1) && isEqual(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        return 6;
      if (!isNext(sortedHand, 0, 1) && isNext(sortedHand, 1, 2))
      {
        if (isEqual(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
          return 6;
        if (isNext(sortedHand, 2, 3) && isEqual(sortedHand, 3, 4))
          return 6;
        if (isNext(sortedHand, 2, 3) && !isNext(sortedHand, 3, 4))
          return 3;
      }
      if (!isNext(sortedHand, 1, 2) && !isEqual(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        return 3;
      return 0;
    }
    /// <summary>
    /// Scores a run of four: 8 when one of its cards is doubled, 4 when the remaining card neither
    /// extends nor doubles it.
    /// </summary>
    private int runfour(Card[] sortedHand)
    {
      if (isEqual(sortedHand, 0, 1) && isNext(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        return 8;
      else if (isNext(sortedHand, 0, 1) && isEqual(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        return 8;
      else if (isNext(sortedHand, 0, 1) && isNext(sortedHand, 1, 2) && isEqual(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        return 8;
      else if (isNext(sortedHand, 0, 1) && isNext(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isEqual(sortedHand, 3, 4))
        return 8;
      else if (isNext(sortedHand, 0, 1) && isNext(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && !isNext(sortedHand, 3, 4))
        return 4;
      else if (!isNext(sortedHand, 0, 1) && isNext(sortedHand, 1, 2) && isNext(sortedHand, 2, 3) && isNext(sortedHand, 3, 4))
        return 4;
      return 0;
    }

    private int runfive(Card[] sortedHand)
    {
      bool correct = true;
      for(int i = 0; i < sortedHand.Length-1; i++)
      {
        if(!isNext(sortedHand, i, i+1))
        {
          correct = false;
          break;
        }
      }
      if (correct) return 5;
      return 0;
    }

    /// <summary>
    /// Compares raw ranks, so an ace counts only as 1 and queen, king, ace is not a run.
    /// </summary>
    private bool isNext(Card[] sortedHand, int first, int second)
    {
      return sortedHand[first].getValue() + 1 == sortedHand[second].getValue();
    }
    private bool isEqual(Card[] sortedHand, int first, int second)
    {
      return sortedHand[first].getValue() == sortedHand[second].getValue();
    }
    /// <summary>
    /// Two points per matching pair among the five cards, so three of a kind scores 6 and four of a
    /// kind 12.
    /// </summary>
    private int countPairs()
    {
      int res = 0;
      foreach (Card cur in hand)
        if (cur.getValue() == top.getValue()) res += 2;
      for (int i = 0; i < 3; i++)
      {
        for (int j = i + 1; j < 4; j++)
        {
          if (hand[i].getValue() == hand[j].getValue()) res += 2;
        }
      }
      return res;
    }
    private int countFlush()
    {
      // All four hand cards must share a suit; matching the top card adds a fifth point, and a
      // crib scores only when all five match.
      bool flush = true;
      Suit suit = hand[0].getSuit();
      for (int i = 0; i < 4; i++)
      {
        if (hand[i].getSuit() != suit)
        {
          flush = false;
          break;
        }
      }
      if (flush && suit == top.getSuit()) return 5;
      else if (flush && !crib) return 4;
      return 0;
    }
    private int countJack()
    {
      // Only hand cards are checked, since the point is for holding the jack of the top card's
      // suit.
      foreach (Card cur in hand)
      {
        if (cur.getValue() == 11 && cur.getSuit() == top.getSuit())
          return 1;
      }
      return 0;
    }
    private void sortHand(Card[] hand)
    {
      for (int i = 0; i < 4; i++)
      {
        for (int j = i + 1; j < 5; j++)
        {
          if (hand[j].getValue() < hand[i].getValue())
          {
            swap(hand, i, j);
          }
        }
      }
    }
    private void swap(Card[] hand, int i, int j)
    {
      Card tmp = hand[i];
      hand[i] = hand[j];
      hand[j] = tmp;
    }
  }
}
