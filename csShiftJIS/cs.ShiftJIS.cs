/*
 * Declares a table-driven Shift JIS data charset that gets all conversion from its table base
 * class and overrides only the metaclass lookup. Its nested singleton metaclass creates instances,
 * forwarding Shift or NoInit to the matching base constructor. It has no static constructor, so it
 * registers nothing itself.
 */
using System;

/* TPlShiftJISData */
namespace csShiftJIS
{
public class TPlShiftJISData : SBChSConvBase.TPlTableCharset
{
  public override SBChSConvBase.TPlCharset.MetaClass GetMetaClass()
  {
    return MetaClass.fInstance;
  }

  public class MetaClass : SBChSConvBase.TPlTableCharset.MetaClass
  {
    internal static readonly MetaClass fInstance;
    static MetaClass()
    {
      // Built once here, so every GetMetaClass call returns this same instance.
      fInstance = new MetaClass();
    }
    public static MetaClass Instance
    {
      get { return fInstance; }
    }

    public override Type ActualType
    {
      get { return typeof(TPlShiftJISData); }
    }

    public override System.Object @new()
    {
      return new TPlShiftJISData();
    }

    public override System.Object @new(int Shift)
    {
      return new TPlShiftJISData(Shift);
    }

    public override System.Object @new(bool NoInit)
    {
      return new TPlShiftJISData(NoInit);
    }
    public MetaClass()
    {}

  }

  public TPlShiftJISData()
  {}

  public TPlShiftJISData(int Shift) : base(Shift)
  {}

  public TPlShiftJISData(bool NoInit) : base(NoInit)
  {}

}
}
