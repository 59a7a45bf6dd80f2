/*
 * Wraps one read-only flag; the optional constructor parameter defaults to true, while
 * default(HSpecialCtor) holds false.
 */
namespace CommonHelpers
{
  public struct HSpecialCtor
  {

    private readonly bool _IsSpecial_;

    public bool IsSpecial
    {
      get { return _IsSpecial_; }
    }

    public HSpecialCtor(bool isSpecial = true)
    {
      _IsSpecial_ = isSpecial;
    }

  }
}
