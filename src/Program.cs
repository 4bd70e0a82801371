/*
 * Starts the game; the controller's constructor runs it to the end.
 */
namespace CribbageApp
{
  class Program
  {
    static void Main(string[] args)
    {
      new CribbageController();
    }
  }
}
