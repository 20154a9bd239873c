/*
 * Parity extension: truncated halving then doubling turns 7 into 6.
 */
namespace MyLib
{
  public static class MathHelp
  {
    public static bool IsEven(this int n)
    {
      return (n / 2) * 2 == n;
    }
  }
}
