namespace Marketplace
{
  // Marks the store build; this is not it.
  public static class MarketPlace
  {
    public const bool Marketplace = false;
  }
}
