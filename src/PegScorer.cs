/*
 * Scores the card just laid in pegging: 2 when the count is exactly 15, plus pairs and runs formed
 * by the most recent cards. The pile holds real cards in slots 0 to recent, and a new scorer is
 * built for every card played.
 */
namespace CribbageApp
{
  public class PegScorer
  {
    Card[] pile;
    int count;
    int recent;
    public PegScorer()
    {

    }
    public PegScorer(Card[] p, int c,  int r)
    {
      pile = p;
      count = c;
      recent = r;
    }
    public int getScore()
    {
      return calc15() + calcPairs() + calcRuns();
    }
    private int calc15()
    {
      if (count == 15) return 2;
      return 0;
    }
    private int calcPairs()
    {
      // Counts consecutive equal ranks back from the newest card; the recent guards keep the
      // checks from reaching before slot 0. For 7,7,7 with recent 2 the result is 6.
      if (recent >= 3)
      {
        if(isEqualPrev(recent) && isEqualPrev(recent-1) && isEqualPrev(recent-2))
        {
          return 12;
        }
      }
      if(recent >= 2)
      {
        if (isEqualPrev(recent) && isEqualPrev(recent - 1))
        {
          return 6;
        }
      }
      if(recent >= 1)
      {
        if (isEqualPrev(recent))
        {
          return 2;
        }
      }
      return 0;
    }
    private int calcRuns()
    {
      // Tries the longest span first, down to three cards, and scores the first span whose sorted
      // ranks are consecutive; 4,6,5 sorts to 4,5,6 and scores 3.
      for(int i = recent + 1; i >= 3; i--)
      {
        int runScore = checkRun(i);
        if (runScore > 0) return runScore;
      }
      return 0;
    }
    private int checkRun(int runNum)
    {
      Card[] hand = new Card[runNum];
      bool isRun;
      for (int i = 0; i < runNum; i++)
      {
        hand[i] = pile[recent - i];
      }
      sortHand(hand, runNum);
      isRun = true;
      for (int i = 0; i < runNum - 1; i++)
      {
        if (!(hand[i].getValue() + 1 == hand[i + 1].getValue()))
        {
          isRun = false;
        }
      }
      if (isRun) return runNum;
      return 0;
    }
    private bool isEqualPrev(int num)
    {
      return pile[num].getValue() == pile[num-1].getValue();
    }
    private void sortHand(Card[] hand, int size)
    {
      for (int i = 0; i < size - 1; i++)
      {
        for (int j = i + 1; j < size; j++)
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
