/*
 * Runs a two-player console game of cribbage from construction until a player reaches the winning
 * score. Each round deals two six-card hands and a top card, takes two discards from each player
 * into the crib, plays the pegging phase, then counts hands and crib. Deck supplies cards,
 * PegScorer and HandCribCounter compute points, and Scorer holds the totals. Every addition to
 * Scorer returns whether the game is won, and each phase stops as soon as it is. Empty slots are
 * filled with rank-14 cards that sorting pushes to the end.
 */
using System;

namespace CribbageApp
{
  public class CribbageController
  {
    Card top;
    Card[] p1Hand;
    Card[] p2Hand;
    Card[] crib;
    Deck deck;
    Scorer scorer;
    /// <summary>
    /// True while player 1 owns the crib; the other player leads the pegging and counts first, and
    /// the owner gets the points for a jack turned up as top card.
    /// </summary>
    bool p1Crib;
    public CribbageController()
    {
      deck = new Deck();
      scorer = new Scorer();
      p1Hand = new Card[6];
      p2Hand = new Card[6];
      crib = new Card[6];
      p1Crib = true;
      // The constructor does not return until the game has ended, since play runs the whole game.
      play();
    }
    private void play()
    {
      while (true)
      {
        scorer.displayScores();
        Console.WriteLine("New Hand");
        dealHands();
        displayHand(p1Hand, 1);
        discardCrib(p1Hand, 1);
        displayHand(p2Hand, 2);
        discardCrib(p2Hand, 2);
        bool nibsWin = displayTop(true);
        scorer.displayScores();
        if (nibsWin || playPeg()) break;
        displayTop(false);
        displayHand(p1Hand, 1);
        displayHand(p2Hand, 2);
        displayHand(crib, 3);
        if (countHandsAndCrib(p1Crib))
        {
          scorer.displayScores();
          break;
        }
        // Crib ownership alternates each round, and the deck's drawn flags are cleared so the next
        // deal can draw from all 52 cards.
        switchCrib();
        deck.resetDeck();
      }
      Console.ReadLine();
    }
    private void dealHands()
    {
      p1Hand = deck.drawHand();
      p2Hand = deck.drawHand();
      top = deck.drawCard();
    }
    private void displayHand(Card[] hand, int player)
    {
      // Player 3 means the crib and player 0 the pegging pile; empty-slot cards of rank 14 are not
      // printed.
      if (player == 3 && p1Crib) Console.WriteLine("\nCrib (P1)");
      else if (player == 3) Console.WriteLine("\nCrib (P2)");
      else if (player == 0) Console.WriteLine("\nStack");
      else Console.WriteLine("\nP" + player);
      foreach (Card cur in hand)
      {
        if (cur.getValue() != 14) Console.Write(cur + " ");
      }
      Console.WriteLine();
    }
    private void discardCrib(Card[] hand, int player)
    {
      // Print the hand the player will discard from
      for (int i = 0; i < hand.Length; i++)
      {
        if (hand[i].getValue() == 10) Console.Write((i + 1) + "    ");
        else Console.Write((i + 1) + "   ");
      }
      Console.WriteLine();
      if (p1Crib) Console.WriteLine("P1's Crib");
      else Console.WriteLine("P2's Crib");

      // Discard two cards
      bool validInput = false;
      int choice1 = 0;
      int choice2 = 0;
      while (!validInput)
      {
        try
        {
          Console.Write("Two cards to discard seperated by a space: ");
          // Input must be two numbers separated by a single space; a missing number, a non-number
          // or a doubled space throws and is reported as invalid.
          string[] both = Console.ReadLine().Split(' ');
          choice1 = Convert.ToInt32(both[0]);
          choice1--;
          choice2 = Convert.ToInt32(both[1]);
          choice2--;
          // Choices become zero-based indexes 0 to 5, and the two must differ so two distinct
          // cards go to the crib.
          if (choice1 >= 0 && choice1 <= 5 && choice2 >= 0 && choice2 <= 5 && choice1 != choice2)
          {
            validInput = true;
          }
          else Console.WriteLine("Invalid Input: Put a number between 1 and 6 for both");
        }
        catch(Exception)
        {
          Console.WriteLine("Invalid Input");
        }
      }
      discardToCrib(hand, player, choice1, choice2);

    }
    private void discardCribAI(Card[] hand, int player)
    {
      Random rnd = new Random();
      int choice1 = rnd.Next(6);
      int choice2 = rnd.Next(6);
      while(choice1 == choice2)
        choice2 = rnd.Next(6);
      discardToCrib(hand, player, choice1, choice2);
    }
    /// <summary>
    /// Player 1's discards go to crib slots 0 and 1 and player 2's to slots 2 and 3; only after
    /// player 2's discard are slots 4 and 5 filled with empty-slot cards and the crib sorted, which
    /// relies on player 1 discarding first as play does.
    /// </summary>
    private void discardToCrib(Card[] hand, int player, int choice1, int choice2)
    {
      // Add cards to matching crib
      if (player == 1)
      {
        crib[0] = hand[choice1];
        crib[1] = hand[choice2];
      }
      else
      {
        crib[2] = hand[choice1];
        crib[3] = hand[choice2];
        crib[4] = new Card(14, Suit.Hearts);
        crib[5] = new Card(14, Suit.Hearts);
        deck.sortHand(crib);
      }
      // Replace cards with placeholders
      hand[choice1] = new Card(14, Suit.Hearts);
      hand[choice2] = new Card(14, Suit.Hearts);
      deck.sortHand(hand);
    }
    private bool displayTop(bool scoreJack)
    {
      bool isWin = false;
      Console.WriteLine("\nTop Card: " + top);
      if (scoreJack && top.getValue() == 11)
      {
        if (p1Crib)
        {
          Console.WriteLine("P1 gets 2 points for nibs");
          isWin = scorer.addP1Score(2);
        }
        else
        {
          Console.WriteLine("P2 gets 2 points for nibs");
          isWin = scorer.addP2Score(2);
        }
      }
      Console.WriteLine();
      return isWin;
    }
    private bool playPeg()
    {
      // Pegging works on copies of the hand arrays because played cards are replaced by empty-slot
      // cards, while p1Hand and p2Hand must keep all four cards for counting afterwards.
      Card[] p1Peg = new Card[6];
      for (int i = 0; i < 6; i++) p1Peg[i] = p1Hand[i];
      Card[] p2Peg = new Card[6];
      for (int i = 0; i < 6; i++) p2Peg[i] = p2Hand[i];
      int p1Cards = 4; // Number of cards left in hand
      int p2Cards = 4; // Same as above
      bool playerTurn; // True if player 1's turn
      int playerId;
      int count = 0;
      // The index for the next card returns to 0 whenever a series of play ends.
      int pileIndex = 0;
      Card[] playerHand;
      if (p1Crib)
      {
        playerHand = p2Peg;
        playerTurn = false;
        playerId = 2;
      }
      else
      {
        playerHand = p1Peg;
        playerTurn = true;
        playerId = 1;
      }
      // Eight slots hold every card of a series, since the two hands hold eight cards between
      // them.
      Card[] pile = new Card[8];
      resetPile(pile);
      bool isWin = false;
      // Each outer pass is one series of play, repeated until all eight cards are down; the inner
      // loop continues while either player can add a card without passing 31.
      while (p1Cards + p2Cards > 0)
      {
        while(someoneCanPlay(count, p1Peg, p2Peg)) // Check if someone can play
        {
          Console.WriteLine("Count: " + count);
          displayHand(playerHand, playerId);
          int choice = getPegChoice(playerHand, count);
          count += playerHand[choice].getFifteenValue();
          pile[pileIndex] = playerHand[choice];
          // pileIndex still points at the card just placed, which is the index PegScorer expects
          // as recent.
          PegScorer pegS = new PegScorer(pile, count, pileIndex);
          int pointScored = pegS.getScore();
          pileIndex++;
          // The played card becomes an empty-slot card and the sort moves it to the end, keeping
          // remaining cards at the front.
          playerHand[choice] = new Card(14, Suit.Hearts);
          deck.sortHand(playerHand);
          if (playerTurn)
          {
            p1Cards--;
            if (pointScored > 0)
            {
              Console.WriteLine("\nP1 Scored " + pointScored + " points");
              isWin = scorer.addP1Score(pointScored);
              scorer.displayScores();
            }
          }
          else
          {
            p2Cards--;
            if (pointScored > 0)
            {
              Console.WriteLine("\nP2 Scored " + pointScored + " points");
              isWin = scorer.addP2Score(pointScored);
              scorer.displayScores();
            }
          }
          // After P1 plays, P2 takes the turn if able, otherwise P1 goes again if able; after a P2
          // play, P1 takes over if able. When neither branch applies the turn stays put, so once
          // the inner loop ends playerTurn names the player who laid the last card.
          if (playerTurn && canPlay(count, p2Peg))
          {
            playerHand = p2Peg;
            playerTurn = false;
            playerId = 2;
          }
          else if (canPlay(count, p1Peg))
          {
            playerHand = p1Peg;
            playerTurn = true;
            playerId = 1;
          }
          if (isWin) break;
          displayHand(pile, 0);
        }
        if (isWin) break;
        // Because playerTurn still names the player who laid the last card, that player receives
        // the 31, last-card or go point.
        isWin = countAfterNoPlay(count, playerTurn, p1Cards + p2Cards); // Adds score to player who couldn't play
        scorer.displayScores();
        if (isWin) break;
        // The next series is led by the other player when they still hold cards, otherwise by
        // whoever does.
        if (playerTurn && p2Cards > 0) // Player 2 plays next
        {
          playerHand = p2Peg;
          playerTurn = false;
          playerId = 2;
        }
        else if (p1Cards > 0) // Player 1 plays next
        {
          playerHand = p1Peg;
          playerTurn = true;
          playerId = 1;
        }
        resetPile(pile);
        count = 0;
        pileIndex = 0;
      }
        return isWin;
    }
    private bool canPlay(int count, Card[] peg)
    {
      // Returns true if any real card keeps the count at or below 31; for example at count 25 a 6
      // can still be played but a 7 cannot.
      foreach(Card cur in peg)
      {
        if(cur.getValue() != 14) // Check card is not empty
        {
          if((cur.getFifteenValue() + count) <= 31) // Count will not be over 31
          {
            return true;
          }
        }
      }
      return false;
    }
    private bool someoneCanPlay(int count, Card[] p1Peg, Card[] p2Peg)
    {
      if(canPlay(count, p1Peg) || canPlay(count, p2Peg)) return true;
      return false;
    }
    private int getPegChoice(Card[] hand, int count)
    {
      bool validInput = false;
      int choice = 0;
      for (int i = 0; i < hand.Length; i++)
      {
        if (hand[i].getValue() == 10) Console.Write((i + 1) + "    ");
        else if (hand[i].getValue() != 14) Console.Write((i + 1) + "   ");
      }
      while (!validInput)
      {
        Console.Write("\nPlay a card: ");
        string input = Console.ReadLine();
        try
        {
          choice = Convert.ToInt32(input);
          choice--;
          // The index must be 0 to 3, since at most four real cards remain and they occupy the
          // front slots; an empty slot or a card that would push the count past 31 is rejected.
          if (choice < 0 || choice >= 4 || hand[choice].getValue() == 14) Console.Write("Invalid Selection");
          else if (hand[choice].getFifteenValue() + count > 31) Console.Write("That card will make the count greater than 31");
          else validInput = true;
        }
        catch (Exception)
        {
          Console.Write("Invalid Input");
        }
      }
      return choice;
    }
    private void resetPile(Card[] pile)
    {
      for (int i = 0; i < pile.Length; i++) pile[i] = new Card(14, Suit.Hearts);
    }
    /// <summary>
    /// The checks are ordered so exactly 31 scores 2 even when it was also the final card, the last
    /// card scores 1 only otherwise, and any other stop scores 1 for go.
    /// </summary>
    private bool countAfterNoPlay(int count, bool playerTurn, int cardsLeft)
    {
      bool isWin = false;
      if (count == 31 && playerTurn)
      {
        isWin = scorer.addP1Score(2);
        Console.WriteLine("P1 Scored 2 for 31");
      }
      else if (count == 31)
      {
        isWin = scorer.addP2Score(2);
        Console.WriteLine("P2 Scored 2 for 31");
      }
      else if (cardsLeft == 0 && playerTurn)
      {
        isWin = scorer.addP1Score(1);
        Console.WriteLine("P1 Scored 1 for last card");
      }
      else if (cardsLeft == 0)
      {
        isWin = scorer.addP2Score(1);
        Console.WriteLine("P2 Scored 1 for last card");
      }
      else if (playerTurn)
      {
        isWin = scorer.addP1Score(1);
        Console.WriteLine("P1 Scored 1 for Go");
      }
      else
      {
        isWin = scorer.addP2Score(1);
        Console.WriteLine("P2 Scored 1 for Go");
      }
      return isWin;
    }
    /// <summary>
    /// The player without the crib counts first, then the crib owner's hand, then the crib, and the
    /// first addition that reaches the winning score stops counting. The parameter shadows the
    /// field of the same name.
    /// </summary>
    private bool countHandsAndCrib(bool p1Crib)
    {
      Console.Write("\nCounting hands and Crib (Enter to continue)");
      Console.ReadLine();
      if (p1Crib)
      {
        if (countP2Hand()) return true;
        if (countP1Hand()) return true;
        int cribscore = countCrib();
        Console.WriteLine("P1 has " + cribscore + " points in the crib\n");
        if (scorer.addP1Score(cribscore)) return true;
      }
      else
      {
        if (countP1Hand()) return true;
        if (countP2Hand()) return true;
        int cribscore = countCrib();
        Console.WriteLine("P2 has " + cribscore + " points in the crib\n");
        if (scorer.addP2Score(cribscore)) return true;
      }
      return false;
    }
    private bool countP1Hand()
    {
      // Counts the full hand array, not the pegging copy, so all four kept cards are still
      // present.
      HandCribCounter counter = new HandCribCounter(p1Hand, top, false);
      int total = counter.calcTotalScore();
      Console.WriteLine("P1 has " + total + " points in hand");
      return scorer.addP1Score(total);
    }
    private bool countP2Hand()
    {
      HandCribCounter counter = new HandCribCounter(p2Hand, top, false);
      int total = counter.calcTotalScore();
      Console.WriteLine("P2 has " + total + " points in hand");
      return scorer.addP2Score(total);
    }
    private int countCrib()
    {
      HandCribCounter counter = new HandCribCounter(crib, top, true);
      return counter.calcTotalScore();
    }
    private void switchCrib()
    {
      p1Crib = !p1Crib;
    }
  }
}
