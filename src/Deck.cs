/*
 * Tracks a 52-card deck as a dictionary from each Card instance to a drawn flag, draws random
 * undrawn cards one at a time and clears all flags between rounds. Lookups go through findCard,
 * which returns the stored instance, because Card keys compare by reference and a new Card with
 * the same rank and suit would not be found.
 */
using System;
using System.Collections.Generic;

namespace CribbageApp
{
  public class Deck
  {
    Dictionary<Card, bool> cards;
    public Deck()
    {
      cards = new Dictionary<Card, bool>();
      Suit[] suits = (Suit[])Enum.GetValues(typeof(Suit));
      foreach (Suit suit in suits)
      {
        for (int i = 1; i < 14; i++)
        {
          cards.Add(new Card(i, suit), false);
        }
      }
    }
    /// <summary>
    /// Retries random rank and suit until it hits an undrawn card, so at least one card must remain
    /// undrawn.
    /// </summary>
    public Card drawCard()
    {
      Random rnd = new Random();
      Card c = findCard(rnd.Next(13) + 1, rnd.Next(4) + 1);
      while (cards[c])
      {
        c = findCard(rnd.Next(13) + 1, rnd.Next(4) + 1);
      }
      cards[c] = true;
      return c;
    }
    public Card[] drawHand()
    {
      Card[] hand = new Card[6];
      for (int i = 0; i < hand.Length; i++) hand[i] = drawCard();
      sortHand(hand);
      return hand;
    }
    public void resetDeck()
    {
      for (int i = 1; i < 5; i++)
      {
        for (int j = 1; j < 14; j++)
        {
          cards[findCard(j, i)] = false;
        }
      }
    }

    private Card findCard(int v, int s)
    {
      Suit suit;
      if (s == 1)
      {
        suit = Suit.Hearts;
      }
      else if (s == 2)
      {
        suit = Suit.Diamonds;
      }
      else if (s == 3)
      {
        suit = Suit.Spades;
      }
      else
      {
        suit = Suit.Clubs;
      }
      foreach (Card cur in cards.Keys)
      {
        if (cur.getValue() == v && cur.getSuit() == suit)
        {
          return cur;
        }
      }
      return new Card();
    }
    public void sortHand(Card[] hand)
    {
      // Sorts exactly six cards by rank alone, so empty-slot cards of rank 14 end up last.
      for (int i = 0; i < 5; i++)
      {
        for (int j = i + 1; j < 6; j++)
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
