/*
 * Represents one playing card as a rank from 1 to 13 plus a suit, and renders it as text such as
 * "Q()" for a queen of hearts. Rank 14 marks an empty slot in hands, crib and pile, which is why
 * its fifteen value is 0.
 */
namespace CribbageApp
{
  public enum Suit { Hearts, Diamonds, Spades, Clubs}
  public class Card
  {
    private int val;
    private Suit suit;
    public Card()
    {
      val = 0;
      suit = Suit.Spades;
    }
    public Card(int v, Suit s)
    {
      val = v;
      suit = s;
    }
    public int getValue()
    {
      return val;
    }
    public int getFifteenValue()
    {
      // Rank 14 counts as 0 so empty slots add nothing to a count; ranks 10 to 13 count as 10.
      if (val == 14) return 0;
      else if (val >= 10) return 10;
      return val;
    }
    public Suit getSuit()
    {
      return suit;
    }
    public override string ToString()
    {
      string sVal;
      switch (val)
      {
        case 1:
          sVal = "A";
          break;
        case 11:
          sVal = "J";
          break;
        case 12:
          sVal = "Q";
          break;
        case 13:
          sVal = "K";
          break;
        default:
          sVal = val + "";
          break;
      }
      switch (suit)
      {
        case Suit.Hearts:
          sVal += "()";
          break;
        case Suit.Diamonds:
          sVal += "<>";
          break;
        case Suit.Spades:
          sVal += "[]";
          break;
        default:
          sVal += "{}";
          break;
      }
      return sVal;
    }
  }
}
