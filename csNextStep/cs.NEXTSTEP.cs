/*
 * Declares a NeXTSTEP character set that reuses all ASCII conversion from its base class and
 * supplies only its aliases, category and description. A nested singleton metaclass acts as its
 * factory, with three creation overloads that mirror the three constructors.
 */
using System;

/* TPlNextStep */
namespace csNextStep
{
public class TPlNextStep : SBChSConvBase.TPlASCII
{
  /// <summary>
  /// Runs once, on first use of the type in the process, so the charset is added to the global
  /// registry only after something touches TPlNextStep.
  /// </summary>
  static TPlNextStep()
  {
    SBChSConvBase.__Global.RegisterCharset(MetaClass.Instance);
  }

  protected internal override string GetAliases()
  {
    // Comma-separated list of the alternative names for this charset.
    return "nextstep,x-nextstep,next";
  }

  public override string GetCategory()
  {
    return "Western European";
  }

  public override string GetDescription()
  {
    return "NeXTSTEP";
  }

  public override SBChSConvBase.TPlCharset.MetaClass GetMetaClass()
  {
    return MetaClass.fInstance;
  }

  public class MetaClass : SBChSConvBase.TPlASCII.MetaClass
  {
    internal static readonly MetaClass fInstance;
    static MetaClass()
    {
      fInstance = new MetaClass();
    }
    public static MetaClass Instance
    {
      get { return fInstance; }
    }

    public override Type ActualType
    {
      get { return typeof(TPlNextStep); }
    }

    public override System.Object @new()
    {
      return new TPlNextStep();
    }

    public override System.Object @new(int Shift)
    {
      return new TPlNextStep(Shift);
    }

    public override System.Object @new(bool NoInit)
    {
      return new TPlNextStep(NoInit);
    }
    public MetaClass()
    {}

  }

  public TPlNextStep()
  {}

  public TPlNextStep(int Shift) : base(Shift)
  {}

  public TPlNextStep(bool NoInit) : base(NoInit)
  {}

}
}
